// Stand-in for the two web servers that the app calls: the R&B chart's RSS feed and the lyrics API,
// both serving the invented songs of songs.json. Start it with --urls http://127.0.0.1:PORT.
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Songbot.Web
{
	public class Song
	{
		public string Title { get; set; }
		public string Artist { get; set; }
		public string Lyrics { get; set; }
	}

	public static class Server
	{
		public static void Main(string[] args) => Build(args, Load(Path.Combine(AppContext.BaseDirectory, "songs.json"))).Run();

		public static List<Song> Load(string path) =>
			JsonSerializer.Deserialize<List<Song>>(File.ReadAllText(path), new JsonSerializerOptions(JsonSerializerDefaults.Web));

		public static WebApplication Build(string[] args, List<Song> songs)
		{
			var app = WebApplication.Create(args);
			app.MapGet("/rss/charts/rb-songs", () => Results.Content(new XElement("rss", new XAttribute("version", "2.0"),
				new XElement("channel", songs.Select(song => new XElement("item", new XElement("title", song.Title + " - " + song.Artist),
					new XElement("chart_item_title", song.Title), new XElement("artist", song.Artist))))).ToString(), "application/rss+xml"));
			app.MapGet("/api.php", (string artist, string song) =>
			{
				var found = songs.FirstOrDefault(s => s.Lyrics != null && string.Equals(s.Artist, artist, StringComparison.OrdinalIgnoreCase) && Words(s.Title) == Words(song));
				return found == null
					? Results.Json(new { artist, song, lyrics = "Not found", url = "" })
					: Results.Json(new { artist = found.Artist, song = found.Title, lyrics = found.Lyrics, url = "http://lyrics.wikia.com/" + Uri.EscapeDataString(found.Artist + ":" + found.Title) });
			});
			return app;
		}

		/// <summary>
		/// A title as the lyrics search matches it: cut at '(', with non-word characters as spaces.
		/// </summary>
		static string Words(string title) => Regex.Replace(title.Split('(')[0], @"\W|_", " ").Trim().ToLowerInvariant();
	}
}
