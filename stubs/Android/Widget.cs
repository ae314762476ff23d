// Stand-in for Android.Widget and Android.Webkit: the views, lists, tabs and toasts the app uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Text.Method;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		private string text = "";
		internal string Hint;
		internal bool Password;
		internal Color? TextColor;
		internal string RightDrawable;

		public TextView(Context context) : base(context)
		{
		}

		public enum BufferType
		{
			Normal
		}

		public string Text
		{
			get { return text; }
			set { text = value ?? ""; }
		}

		public virtual IKeyListener KeyListener { get; set; }

		public void SetText(string value, BufferType type)
		{
			Text = value;
		}

		public void Append(string value)
		{
			Text += value;
		}

		public void SetTextColor(Color color)
		{
			TextColor = color;
		}

		public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
		{
			// Only the right drawable is kept. The left, top and bottom ones that Android would
			// draw are ignored.
			RightDrawable = right != 0 ? Phone.Current.App.Name(right) : null;
		}

		internal override string Details()
		{
			string shown = Password ? new string('•', Text.Length) : Text;
			var details = new StringBuilder(" \"" + shown.Replace("\n", "\\n") + "\"");
			if (Text == "" && !string.IsNullOrEmpty(Hint))
				details.Append(" hint \"" + Hint + "\"");
			if (TextColor != null)
				details.Append(" color " + TextColor);
			if (RightDrawable != null)
				details.Append(" [" + RightDrawable + "]");
			return details + base.Details();
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
			KeyListener = new TextKeyListener();
		}

		internal override string Details()
		{
			return base.Details() + (KeyListener == null ? " (read-only)" : "");
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}
	}

	public class CheckBox : Button
	{
		public CheckBox(Context context) : base(context)
		{
		}

		public bool Checked { get; set; }

		internal override bool PerformClick()
		{
			Checked = !Checked;
			base.PerformClick();
			// Android returns whether a listener handled the click, but this stub always returns
			// true.
			return true;
		}

		internal override string Details()
		{
			return (Checked ? " [x]" : " [ ]") + base.Details();
		}
	}

	public class ImageView : View
	{
		private string image;

		public ImageView(Context context) : base(context)
		{
		}

		public enum ScaleType
		{
			FitXy
		}

		public void SetImageResource(int resId)
		{
			image = "drawable " + Phone.Current.App.Name(resId);
		}

		public void SetImageDrawable(Drawable drawable)
		{
			image = "drawable " + drawable.Name;
		}

		public void SetImageBitmap(Bitmap bitmap)
		{
			image = bitmap != null ? "bitmap " + bitmap.Width + "x" + bitmap.Height : null;
		}

		public void SetImageURI(Android.Net.Uri uri)
		{
			image = "uri " + uri;
		}

		/// <summary>
		/// The scale type is ignored.
		/// </summary>
		public void SetScaleType(ScaleType scaleType)
		{
		}

		internal override string Details()
		{
			return (image != null ? " " + image : "") + base.Details();
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context)
		{
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context)
		{
		}
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context)
		{
		}
	}

	public class TableLayout : LinearLayout
	{
		public TableLayout(Context context) : base(context)
		{
		}
	}

	public class TableRow : LinearLayout
	{
		public TableRow(Context context) : base(context)
		{
		}

		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}
		}
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);

		// Lists ask their adapter anew each time they are drawn.
		public virtual void NotifyDataSetChanged()
		{
		}
	}

	public class AdapterView : ViewGroup
	{
		public AdapterView(Context context) : base(context)
		{
		}

		public BaseAdapter Adapter { get; set; }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		internal IEnumerable<View> Items()
		{
			for (int i = 0; Adapter != null && i < Adapter.Count; i++)
			{
				// No view is recycled. convertView is always null, and every walk over the list
				// builds fresh item views, where Android hands back scrapped ones.
				View item = Adapter.GetView(i, null, this);
				item.Parent = this;
				yield return item;
			}
		}

		internal void PerformItemClick(int position)
		{
			// An out-of-range position throws CommandException, and the view passed is a newly
			// built one. Android's performItemClick does no such check.
			if (Adapter == null || position < 0 || position >= Adapter.Count)
				throw new CommandException("no item " + position);
			ItemClick?.Invoke(this, new ItemClickEventArgs(this, Items().ElementAt(position), position, Adapter.GetItemId(position)));
		}

		internal override IEnumerable<View> Views()
		{
			return base.Views().Concat(Items().SelectMany(v => v.Views()));
		}

		internal override void RenderChildren(StringBuilder screen, string indent)
		{
			int i = 0;
			foreach (View item in Items())
			{
				screen.Append(indent).Append("item ").Append(i++).Append(":\n");
				item.Render(screen, indent + "  ");
			}
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; private set; }
			public View View { get; private set; }
			public int Position { get; private set; }
			public long Id { get; private set; }
		}
	}

	public class ListView : AdapterView
	{
		public ListView(Context context) : base(context)
		{
		}

		/// <summary>
		/// Does nothing here, unlike Android, which redraws the rows.
		/// </summary>
		public void InvalidateViews()
		{
		}
	}

	public class Gallery : AdapterView
	{
		public Gallery(Context context) : base(context)
		{
		}
	}

	public class TabWidget : LinearLayout
	{
		public TabWidget(Context context) : base(context)
		{
		}

		/// <summary>
		/// The divider is ignored.
		/// </summary>
		public void SetDividerDrawable(int resId)
		{
		}

		// The tab row: each tab's label (and colour), the current one marked.
		internal override void Render(StringBuilder screen, string indent)
		{
			int current = (Parent as TabHost ?? Parent?.Parent as TabHost)?.CurrentTab ?? -1;
			var labels = new List<string>();
			for (int i = 0; i < ChildCount; i++)
			{
				TextView label = GetChildAt(i).Views().OfType<TextView>().FirstOrDefault();
				string text = i + " " + label?.Text + (label?.TextColor != null ? " " + label.TextColor : "");
				labels.Add(i == current ? "[" + text + "]" : text);
			}
			screen.Append(indent).Append("tabs: ").Append(string.Join(" | ", labels)).Append('\n');
		}
	}

	public class TabHost : FrameLayout
	{
		private readonly List<TabSpec> tabs = new List<TabSpec>();
		private int current = -1;
		private TabWidget tabWidget;
		internal Android.App.TabActivity Owner;

		public TabHost(Context context) : base(context)
		{
		}

		public TabWidget TabWidget
		{
			get { return tabWidget ?? (tabWidget = Views().OfType<TabWidget>().First()); }
		}

		internal FrameLayout TabContent
		{
			get { return Views().OfType<FrameLayout>().First(v => v.Id == AppResources.AndroidId("tabcontent")); }
		}

		public event EventHandler<TabChangeEventArgs> TabChanged;

		public TabSpec NewTabSpec(string tag)
		{
			return new TabSpec(tag);
		}

		public void AddTab(TabSpec tabSpec)
		{
			TabWidget.AddView(tabSpec.Indicator);
			tabSpec.Indicator.Click += (sender, e) => CurrentTab = tabs.IndexOf(tabSpec);
			tabs.Add(tabSpec);
			if (current == -1)
				CurrentTab = 0;
		}

		public int CurrentTab
		{
			get { return current; }
			set
			{
				if (value < 0 || value >= tabs.Count || value == current)
					return;
				current = value;
				Owner.ShowTab(tabs[value].Tag, tabs[value].Content);
				TabChanged?.Invoke(this, new TabChangeEventArgs(tabs[value].Tag));
			}
		}

		public class TabSpec : Java.Lang.Object
		{
			internal TabSpec(string tag)
			{
				Tag = tag;
			}

			public string Tag { get; private set; }
			internal View Indicator;
			internal Intent Content;

			public TabSpec SetIndicator(View view)
			{
				Indicator = view;
				return this;
			}

			public TabSpec SetContent(Intent intent)
			{
				Content = intent;
				return this;
			}
		}

		public class TabChangeEventArgs : EventArgs
		{
			public TabChangeEventArgs(string tabId)
			{
				TabId = tabId;
			}

			public string TabId { get; private set; }
		}
	}

	public enum ToastLength
	{
		Short = 0
	}

	public class Toast : Java.Lang.Object
	{
		private string text;

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			// The context and duration are ignored, and Show only records the text.
			return new Toast { text = text };
		}

		public void Show()
		{
			Phone.Current.Toasts.Add(text);
		}
	}
}

namespace Android.Webkit
{
	public class WebView : View
	{
		private string page = "";

		public WebView(Context context) : base(context)
		{
		}

		// The data is read as the body of a data: URL, as on Android: a '#' begins its fragment and %XX is a byte.
		public void LoadData(string data, string mimeType, string encoding)
		{
			// The mime type and encoding are ignored, so data that Android would decode as base64
			// is read as percent-escaped text here.
			page = Uri.UnescapeDataString(data.Split('#')[0]);
		}

		// The page as text: paragraphs on their own lines.
		internal override string Details()
		{
			string text = Regex.Replace(Regex.Replace(page, "<br\\s*/?>", "\n"), "<[^>]+>", "");
			return " \"" + WebUtility.HtmlDecode(text).Replace("\n\n", "\n").Trim().Replace("\n", "\n  ") + "\"";
		}
	}
}

namespace Android.Text
{
	// The app only imports this namespace.
	internal class Placeholder
	{
	}
}

namespace Android.Text.Method
{
	public interface IKeyListener
	{
	}

	internal class TextKeyListener : Java.Lang.Object, IKeyListener
	{
	}
}
