using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;

using Android.App;
using Android.OS;
using Android.Speech.Tts;
using Android.Widget;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Songbot.Android;
using Songbot.Web;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Songbot.Tests
{
	/// <summary>
	/// The quiz, played on the phone against the web stand-in, which the proxy setting points
	/// the app's URLs at.
	/// </summary>
	public class QuizTests : IDisposable
	{
		static readonly List<Song> Chart = Server.Load(Path.Combine(AppContext.BaseDirectory, "songs.json"));

		readonly Phone.Phone phone = new Phone.Phone();
		WebApplication web;

		void Start(List<Song> chart)
		{
			// Port 0 has the OS choose a free port, so the real address can be read from web.Urls
			// only after Start.
			web = Server.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" }, chart);
			web.Start();
			HttpClient.DefaultProxy = new WebProxy(web.Urls.First());
			// Launch pumps the UI thread until idle, so the chart is already fetched when Start
			// returns.
			phone.Launch(typeof(MainActivity).Assembly);
		}

		public void Dispose() => ((IDisposable)web).Dispose();

		static Activity Top => Activity.Stack[^1];

		static ListView List => Top.FindViewById<ListView>(Resource.Id.AnswersListView);

		/// <summary>
		/// Plays Go and checks the round: four choices, one of them the song whose lyrics are spoken,
		/// the other three with another artist and another title.
		/// </summary>
		(Song spoken, List<Tuple<string, string>> choices) Go(List<Song> chart)
		{
			phone.Do("click GoButton");
			Assert.NotNull(TextToSpeech.Speaking);
			// Single fails unless the spoken text is the lyrics of exactly one chart song.
			var spoken = chart.Single(song => song.Lyrics == TextToSpeech.Speaking);
			var adapter = (AnswerListAdapter)List.Adapter;
			var choices = Enumerable.Range(0, adapter.Count).Select(position => adapter[position]).ToList();
			Assert.Equal(4, choices.Count);
			Assert.Single(choices, choice => choice.Item1 == spoken.Title && choice.Item2 == spoken.Artist);
			// A choice counts as a decoy only if both its title and its artist differ from the
			// spoken song. For example, with "X"/"A" spoken, a choice "Y"/"A" is not a decoy, and
			// the count of 3 fails.
			Assert.Equal(3, choices.Count(choice => choice.Item1 != spoken.Title && choice.Item2 != spoken.Artist));
			return (spoken, choices);
		}

		[Fact]
		public void StartLoadsTheChartAndOpensTheQuiz()
		{
			Start(Chart);
			// The app's state must hold the feed's songs in feed order.
			Assert.Equal(Chart.Select(song => song.Title + "/" + song.Artist), ApplicationState.Songs.Select(song => song.Title + "/" + song.Artist));
			Assert.IsType<MainActivity>(Assert.Single(Activity.Stack));
			Assert.Equal(Resource.Drawable.speaker, Top.FindViewById<ImageView>(Resource.Id.imageView1).ImageResource);
			Assert.NotNull(Top.FindViewById<Button>(Resource.Id.GoButton));
			Assert.Null(List.Adapter);
		}

		[Fact]
		public void StartWithoutTheChartServerShowsTheErrorAndOkClosesTheApp()
		{
			Start(Chart);
			((IDisposable)web).Dispose();
			// The server is gone, so this second launch stays on the splash screen with the error
			// dialog, and ok then finishes it, leaving no activity.
			phone.Launch(typeof(MainActivity).Assembly);
			Assert.IsType<SplashActivity>(Assert.Single(Activity.Stack));
			Assert.Equal("No chart found!  Try again.", AlertDialog.Shown.Message);
			phone.Do("ok");
			Assert.Empty(Activity.Stack);
		}

		[Fact]
		public void GoSpeaksTheLyricsOfOneOfFourChoices()
		{
			Start(Chart);
			Go(Chart);
			// The stub voice speaks for three seconds on its own thread. The speaker must turn
			// green while it speaks and turn back once it ends, and each wait is bounded at five
			// seconds.
			Assert.True(SpinWait.SpinUntil(() => Shows(Resource.Drawable.speaker_green), 5000));
			Assert.True(SpinWait.SpinUntil(() => Shows(Resource.Drawable.speaker), 5000));
		}

		/// <summary>
		/// Whether the speaker image shows drawable once the UI thread has run what the speech posted.
		/// </summary>
		static bool Shows(int drawable)
		{
			// Running what the speech thread posted makes the image reflect its latest callback;
			// this throws if the UI thread stays busy over a second.
			Looper.Main.PumpUntilIdle(TimeSpan.FromSeconds(1));
			return Top.FindViewById<ImageView>(Resource.Id.imageView1).ImageResource == drawable;
		}

		[Fact]
		public void GoWithoutTheLyricsServerShowsTheErrorAndStillTheChoices()
		{
			Start(Chart);
			((IDisposable)web).Dispose();
			// The chart was loaded at launch, so only the lyrics request fails and the four
			// choices still appear.
			phone.Do("click GoButton");
			Assert.Equal("Error!", AlertDialog.Shown.Title);
			Assert.Equal("No lyrics found!  Try again.", AlertDialog.Shown.Message);
			Assert.Equal(4, List.Adapter.Count);
			phone.Do("ok");
			Assert.Null(AlertDialog.Shown);
		}

		/// <summary>
		/// Only the "(feat. ...)" song has lyrics, and the songs of its artist can't stand beside it:
		/// each round must find its lyrics and show it among the choices.
		/// </summary>
		[Fact]
		public void TheSongFoundPastSongsWithoutLyricsIsAmongTheChoices()
		{
			var chart = new[] { "Can't Wait", "Don't Go", "Hold On!", "Who's There?" }.Select(title => new Song { Title = title, Artist = "Marcus Vale" })
				.Concat(new[] { "Won't Stop", "Late-Night", "Rain, Rain" }.Select(title => new Song { Title = title, Artist = "Artist of " + title })).ToList();
			chart.Add(Chart.Single(song => song.Title.Contains("(feat.")));
			Start(chart);
			for (int round = 0; round < 6; round++)
				Go(chart);
		}

		[Theory, InlineData(true), InlineData(false)]
		public void TappingAChoiceOpensItsResultScreen(bool right)
		{
			Start(Chart);
			var (spoken, choices) = Go(Chart);
			// With right set, this picks the first choice titled like the spoken song; otherwise
			// it picks the first choice with another title.
			int position = choices.FindIndex(choice => (choice.Item1 == spoken.Title) == right);
			phone.Do("tap " + position);
			// Tapping a choice must stop the speech before the result screen opens.
			Assert.Null(TextToSpeech.Speaking);
			if (right)
			{
				Assert.IsType<RightAnswerActivity>(Top);
				return;
			}
			Assert.IsType<WrongAnswerActivity>(Top);
			// The ids are in the order of the expected texts: the tapped title and artist, then
			// the spoken title and artist.
			var texts = new[] { Resource.Id.WrongSongTitleText, Resource.Id.WrongArtistText, Resource.Id.RightSongTitleText, Resource.Id.RightArtistText };
			Assert.Equal(new[] { choices[position].Item1, choices[position].Item2, spoken.Title, spoken.Artist }, texts.Select(id => Top.FindViewById<TextView>(id).Text));
		}

		[Fact]
		public void BackFromAResultScreenReturnsToTheQuizForANewRound()
		{
			Start(Chart);
			var quiz = Top;
			Go(Chart);
			phone.Do("tap 0");
			// Back finishes the result screen and resumes the same quiz instance, which must clear
			// its list for the next round.
			phone.Do("back");
			Assert.Same(quiz, Assert.Single(Activity.Stack));
			Assert.Null(List.Adapter);
			Go(Chart);
			phone.Do("tap 1");
			// A second round again pushes exactly one result screen onto the quiz.
			Assert.Equal(2, Activity.Stack.Count);
		}

		[Fact]
		public void BackOnTheQuizStopsTheSpeechAndClosesTheApp()
		{
			Start(Chart);
			phone.Do("click GoButton");
			// Back is pressed while the lyrics are still being spoken.
			phone.Do("back");
			Assert.Null(TextToSpeech.Speaking);
			Assert.Empty(Activity.Stack);
		}
	}
}
