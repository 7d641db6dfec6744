/*
 * Plain data holders: RssItem carries one chart entry's title and artist from the RSS feed, and
 * LyricsResult receives the lyrics lookup's JSON through Json.NET deserialization.
 */
namespace Songbot.Android
{
	/// <summary>
	/// Passed between screens as JSON extras, so both properties must survive a Json.NET round
	/// trip.
	/// </summary>
	public class RssItem 
	{
		private string _title;
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		
		private string _artist;
		public string Artist
		{
			get { return _artist; }
			set { _artist = value; }
		}
	}
	
	public class LyricsResult
	{
		private string _artist;
		public string Artist
		{
			get { return _artist; }
			set { _artist = value; }
		}

		private string _song;
		public string Song
		{
			get { return _song; }
			set { _song = value; }
		}

		private string _lyrics;
		public string Lyrics
		{
			get { return _lyrics; }
			set { _lyrics = value; }
		}

		private string _url;
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

	}
	
	
}
