// Stand-in for Android.Views: the view tree, layout inflation from the app's resources, windows and the display.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}

	public enum WindowFeatures
	{
		CustomTitle = 7
	}

	public class View : Java.Lang.Object
	{
		public View(Context context)
		{
		}

		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public bool Enabled { get; set; } = true;
		public string ContentDescription { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public bool DrawingCacheEnabled { get; set; }
		public ViewGroup Parent { get; internal set; }
		internal string Background;

		public event EventHandler Click;

		public void SetBackgroundResource(int resid)
		{
			Background = Phone.Current.App.Name(resid);
		}

		public void SetBackgroundColor(Color color)
		{
			Background = color.ToString();
		}

		public void DestroyDrawingCache()
		{
		}

		public View FindViewById(int id)
		{
			return Views().FirstOrDefault(v => v.Id == id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		// This view and all below it, in screen order.
		internal virtual IEnumerable<View> Views()
		{
			yield return this;
		}

		internal bool Shown
		{
			get { return Visibility == ViewStates.Visible && (Parent == null || Parent.Shown); }
		}

		// A click goes to the view that handles it, else to the nearest parent that does, as a touch does.
		internal virtual bool PerformClick()
		{
			if (Click != null)
			{
				Click(this, EventArgs.Empty);
				return true;
			}
			// Android's performClick does not pass an unhandled click to the parent and returns
			// false. Here the nearest parent with a Click handler gets it.
			return Parent != null && Parent.PerformClick();
		}

		internal virtual string Details()
		{
			return Background != null ? " (" + Background + ")" : "";
		}

		internal virtual void Render(StringBuilder screen, string indent)
		{
			string name = Id != 0 ? Phone.Current.App.Name(Id) : null;
			string details = Details();
			if (name != null || details != "")
			{
				screen.Append(indent).Append(name ?? "-").Append(' ').Append(GetType().Name).Append(details);
				if (!Enabled)
					screen.Append(" (disabled)");
				if (Visibility != ViewStates.Visible)
					screen.Append(" (").Append(Visibility.ToString().ToLowerInvariant()).Append(')');
				screen.Append('\n');
				indent += "  ";
			}
			if (Visibility == ViewStates.Visible)
				RenderChildren(screen, indent);
		}

		internal virtual void RenderChildren(StringBuilder screen, string indent)
		{
		}
	}

	public class ViewGroup : View
	{
		private readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public int ChildCount { get { return children.Count; } }

		public View GetChildAt(int index)
		{
			return index >= 0 && index < children.Count ? children[index] : null;
		}

		public void AddView(View child)
		{
			child.Parent = this;
			children.Add(child);
		}

		public void RemoveAllViews()
		{
			children.ForEach(c => c.Parent = null);
			children.Clear();
		}

		internal override IEnumerable<View> Views()
		{
			return base.Views().Concat(children.SelectMany(c => c.Views()));
		}

		internal override void RenderChildren(StringBuilder screen, string indent)
		{
			foreach (View child in children)
				child.Render(screen, indent);
		}

		public class LayoutParams : Java.Lang.Object
		{
			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		private readonly Context context;

		private LayoutInflater(Context context)
		{
			this.context = context;
		}

		public static LayoutInflater From(Context context)
		{
			return new LayoutInflater(context);
		}

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			View view = Create(Phone.Current.App.Layout(resource));
			if (root == null || !attachToRoot)
				return view;
			root.AddView(view);
			return root;
		}

		private View Create(XElement element)
		{
			AppResources app = Phone.Current.App;
			string kind = element.Name.LocalName;
			Type type = typeof(TextView).Assembly.GetType("Android.Widget." + kind) ?? typeof(View).Assembly.GetType("Android.Views." + kind)
				?? (kind == "WebView" ? typeof(Android.Webkit.WebView) : null);
			if (type == null)
				throw new InvalidOperationException("The layout names a view this phone doesn't know: " + kind);
			var view = (View)Activator.CreateInstance(type, context);
			// Only id, visibility, text, hint, password or inputType, and checked are read from
			// the layout. Android also applies every other attribute, which this stub ignores.
			string id = app.Attribute(element, "id");
			if (id != null)
				view.Id = app.IdOf(id);
			string visibility = app.Attribute(element, "visibility");
			if (visibility != null)
				view.Visibility = Enum.Parse<ViewStates>(visibility, true);
			if (view is TextView text)
			{
				text.Text = app.Text(app.Attribute(element, "text"));
				text.Hint = app.Text(app.Attribute(element, "hint"));
				text.Password = app.Attribute(element, "password") == "true" || (app.Attribute(element, "inputType") ?? "").Contains("Password");
			}
			if (view is CheckBox check)
				check.Checked = app.Attribute(element, "checked") == "true";
			foreach (XElement child in element.Elements())
				((ViewGroup)view).AddView(Create(child));
			return view;
		}
	}

	// An activity's window: the title bar (when asked for) above the content.
	public class Window : Java.Lang.Object
	{
		private readonly Context context;
		private bool customTitle;
		internal readonly LinearLayout Decor;
		internal readonly FrameLayout Title;
		internal readonly FrameLayout Content;

		internal Window(Context context)
		{
			this.context = context;
			Decor = new LinearLayout(context);
			Title = new FrameLayout(context);
			Content = new FrameLayout(context);
			Decor.AddView(Title);
			Decor.AddView(Content);
		}

		internal bool RequestFeature(WindowFeatures feature)
		{
			if (Content.ChildCount > 0)
				throw new InvalidOperationException("requestFeature() must be called before adding content");
			// Any feature asked for turns on the custom title, because the argument is ignored.
			customTitle = true;
			return true;
		}

		public void SetFeatureInt(WindowFeatures featureId, int value)
		{
			if (customTitle)
				LayoutInflater.From(context).Inflate(value, Title, true);
		}

		public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable)
		{
			Decor.Background = drawable.Name;
		}

		internal void SetContent(View view)
		{
			Content.RemoveAllViews();
			Content.AddView(view);
		}
	}

	public enum SurfaceOrientation
	{
		Rotation0 = 0
	}

	public class Display : Java.Lang.Object
	{
		/// <summary>
		/// A fixed 480 by 800 screen at 240 dpi, whatever device Android would report.
		/// </summary>
		public int Width { get { return 480; } }
		public int Height { get { return 800; } }
		public int Orientation { get { return 0; } }
		public SurfaceOrientation Rotation { get { return SurfaceOrientation.Rotation0; } }
		public int PixelFormat { get { return 1; } }

		public void GetMetrics(DisplayMetrics outMetrics)
		{
			outMetrics.WidthPixels = Width;
			outMetrics.HeightPixels = Height;
			outMetrics.Xdpi = outMetrics.Ydpi = 240;
			outMetrics.Density = outMetrics.ScaledDensity = 1.5f;
			outMetrics.DensityDpi = 240;
		}
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	internal class WindowManager : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display();
	}
}

namespace Android.Views.Animations
{
	// The app only imports this namespace.
	internal class Placeholder
	{
	}
}

namespace Android.Views.InputMethods
{
	// The app only imports this namespace.
	internal class Placeholder
	{
	}
}
