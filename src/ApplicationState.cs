/*
 * Static holders for the parsed chart songs and a shared random generator.
 */
using System;
using System.Collections.Generic;

namespace Songbot.Android
{
	public static class ApplicationState
	{
		public static List<RssItem> Songs { get; set; }
		public static Random globalRandom = new Random();
	}
}
