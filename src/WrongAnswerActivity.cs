/*
 * Shows the player's wrong pick beside the correct song. It deserializes two RssItem extras,
 * wrongAnswer and rightAnswer, which the quiz screen puts on the intent as JSON. It then writes
 * each title and artist into its own TextView. Back returns to the existing quiz screen instead of
 * stacking a new one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Speech.Tts;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;

namespace Songbot.Android
{	
	[Activity]			
	public class WrongAnswerActivity : Activity
    {	
		protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
			
			// The layout must be set before FindViewById, or the lookups below return null.
			SetContentView(Resource.Layout.WrongAnswer);
			
			//get the variable from main intent
			RssItem wrongAnswer = JsonConvert.DeserializeObject<RssItem>(Intent.GetStringExtra("wrongAnswer"));
			RssItem rightAnswer = JsonConvert.DeserializeObject<RssItem>(Intent.GetStringExtra("rightAnswer"));
			
			TextView wrongSongTitleText = FindViewById<TextView>(Resource.Id.WrongSongTitleText);
			TextView wrongArtistText = FindViewById<TextView>(Resource.Id.WrongArtistText);
			
			TextView rightSongTitleText = FindViewById<TextView>(Resource.Id.RightSongTitleText);
			TextView rightArtistText = FindViewById<TextView>(Resource.Id.RightArtistText);
			
			wrongSongTitleText.Text = wrongAnswer.Title;
			wrongArtistText.Text = wrongAnswer.Artist;
			
			rightSongTitleText.Text = rightAnswer.Title;
			rightArtistText.Text = rightAnswer.Artist;
		}
		
		public override void OnBackPressed()
		{
			Intent intent = new Intent(this, typeof(MainActivity));
			// ClearTop with SingleTop reuses the MainActivity below and drops this screen, as in
			// the right-answer screen.
			intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
			
			this.StartActivity(intent);
			this.Finish();
		}
	

	}	
}
