// The host's part that Android itself does on a phone: the app's resources, the activity stack and
// lifecycle, the main thread's queue, dialogs on screen and the outside apps. The device and the tests drive it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Locations;
using Android.Views;

namespace Android.Host
{
	// The app's resources, read from the app assembly: ids from its Resource class, layouts and values embedded.
	internal class AppResources
	{
		public static readonly XNamespace Ns = "http://schemas.android.com/apk/res/android";
		private static readonly string[] androidIds = { "tabhost", "tabs", "tabcontent" };
		private readonly Assembly assembly;
		private readonly Dictionary<int, string> names = new Dictionary<int, string>();
		private readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
		public readonly Dictionary<string, string[]> Arrays = new Dictionary<string, string[]>();
		public readonly XElement Manifest;

		public AppResources(Assembly assembly)
		{
			this.assembly = assembly;
			string designer = assembly.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>().FullName;
			foreach (Type kind in assembly.GetType(designer).GetNestedTypes())
			{
				foreach (FieldInfo field in kind.GetFields().Where(f => f.IsLiteral))
				{
					names[(int)field.GetValue(null)] = field.Name;
					if (kind.Name == "Id")
						ids[field.Name] = (int)field.GetValue(null);
				}
			}
			foreach (string resource in assembly.GetManifestResourceNames().Where(r => r.StartsWith("Resources/values/")))
			{
				XElement values = Load(resource);
				foreach (XElement s in values.Elements("string"))
					Strings[(string)s.Attribute("name")] = Unescape(s.Value);
				foreach (XElement a in values.Elements("string-array"))
					Arrays[(string)a.Attribute("name")] = a.Elements("item").Select(i => Unescape(i.Value)).ToArray();
			}
			Manifest = Load("Properties/AndroidManifest.xml");
		}

		private XElement Load(string resource)
		{
			using (Stream stream = assembly.GetManifestResourceStream(resource))
				return XElement.Load(stream ?? throw new InvalidOperationException("The app has no resource " + resource));
		}

		private static string Unescape(string text)
		{
			return text.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");
		}

		public string Name(int id)
		{
			// The android:id names get small negative ids here, -1 for tabhost, -2 for tabs and -3
			// for tabcontent, where Android's own ids are positive constants.
			if (id < 0)
				return "android:" + androidIds[-id - 1];
			return names.TryGetValue(id, out string name) ? name : throw new InvalidOperationException("No resource has id 0x" + id.ToString("x"));
		}

		public static int AndroidId(string name)
		{
			// For example, "tabs" is at index 1 and gives -2, while a name not in the list gives
			// -1 - (-1) = 0.
			return -1 - Array.IndexOf(androidIds, name);
		}

		public int IdOf(string reference)
		{
			if (reference.StartsWith("@android:id/"))
				return AndroidId(reference.Substring(12));
			string name = reference.Substring(reference.IndexOf('/') + 1);
			return ids.TryGetValue(name, out int id) ? id : throw new InvalidOperationException("Resource.Id has no " + name);
		}

		public XElement Layout(int id)
		{
			return Load("Resources/layout/" + Name(id) + ".axml");
		}

		public Stream Drawable(int id)
		{
			return assembly.GetManifestResourceStream("Resources/drawable/" + Name(id) + ".png");
		}

		public string Attribute(XElement element, string name)
		{
			return (string)element.Attribute(Ns + name);
		}

		public string Text(string value)
		{
			return value != null && value.StartsWith("@string/") ? Strings[value.Substring(8)] : value;
		}

		public Type ActivityType(string name)
		{
			return assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Activity).IsAssignableFrom(t));
		}

		public Type MainLauncher()
		{
			return assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
		}
	}

	// An app outside this one (phone, browser, mail, market, camera, contacts): its screen shows the intent it got.
	internal class OutsideApp : Activity
	{
		internal override string Name
		{
			get { return "outside app"; }
		}

		internal override void Render(StringBuilder screen)
		{
			screen.Append(Intent.Describe("  ")).Append('\n');
		}
	}

	public partial class Phone
	{
		public static Phone Current { get; private set; }

		internal readonly AppResources App;
		internal readonly Resources Resources;
		internal readonly ContentResolver ContentResolver = new ContentResolver();
		internal readonly ContactsProvider Contacts;
		internal readonly LocationManager LocationManager = new LocationManager();
		internal readonly IWindowManager WindowManager = new Android.Views.WindowManager();
		internal readonly List<Activity> Stack = new List<Activity>();
		internal readonly List<Dialog> Dialogs = new List<Dialog>();
		internal readonly List<string> Toasts = new List<string>();
		private readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
		private readonly int mainThread = Environment.CurrentManagedThreadId;

		// dataDir is the phone's storage: the app's files, settings, pictures and contacts.
		public Phone(Assembly app, string dataDir)
		{
			DataDir = Path.GetFullPath(dataDir);
			Directory.CreateDirectory(FilesDir);
			Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", FilesDir);
			// What the app writes to the console goes to the phone's log, not the screen.
			Console.SetOut(new StreamWriter(Path.Combine(DataDir, "logcat.txt"), true) { AutoFlush = true });
			Current = this;
			App = new AppResources(app);
			Resources = new Resources(App);
			ContentResolver.Providers["media"] = new MediaStoreProvider(Path.Combine(DataDir, "sdcard"));
			ContentResolver.Providers["com.android.contacts"] = Contacts = new ContactsProvider(Path.Combine(DataDir, "contacts.xml"));
		}

		public string DataDir { get; private set; }
		public string FilesDir { get { return Path.Combine(DataDir, "files"); } }
		public Activity Top { get { return Stack.LastOrDefault(); } }
		public bool Ended { get; private set; }

		// Starts the app's MainLauncher activity, as the launcher does.
		public void Start()
		{
			Launch(null, new Intent(null, App.MainLauncher()), -1);
			Settle();
		}

		internal void Post(Action action)
		{
			queue.Enqueue(action);
		}

		internal void RunOnUiThread(Action action)
		{
			if (Environment.CurrentManagedThreadId == mainThread)
				action();
			else
				Post(action);
		}

		// Runs what waits on the main thread, and what that work posts in turn.
		internal void Pump()
		{
			while (queue.TryDequeue(out Action action))
				action();
		}

		// Runs the main thread's work until nothing more comes for a little while.
		internal void Settle(int idleMilliseconds = 30)
		{
			do
			{
				Pump();
				Thread.Sleep(idleMilliseconds);
			} while (!queue.IsEmpty);
		}

		internal void Launch(Activity from, Intent intent, int requestCode)
		{
			// An intent with an action but no component opens an outside app here, where Android
			// throws ActivityNotFoundException when no activity resolves it. With neither set,
			// this throws InvalidOperationException rather than that exception.
			if (intent.Component == null && intent.Action == null)
				throw new InvalidOperationException("No Activity found to handle Intent {}");
			Post(() =>
			{
				Activity next = intent.Component != null ? (Activity)Activator.CreateInstance(intent.Component) : new OutsideApp();
				next.Intent = intent;
				next.Caller = from;
				next.RequestCode = requestCode;
				Activity previous = Top;
				if (previous != null)
					MoveTo(previous, State.Started);
				Stack.Add(next);
				MoveTo(next, State.Resumed);
				if (previous != null && Stack.Contains(previous))
				{
					MoveTo(previous, State.Created);
					if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
						Finish(previous);
				}
			});
		}

		internal void Finish(Activity activity)
		{
			Post(() =>
			{
				if (!Stack.Contains(activity))
					return;
				bool wasTop = activity == Top;
				Stack.Remove(activity);
				Destroy(activity);
				if (!wasTop)
					return;
				if (Top == null)
				{
					Ended = true;
					return;
				}
				if (activity.RequestCode >= 0 && activity.Caller != null && activity.Caller.State != State.Destroyed)
					activity.Caller.ActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
				MoveTo(Top, State.Resumed);
			});
		}

		private void Destroy(Activity activity)
		{
			MoveTo(activity, State.Created);
			if (activity is TabActivity tabs)
				tabs.Children.Values.ToList().ForEach(Destroy);
			activity.Destroy();
			activity.State = State.Destroyed;
			Dialogs.RemoveAll(d => d.Owner == activity);
		}

		// Steps an activity through its lifecycle to the state asked; a tab screen's shown child follows it.
		internal void MoveTo(Activity activity, State target)
		{
			while (activity.State < target)
			{
				if (activity.State == State.New)
					activity.Create();
				else if (activity.State == State.Created)
				{
					if (activity.Stopped)
						activity.Restart();
					activity.Start();
				}
				else
					activity.Resume();
				activity.State++;
				if (activity.State == State.Resumed && !activity.Attached)
				{
					activity.Attached = true;
					activity.OnAttachedToWindow();
				}
				if (activity is TabActivity tabs && tabs.Current != null && tabs.Current.State < activity.State)
					MoveTo(tabs.Current, activity.State);
			}
			while (activity.State > target && activity.State > State.Created)
			{
				if (activity is TabActivity tabs)
					foreach (Activity child in tabs.Children.Values.Where(c => c.State >= activity.State))
						MoveTo(child, activity.State - 1);
				if (activity.State == State.Resumed)
					activity.Pause();
				else
				{
					activity.Stop();
					activity.Stopped = true;
				}
				activity.State--;
			}
		}

		internal void ShowDialog(Dialog dialog)
		{
			Dialogs.Remove(dialog);
			Dialogs.Add(dialog);
		}

		// The dialog on screen: the last one shown by the top activity or the child it shows.
		internal Dialog ShowingDialog
		{
			get
			{
				Activity top = Top;
				return Dialogs.LastOrDefault(d => d.Owner == top || (d.Owner is Activity a && a.Parent == top && a.Parent != null));
			}
		}

		public string Screen()
		{
			if (Ended || Top == null)
				return "(the app has ended)\n";
			var screen = new StringBuilder("[" + Top.Name + "]\n");
			Top.Render(screen);
			ShowingDialog?.Render(screen);
			foreach (string toast in Toasts)
				screen.Append("toast: ").Append(toast).Append('\n');
			Toasts.Clear();
			return screen.ToString();
		}
	}
}
