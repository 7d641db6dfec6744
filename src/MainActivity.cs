using System;
using System.Linq;
using System.Net.Http;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Speech.Tts;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;

using System.Text.RegularExpressions;
using System.Threading;


namespace Songbot.Android
{
	[Activity (Label = "Songbot")]
	public class MainActivity : Activity, TextToSpeech.IOnInitListener
	{		
		ImageView imageView;
		ListView listView;
		TextToSpeech speaker;
		EventHandler<AdapterView.ItemClickEventArgs> answerClick;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			// Set our view from the "main" layout resource
			SetContentView (Resource.Layout.Main);
			
			//start up TTS
			speaker = new TextToSpeech(this, this);
			
			//get our UI controls from the loaded layout
			imageView = FindViewById<ImageView>(Resource.Id.imageView1);
			listView = FindViewById<ListView>(Resource.Id.AnswersListView);	
			Button goButton = FindViewById<Button>(Resource.Id.GoButton);
			
			//add click event to the Go button
			goButton.Click += async (clickSender, clickArgs) =>
			{
				//stop current speech
				speaker.Stop();
				
				//grab songs from rss feed
				var songs = ApplicationState.Songs;
				
				//get one song at random
				var randomItem = songs[ApplicationState.globalRandom.Next(0, songs.Count)];
				
				//make a variable to hold the lyrics
				string contents;
								
				try
				{
					string pattern = @"[^\w(]|_";      // matches non-word characters(spaces, punctuation)but "(", and "_"   
					var regex = new Regex(pattern);

					// Every non-word character but '(' turns into '+', which the lyrics API reads as a
					// space, for example "don't stop" becomes "don+t+stop".
					var clean = regex.Replace(randomItem.Title.ToLower(), "+");
				
					// Leave some lyrics out of url when searching (bc search too long)
					var splitChar = '(';
					// Only the text before the first '(' is searched, so a title like "song (feat
					// x)" is searched as "song+".
					string [] words = clean.Split(splitChar); 
					
					// Create URL for Lyrics
					HttpClient httpClient = new HttpClient();			
					// The artist is escaped here, while the title is already reduced to word
					// characters and '+'.
					string url = "http://lyrics.wikia.com/api.php?artist=" + Uri.EscapeDataString(randomItem.Artist) + "&song=" + words[0] + "&fmt=json";
					contents = await httpClient.GetStringAsync(url);
					httpClient.Dispose();
					LyricsResult lr = JsonConvert.DeserializeObject<LyricsResult>(contents);

					//While lyric result doesn't contain the refined result of the original song name:
					while(!lr.Lyrics.ToLower().Contains(randomItem.Title.ToLower()) && lr.Song.ToLower() != randomItem.Title.ToLower() || lr.Artist.ToLower() != randomItem.Artist.ToLower())
					{
						//grab another lyrics
						randomItem = songs[ApplicationState.globalRandom.Next(0, songs.Count)];
					
						clean = regex.Replace(randomItem.Title.ToLower(), "+");
						words = clean.Split(splitChar); 
				
						// Generate new URL and get lyrics 
						httpClient = new HttpClient();			
						url = "http://lyrics.wikia.com/api.php?artist=" + Uri.EscapeDataString(randomItem.Artist) + "&song=" + words[0] + "&fmt=json";
						contents = await httpClient.GetStringAsync(url);
						httpClient.Dispose();
						lr = JsonConvert.DeserializeObject<LyricsResult>(contents);
					}

					//read the lyrics out loud
					speaker.Speak(lr.Lyrics, QueueMode.Flush, null, "lyrics");
				}
				catch (Exception) {
				//alert user if lyrics not found
					global::Android.App.AlertDialog.Builder dialogBuilder = new global::Android.App.AlertDialog.Builder (this);
					dialogBuilder.SetTitle ("Error!");
					dialogBuilder.SetMessage("No lyrics found!  Try again.");
					dialogBuilder.SetCancelable (false);

					// The dialog cannot be cancelled, so OK is the only way to close it.
					dialogBuilder.SetPositiveButton ("OK", delegate(object sndr, DialogClickEventArgs evt) {
						dialogBuilder.Dispose();
					});

					dialogBuilder.Show ();

				}
			
				//get possible wrong answers
				List<RssItem> semirandomItems = songs.Where(x => x.Artist != randomItem.Artist).ToList();
				// Wrong answers must differ from the correct song in both artist and title, so no
				// choice can look the same as the right one.
				List<RssItem> trulyRandomItems = semirandomItems.Where(x => x.Title != randomItem.Title).ToList();
				List<Tuple<string, string>> greaterChoices = trulyRandomItems.Select(x => new Tuple<string,string>(x.Title, x.Artist)).ToList();
				
				//shuffle list of possible answers
				Shuffle(greaterChoices);
				
				//grab 3 random wrong answers and add to a list
				List<Tuple<string, string>> potentialWrongAnswers = new List<Tuple<string, string>>();
				// Needs at least three such songs in the chart; with fewer, indexing
				// greaterChoices throws.
				potentialWrongAnswers.Add(greaterChoices[0]);
				potentialWrongAnswers.Add(greaterChoices[1]);
				potentialWrongAnswers.Add(greaterChoices[2]);

				//make a list of strings and add the 4 possible answers / titles
				List<Tuple<string, string>> answerList = new List<Tuple<string, string>>();
				// The correct answer goes in first; the later shuffle hides its position.
				answerList.Add(new Tuple<string, string>(randomItem.Title, randomItem.Artist));
				
				foreach (var item in potentialWrongAnswers)
				{
					answerList.Add(new Tuple<string, string>(item.Item1, item.Item2));
				}
				
				//shuffle answer list
				Shuffle(answerList);
			
				//create shuffled answer list pairs
				ListView listView = FindViewById<ListView>(Resource.Id.AnswersListView);	
				// Even when the lyrics fetch fails, the answers are shown.
				listView.Adapter = new AnswerListAdapter(this, answerList);

				listView.ItemClick -= answerClick;
				answerClick = async (sender, e) =>
				{
					//stop some music!
					speaker.Stop();

					//grab selected item from list view
					var selectedItem = answerList[e.Position];
						
					//check for right answer here
					if (selectedItem.Item1 == randomItem.Title && selectedItem.Item2 == randomItem.Artist)
					{
						//show green screen
						Intent correctAnswerActivity = new Intent(this, typeof(RightAnswerActivity));
						StartActivity(correctAnswerActivity);
					}
					else
					{
						//draw red screen
						Intent wrongAnswerActivity = new Intent(this, typeof(WrongAnswerActivity));
					
						//dig out the selected song for extras (LINQ)
						RssItem selectedSong = ApplicationState.Songs.FirstOrDefault(s => s.Title == selectedItem.Item1 && s.Artist == selectedItem.Item2);
					
						//extra!
						wrongAnswerActivity.PutExtra("wrongAnswer", JsonConvert.SerializeObject(selectedSong));
						wrongAnswerActivity.PutExtra("rightAnswer", JsonConvert.SerializeObject(randomItem));
					
						StartActivity(wrongAnswerActivity);	
					}
				};	
				listView.ItemClick += answerClick;

			};
			
		}

		protected override void OnDestroy()
		{
			speaker.Shutdown();
			base.OnDestroy();
		}

		public override void OnBackPressed()
		{
			speaker.Stop();
			base.OnBackPressed();
		}

		/// <summary>
		/// Fisher-Yates shuffle: it swaps each index n, from the end, with a random k from 0 to n.
		/// For 4 items the pairs are (3,k≤3), (2,k≤2), (1,k≤1).
		/// </summary>
		void Shuffle<T>(IList<T> list)  
		{  
    		// A new Random on each call is seeded from the clock, so two calls made close together
    		// can give the same order.
    		var rng = new System.Random();
    		int n = list.Count; 
    
    		while (n > 1) 
    		{ 
    		    n--;  
    		    int k = rng.Next(n + 1);  
				T value = list[k];  
    			list[k] = list[n];  
    			list[n] = value;  
    		} 
		}  
		
		//Listener that swaps the speaker image while speaking
        public class MyUtteranceProgressListener : UtteranceProgressListener 
        {
			MainActivity parent;
			
            public MyUtteranceProgressListener(MainActivity parent) 
            {
                this.parent = parent;
            }

            /// <summary>
            /// The callbacks run off the UI thread; SetImageView passes the change back through
            /// RunOnUiThread.
            /// </summary>
            public override void OnStart(string utteranceId) 
            { 
                ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object t) {
                    parent.SetImageView(Resource.Drawable.speaker_green);
                }));
            }

            public override void OnDone(string utteranceId) 
            { 
					ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object t) {
						parent.SetImageView(Resource.Drawable.speaker);
					}));
            }
            public override void OnError(string utteranceId) 
            { 
            }
        }

		/// <summary>
		/// Clears the previous round's choices when the user comes back from a result screen, so
		/// stale answers cannot be tapped.
		/// </summary>
		protected override void OnResume()
		{
			//this is a bit of a hack, but it allows the answers buttons to update as new questions come in
			listView.Adapter = null;

			base.OnResume();
		}
		
		/// <summary>
		/// Called once the TTS engine is ready; only then is the progress listener attached, so
		/// speaking earlier does not change the image.
		/// </summary>
		public void OnInit(OperationResult status)
    	{
        	//needed to implement TextToSpeech.IOnInitListener
        	if (status.Equals(OperationResult.Success))
        	{
            	System.Console.WriteLine("spoke");	
				
				//make sure speaker image is coming from the right spot
				speaker.SetOnUtteranceProgressListener(new MyUtteranceProgressListener(this));
        	}
        	else
        	{
            	System.Console.WriteLine("was quiet");
        	}
    	}
		
		public void SetImageView(int resId)
		{
            RunOnUiThread(() =>
            {
				imageView.SetImageResource(resId);
			});
		}
	}
}
