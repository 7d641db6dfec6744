// Stand-in for the Android runtime's views and widgets: layouts are read from the app's
// Resources/layout files and their views are plain objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using Android.Runtime;
using Android.Views;

namespace Android.Views
{
	public class View
	{
		public int Id { get; set; }
		public List<View> Children { get; } = new List<View>();
		public event EventHandler Click;

		public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

		public T FindViewById<T>(int id) where T : View =>
			Id == id ? (T)this : Children.Select(child => child.FindViewById<T>(id)).FirstOrDefault(view => view != null);
	}

	public class ViewGroup : View { }

	public class LayoutInflater
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		/// <summary>
		/// Reads the layout file named like the Resource.Layout field of resource.
		/// </summary>
		public View Inflate(int resource, ViewGroup root) =>
			Inflate(XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", ResourceIdManager.Name("Layout", resource) + ".axml")));

		static View Inflate(XElement element)
		{
			// Only Android.Widget classes can be tags here, matched by local name; Android also
			// inflates android.view classes and fully qualified custom views.
			var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName));
			string id = (string)element.Attribute(android + "id"), src = (string)element.Attribute(android + "src");
			if (id != null)
				view.Id = ResourceIdManager.Id("Id", id.Split('/')[1]);
			if (src != null)
				((Widget.ImageView)view).SetImageResource(ResourceIdManager.Id("Drawable", src.Split('/')[1]));
			if (view is Widget.TextView text)
				text.Text = (string)element.Attribute(android + "text");
			view.Children.AddRange(element.Elements().Select(Inflate));
			return view;
		}
	}
}

namespace Android.Widget
{
	public class LinearLayout : ViewGroup { }

	public class TextView : View
	{
		public string Text { get; set; }
	}

	public class Button : TextView { }

	public class ImageView : View
	{
		public int ImageResource { get; private set; }
		public void SetImageResource(int resId) => ImageResource = resId;
	}

	public class AdapterView : ViewGroup
	{
		public BaseAdapter Adapter { get; set; }
		public event EventHandler<ItemClickEventArgs> ItemClick;

		public void PerformItemClick(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs { Position = position });

		public class ItemClickEventArgs : EventArgs
		{
			public int Position { get; set; }
		}
	}

	public class ListView : AdapterView { }

	public abstract class BaseAdapter
	{
		public abstract int Count { get; }
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}
}
