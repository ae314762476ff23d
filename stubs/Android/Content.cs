// Stand-in for Android.Content, Android.OS, Android.Net and Android.Util: what the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.Host;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string LocationService = "location";

		public Resources Resources { get { return Phone.Current.Resources; } }
		public ContentResolver ContentResolver { get { return Phone.Current.ContentResolver; } }
		public PackageManager PackageManager { get { return new PackageManager(); } }

		public string GetString(int resId)
		{
			return Resources.GetString(resId);
		}

		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			// Every call reads the file into a new object and ignores the mode. Android shares one
			// instance per name, so here an older instance misses what a newer one commits.
			return new SharedPreferences(System.IO.Path.Combine(Phone.Current.DataDir, "shared_prefs", name + ".xml"));
		}

		public Java.Lang.Object GetSystemService(string name)
		{
			// Any name but the location service gives null, whereas Android returns the named
			// system service.
			return name == LocationService ? Phone.Current.LocationManager : null;
		}

		public abstract void StartActivity(Intent intent);

		public void StartActivity(Type type)
		{
			StartActivity(new Intent(this, type));
		}
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionCall = "android.intent.action.CALL";
		public const string ActionPick = "android.intent.action.PICK";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent(Context context, Type type)
		{
			Component = type;
		}

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; private set; }
		internal Type Component { get; private set; }

		public Intent SetClass(Context context, Type type)
		{
			Component = type;
			return this;
		}

		public Intent SetData(Android.Net.Uri uri)
		{
			// Unlike Android's setData, any type set before is kept.
			Data = uri;
			return this;
		}

		public Intent SetType(string type)
		{
			// Unlike Android's setType, any data set before is kept.
			Type = type;
			return this;
		}

		public Intent PutExtra(string name, bool value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, int value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, string[] value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, Android.OS.IParcelable value) { Extras[name] = value; return this; }
		internal Intent PutExtra(string name, Intent value) { Extras[name] = value; return this; }

		public int GetIntExtra(string name, int defaultValue)
		{
			return Extras.TryGetValue(name, out object value) && value is int i ? i : defaultValue;
		}

		public bool GetBooleanExtra(string name, bool defaultValue)
		{
			return Extras.TryGetValue(name, out object value) && value is bool b ? b : defaultValue;
		}

		public string GetStringExtra(string name)
		{
			return Extras.TryGetValue(name, out object value) ? value as string : null;
		}

		public static Intent CreateChooser(Intent target, string title)
		{
			return new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
		}

		// The intent as the outside app's screen shows it.
		internal string Describe(string indent)
		{
			var lines = new List<string> { indent + "action: " + Action };
			if (Data != null)
				lines.Add(indent + "data: " + Data);
			if (Type != null)
				lines.Add(indent + "type: " + Type);
			foreach (var extra in Extras)
			{
				if (extra.Value is Intent inner)
					lines.Add(indent + "extra " + extra.Key + ":\n" + inner.Describe(indent + "  "));
				else
					lines.Add(indent + "extra " + extra.Key + ": " + (extra.Value is string[] list ? string.Join(", ", list) : extra.Value));
			}
			return string.Join("\n", lines);
		}
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; private set; }
	}

	public enum FileCreationMode
	{
		Append = 32768
	}

	public interface ISharedPreferences
	{
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);
		bool Commit();
	}

	// The app's settings: a file in the device's data folder, in Android's shared_prefs form.
	internal class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
	{
		private readonly string file;
		private readonly Dictionary<string, string> values;

		public SharedPreferences(string file)
		{
			this.file = file;
			values = File.Exists(file)
				? XDocument.Load(file).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value)
				: new Dictionary<string, string>();
		}

		public string GetString(string key, string defValue)
		{
			return values.TryGetValue(key, out string value) ? value : defValue;
		}

		public ISharedPreferencesEditor Edit()
		{
			// Puts show in GetString at once, before Commit, unlike Android's editor, which holds
			// them until commit or apply.
			return this;
		}

		public ISharedPreferencesEditor PutString(string key, string value)
		{
			values[key] = value;
			return this;
		}

		public bool Commit()
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
			new XDocument(new XElement("map", values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value)))).Save(file);
			return true;
		}
	}

	public class ContentValues : Java.Lang.Object
	{
	}

	// Hands each query and insert to the provider of the uri's authority.
	public class ContentResolver : Java.Lang.Object
	{
		internal readonly Dictionary<string, ContentProvider> Providers = new Dictionary<string, ContentProvider>();

		public Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values)
		{
			// An unknown authority throws KeyNotFoundException here, where Android throws
			// IllegalArgumentException.
			return Providers[uri.Authority].Insert(uri, values);
		}

		public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			return Providers.TryGetValue(uri.Authority ?? "", out ContentProvider provider) ? provider.Query(uri, projection, selection, selectionArgs, sortOrder) : null;
		}
	}

	internal abstract class ContentProvider
	{
		public abstract Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values);
		public abstract ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder);
	}
}

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		private readonly AppResources app;

		internal Resources(AppResources app)
		{
			this.app = app;
		}

		public string GetString(int id)
		{
			return app.Strings[app.Name(id)];
		}

		public string[] GetStringArray(int id)
		{
			return app.Arrays[app.Name(id)];
		}

		public Android.Graphics.Drawables.Drawable GetDrawable(int id)
		{
			return new Android.Graphics.Drawables.Drawable(app.Name(id));
		}
	}
}

namespace Android.Content.PM
{
	public enum PackageInfoFlags
	{
		None = 0
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string VersionName { get; internal set; }
	}

	public class PackageManager : Java.Lang.Object
	{
		// Reads the app's manifest; another package is not installed on this phone.
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			XElement manifest = Phone.Current.App.Manifest;
			if ((string)manifest.Attribute("package") != packageName)
				throw new InvalidOperationException("Package not installed: " + packageName);
			return new PackageInfo { VersionName = (string)manifest.Attribute(AppResources.Ns + "versionName") };
		}
	}
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
	}

	public interface IParcelable
	{
	}

	public static class Environment
	{
		public const string MediaMounted = "mounted";

		/// <summary>
		/// External storage always reads as mounted, unlike Android, where it can be absent or
		/// removed.
		/// </summary>
		public static string ExternalStorageState { get { return MediaMounted; } }
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object, Android.OS.IParcelable
	{
		private string text;

		public static Uri Parse(string uriString)
		{
			return new Uri { text = uriString };
		}

		private System.Uri Hierarchical
		{
			// System.Uri throws UriFormatException on a text it cannot parse, while Android's
			// Uri.parse does no such check.
			get { return text.Contains("://") ? new System.Uri(text) : null; }
		}

		public string Scheme { get { int colon = text.IndexOf(':'); return colon > 0 ? text.Substring(0, colon) : null; } }
		public string Authority { get { return Hierarchical?.Authority; } }
		public string EncodedPath { get { return Hierarchical != null ? Hierarchical.AbsolutePath : (Scheme == null ? text : null); } }
		public string LastPathSegment { get { return EncodedPath?.Split('/').Last(); } }

		public override string ToString()
		{
			return text;
		}
	}
}

namespace Android.Util
{
	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public float Xdpi { get; set; }
		public float Ydpi { get; set; }
		public float Density { get; set; }
		public float ScaledDensity { get; set; }
		public int DensityDpi { get; set; }
	}
}
