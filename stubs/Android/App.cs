// Stand-in for the Android runtime's activities, intents and UI thread: one back stack, one looper.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public string Theme { get; set; }
		public string Icon { get; set; }
	}

	public class Activity : Context
	{
		/// <summary>
		/// The back stack, top last; an empty stack is a closed app.
		/// </summary>
		public static readonly List<Activity> Stack = new List<Activity>();

		public Intent Intent { get; set; }
		public View ContentView { get; private set; }
		public LayoutInflater LayoutInflater => new LayoutInflater();

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnResume() { }
		protected virtual void OnDestroy() { }
		public virtual void OnBackPressed() => Finish();

		public void SetContentView(int layoutResID) => ContentView = LayoutInflater.Inflate(layoutResID, null);
		public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);
		/// <summary>
		/// This stub always posts the action to the queue; Android runs it at once when called on
		/// the UI thread and posts it only from other threads.
		/// </summary>
		public void RunOnUiThread(Action action) => Looper.Main.Post(_ => action(), null);
		public void StartActivity(Type type) => StartActivity(new Intent(this, type));

		public void StartActivity(Intent intent)
		{
			int existing = Stack.FindLastIndex(a => a.GetType() == intent.Type);
			// With ClearTop this stub keeps and resumes the existing instance whether or not
			// SingleTop is set. For a standard launch mode without SingleTop, Android finishes
			// that instance and creates a new one.
			if (existing >= 0 && intent.Flags.HasFlag(ActivityFlags.ClearTop))
			{
				var above = Stack.GetRange(existing + 1, Stack.Count - existing - 1);
				Stack.RemoveRange(existing + 1, above.Count);
				above.ForEach(a => a.OnDestroy());
				Stack[existing].OnResume();
				return;
			}
			if (Stack.Count > 0 && Stack[^1].GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
			{
				Stack[^1].OnDestroy();
				Stack.RemoveAt(Stack.Count - 1);
			}
			var activity = (Activity)Activator.CreateInstance(intent.Type);
			activity.Intent = intent;
			Stack.Add(activity);
			activity.OnCreate(null);
			activity.OnResume();
		}

		public void Finish()
		{
			int index = Stack.IndexOf(this);
			if (index < 0)
				return;
			Stack.RemoveAt(index);
			OnDestroy();
			if (index == Stack.Count && index > 0)
				Stack[^1].OnResume();
		}
	}

	public class AlertDialog
	{
		/// <summary>
		/// The dialog on screen, or null.
		/// </summary>
		public static AlertDialog Shown;

		public string Title, Message, ButtonText;
		EventHandler<DialogClickEventArgs> onClick;

		/// <summary>
		/// The positive button: closes the dialog and runs its handler.
		/// </summary>
		public void Click()
		{
			Shown = null;
			onClick?.Invoke(this, new DialogClickEventArgs());
		}

		public class Builder : IDisposable
		{
			readonly AlertDialog dialog = new AlertDialog();

			public Builder(Context context) { }
			public Builder SetTitle(string title) { dialog.Title = title; return this; }
			public Builder SetMessage(string message) { dialog.Message = message; return this; }
			/// <summary>
			/// The flag is ignored here; in Android a dialog built with false is not dismissed by
			/// the back key.
			/// </summary>
			public Builder SetCancelable(bool cancelable) => this;
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.ButtonText = text;
				dialog.onClick = handler;
				return this;
			}
			public AlertDialog Show() => Shown = dialog;
			public void Dispose() { }
		}
	}
}

namespace Android.Content
{
	public class Context { }

	[Flags]
	public enum ActivityFlags
	{
		ClearTop = 0x04000000,
		SingleTop = 0x20000000,
	}

	public class Intent
	{
		readonly Dictionary<string, string> extras = new Dictionary<string, string>();

		public Type Type { get; }
		public ActivityFlags Flags { get; private set; }

		public Intent(Context packageContext, Type type) => Type = type;
		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
		public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
		public string GetStringExtra(string name) => extras.GetValueOrDefault(name);
	}

	public class DialogClickEventArgs : EventArgs { }
}

namespace Android.OS
{
	public class Bundle { }

	/// <summary>
	/// The UI thread: posted work runs in order on the thread that pumps it, and async void handlers
	/// count as pending until they finish.
	/// </summary>
	public class Looper : SynchronizationContext
	{
		public static readonly Looper Main = new Looper();

		readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		int pending;

		public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
		public override void OperationStarted() => Interlocked.Increment(ref pending);
		public override void OperationCompleted() => Interlocked.Decrement(ref pending);

		/// <summary>
		/// Runs posted work on this thread until none is queued or pending; throws when that takes
		/// longer than timeout.
		/// </summary>
		public void PumpUntilIdle(TimeSpan timeout)
		{
			SetSynchronizationContext(this);
			var end = DateTime.UtcNow + timeout;
			while (queue.Count > 0 || pending > 0)
			{
				var left = end - DateTime.UtcNow;
				if (left < TimeSpan.Zero || !queue.TryTake(out var work, left))
					throw new TimeoutException("The UI thread is still busy.");
				work();
			}
		}
	}
}
