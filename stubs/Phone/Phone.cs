// Stand-in for the device: a console phone that launches the app's MainLauncher activity, prints its
// screen as text whenever it changes and takes the commands click ID, tap N, ok and back, one a line.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Speech.Tts;
using Android.Views;
using Android.Widget;

namespace Songbot.Phone
{
	public class Phone
	{
		public static void Main()
		{
			var lines = new BlockingCollection<string>();
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
					lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();

			var phone = new Phone();
			phone.Launch(Assembly.Load("Songbot.Android"));
			string shown = null;
			while (true)
			{
				Looper.Main.PumpUntilIdle(TimeSpan.FromSeconds(30));
				string screen = Render();
				if (screen != shown)
					Console.WriteLine(shown = screen);
				if (Activity.Stack.Count == 0 || lines.IsCompleted)
					break;
				if (lines.TryTake(out var command, 100))
				{
					try { phone.Do(command); }
					catch (Exception e) { Console.WriteLine("error: " + e.Message); }
				}
			}
		}

		/// <summary>
		/// Starts the app afresh, from its MainLauncher activity, and waits until it is idle.
		/// </summary>
		public void Launch(Assembly app)
		{
			ResourceIdManager.App = app;
			Activity.Stack.Clear();
			AlertDialog.Shown = null;
			var launcher = app.GetTypes().First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Run(() => new Activity().StartActivity(launcher));
		}

		/// <summary>
		/// Runs one command on the UI thread and waits until it is idle.
		/// </summary>
		public void Do(string command)
		{
			var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Run(() =>
			{
				var top = Activity.Stack[^1];
				switch (words.FirstOrDefault())
				{
					case "click": top.FindViewById<View>(ResourceIdManager.Id("Id", words[1])).PerformClick(); break;
					case "tap": Views(top.ContentView).OfType<ListView>().First().PerformItemClick(int.Parse(words[1])); break;
					case "ok": AlertDialog.Shown.Click(); break;
					case "back": top.OnBackPressed(); break;
					default: Console.WriteLine("commands: click ID, tap N, ok, back"); break;
				}
			});
		}

		static void Run(Action action)
		{
			Looper.Main.Post(_ => action(), null);
			Looper.Main.PumpUntilIdle(TimeSpan.FromSeconds(20));
		}

		static IEnumerable<View> Views(View view) =>
			view == null ? Enumerable.Empty<View>() : view.Children.SelectMany(Views).Prepend(view);

		/// <summary>
		/// The top activity's name, its views' texts and images, list rows by position, an open dialog
		/// and what is being spoken.
		/// </summary>
		static string Render()
		{
			if (Activity.Stack.Count == 0)
				return "(the app is closed)";
			var top = Activity.Stack[^1];
			var screen = new List<string> { "== " + top.GetType().Name };
			foreach (var view in Views(top.ContentView).Where(view => view.Id != 0))
			{
				string name = ResourceIdManager.Name("Id", view.Id) + ": ";
				if (view is TextView text)
					screen.Add(name + text.Text);
				if (view is ImageView image)
					screen.Add(name + "image " + ResourceIdManager.Name("Drawable", image.ImageResource));
				if (view is ListView list)
				{
					screen.Add(name + (list.Adapter?.Count ?? 0) + " rows");
					for (int position = 0; position < (list.Adapter?.Count ?? 0); position++)
						screen.Add("  " + position + ": " + string.Join(" - ", Views(list.Adapter.GetView(position, null, list)).OfType<TextView>().Select(row => row.Text)));
				}
			}
			if (AlertDialog.Shown != null)
				screen.Add("dialog: " + AlertDialog.Shown.Title + " " + AlertDialog.Shown.Message + " [" + AlertDialog.Shown.ButtonText + "]");
			if (TextToSpeech.Speaking != null)
				screen.Add("speaking: " + TextToSpeech.Speaking);
			return string.Join(Environment.NewLine, screen);
		}
	}
}
