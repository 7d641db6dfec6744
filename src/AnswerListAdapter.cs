/*
 * Binds a list of (title, artist) pairs to a ListView, inflating one AnswerItem row per entry with
 * the title in Text1 and the artist in Text2. It keeps the caller's list by reference, so row
 * positions match the indices the caller reads from that same list.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Speech.Tts;
using Android.Views;
using Android.Widget; 
 
namespace Songbot.Android
{ 
	public class AnswerListAdapter : BaseAdapter<Tuple<string, string>>
	{ 
		List<Tuple<string, string>> items; 
		Activity context; 
		public AnswerListAdapter(Activity context, List<Tuple<string, string>> items) : base() 
		{ 
			this.items = items; 
			this.context = context;
		} 
		/// <summary>
		/// The row position doubles as its id, so ids are only stable while the list is unchanged.
		/// </summary>
		public override long GetItemId(int position) 
		{ 
			return position; 
		} 
		public override Tuple<string, string> this[int position] 
		{ 
			get { return items[position]; } 
		}
		public override int Count 
		{ 
			get { return items.Count; } 
		} 
		
		public override View GetView(int position, View convertView, ViewGroup parent) 
		{	
			
			
			var item = items[position]; 
			View view = convertView; // re-use an existing view, if one is available
			// A recycled row keeps its old text until both fields are overwritten below.
			if (view == null) // otherwise create a new one
				view = context.LayoutInflater.Inflate(Resource.Layout.AnswerItem, null); 
			
			
			
			//This is where the text is set
			view.FindViewById<TextView>(Resource.Id.Text1).Text = item.Item1;
			view.FindViewById<TextView>(Resource.Id.Text2).Text = item.Item2;
			return view; 
		} 
	} 
	
	
	
	
}
