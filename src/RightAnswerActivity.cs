/*
 * Shows the correct-answer screen; Back returns to the quiz rather than only closing this screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Speech.Tts;
using Android.Views;
using Android.Widget;

namespace Songbot.Android
{	
	[Activity]			
	public class RightAnswerActivity : Activity
    {	
		protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
			
			SetContentView(Resource.Layout.RightAnswer);
		}
		
		public override void OnBackPressed()
		{
			Intent intent = new Intent(this, typeof(MainActivity));
			// ClearTop with SingleTop brings back the MainActivity already below instead of
			// stacking a new one.
			intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
			
			this.StartActivity(intent);
			this.Finish();
		}
	

	}	
}
