// Stand-in for the Android runtime's text-to-speech engine: the device has one voice, and what it
// speaks is written to Speaking for the screen.
using System.Threading;

using Android.Content;
using Android.OS;

namespace Android.Speech.Tts
{
	public enum OperationResult { Error = -1, Success = 0 }

	public enum QueueMode { Flush = 0, Add = 1 }

	public abstract class UtteranceProgressListener
	{
		public abstract void OnStart(string utteranceId);
		public abstract void OnDone(string utteranceId);
		public abstract void OnError(string utteranceId);
	}

	public class TextToSpeech
	{
		/// <summary>
		/// The text being spoken, or null.
		/// </summary>
		public static string Speaking { get; private set; }

		static ManualResetEventSlim stopped = new ManualResetEventSlim();
		UtteranceProgressListener listener;

		public interface IOnInitListener
		{
			void OnInit(OperationResult status);
		}

		/// <summary>
		/// The engine reports ready on the UI thread once this returns.
		/// </summary>
		public TextToSpeech(Context context, IOnInitListener listener) =>
			Looper.Main.Post(_ => listener.OnInit(OperationResult.Success), null);

		public void SetOnUtteranceProgressListener(UtteranceProgressListener listener) => this.listener = listener;

		/// <summary>
		/// Speaks on a background thread for a short while; Stop cuts it short, without OnDone.
		/// </summary>
		public void Speak(string text, QueueMode queueMode, Bundle @params, string utteranceId)
		{
			Stop();
			var stop = stopped = new ManualResetEventSlim();
			Speaking = text;
			new Thread(() =>
			{
				listener?.OnStart(utteranceId);
				if (stop.Wait(3000))
					return;
				Speaking = null;
				listener?.OnDone(utteranceId);
			}) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			stopped.Set();
			Speaking = null;
		}

		/// <summary>
		/// Releases the engine: it stops speaking and reports no more progress.
		/// </summary>
		public void Shutdown()
		{
			Stop();
			listener = null;
		}
	}
}
