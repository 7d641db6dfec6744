/*
 * Downloads the chart RSS feed on launch, turns each item element into an RssItem, stores the list
 * in ApplicationState.Songs and then opens the quiz screen. If the download fails, a dialog
 * reports it and its OK button closes the splash. Songs is assigned before MainActivity starts, so
 * the quiz finds the list ready.
 */
using System;
using System.Linq;
using System.Net.Http;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Speech.Tts;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;


using System.Xml.Linq;

namespace Songbot.Android
{
	/// <summary>
	/// NoHistory keeps the splash off the back stack, so Back from the quiz does not return here.
	/// </summary>
	[Activity (Label = "Songbot", MainLauncher = true, NoHistory = true, Theme="@style/Theme.Splash", Icon = "@drawable/icon")]
	public class SplashActivity : Activity
	{
		protected override async void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			using HttpClient httpClient = new HttpClient();
			string contents;
			try
			{
				contents = await httpClient.GetStringAsync ("http://www.billboard.com/rss/charts/rb-songs");
			}
			catch (Exception) {
			//alert user if the chart can't be loaded; OK closes the app
				global::Android.App.AlertDialog.Builder dialogBuilder = new global::Android.App.AlertDialog.Builder (this);
				dialogBuilder.SetTitle ("Error!");
				dialogBuilder.SetMessage("No chart found!  Try again.");
				dialogBuilder.SetCancelable (false);
				dialogBuilder.SetPositiveButton ("OK", delegate(object sndr, DialogClickEventArgs evt) {
					Finish();
				});
				dialogBuilder.Show ();
				// Required: contents is unassigned on this path, and the quiz must not start
				// without songs.
				return;
			}
			XDocument doc = XDocument.Parse (contents);
			// Each item needs chart_item_title and artist child elements, whose text becomes Title
			// and Artist.
			ApplicationState.Songs = doc.Descendants ("item").Select (item => new RssItem ()
			{
				Title = item.Element ("chart_item_title").Value,
				Artist = item.Element ("artist").Value
			}).ToList();

			StartActivity(typeof(MainActivity));
		}
	}
}
