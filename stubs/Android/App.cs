// Stand-in for Android.App: activities and their lifecycle, tabs with child activities, managed and built dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Theme { get; set; }
		public bool NoHistory { get; set; }
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1
	}

	internal enum State
	{
		New,
		Created,
		Started,
		Resumed,
		Destroyed
	}

	public class Activity : Context
	{
		private Window window;
		private readonly Dictionary<int, Dialog> managedDialogs = new Dictionary<int, Dialog>();
		internal State State;
		internal bool Stopped, Attached;
		internal Result ResultCode = Result.Canceled;
		internal Intent ResultData;
		internal Activity Caller;
		internal int RequestCode = -1;

		public Intent Intent { get; set; }
		public Activity Parent { get; internal set; }
		public bool IsChild { get { return Parent != null; } }
		public Window Window { get { return window ?? (window = new Window(this)); } }
		public LayoutInflater LayoutInflater { get { return LayoutInflater.From(this); } }
		public IWindowManager WindowManager { get { return Phone.Current.WindowManager; } }

		public string LocalClassName
		{
			get { return (GetType().Namespace ?? "").ToLowerInvariant() + "." + GetType().Name; }
		}

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		public virtual void OnAttachedToWindow() { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

		protected virtual Dialog OnCreateDialog(int id)
		{
			return null;
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		/// <summary>
		/// OnCreate always gets a null bundle here, unlike Android, which passes the saved Bundle
		/// when an activity is recreated.
		/// </summary>
		internal virtual void Create() { OnCreate(null); }
		internal void Start() { OnStart(); }
		internal void Restart() { OnRestart(); }
		internal void Resume() { OnResume(); }
		internal void Pause() { OnPause(); }
		internal void Stop() { OnStop(); }
		internal void Destroy() { OnDestroy(); }
		internal void ActivityResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }

		// Managed dialogs: made by OnCreateDialog the first time, shown again after.
		public void ShowDialog(int id)
		{
			if (!managedDialogs.TryGetValue(id, out Dialog dialog))
			{
				dialog = OnCreateDialog(id);
				if (dialog == null)
					return;
				managedDialogs[id] = dialog;
			}
			dialog.Show();
		}

		public void SetContentView(int layoutResID)
		{
			Window.SetContent(LayoutInflater.Inflate(layoutResID, null));
		}

		public bool RequestWindowFeature(WindowFeatures featureId)
		{
			return Window.RequestFeature(featureId);
		}

		public View FindViewById(int id)
		{
			return Window.Decor.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public override void StartActivity(Intent intent)
		{
			Phone.Current.Launch(this, intent, -1);
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			Phone.Current.Launch(this, intent, requestCode);
		}

		public void SetResult(Result resultCode)
		{
			SetResult(resultCode, null);
		}

		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		// A child's Finish finishes the screen that holds it, as Android's finishFromChild does.
		public void Finish()
		{
			if (IsChild)
				Parent.Finish();
			else
				Phone.Current.Finish(this);
		}

		public void RunOnUiThread(Action action)
		{
			Phone.Current.RunOnUiThread(action);
		}

		internal virtual string Name
		{
			get { return GetType().Name; }
		}

		internal virtual void Render(StringBuilder screen)
		{
			Window.Decor.Render(screen, "  ");
		}
	}

	public class TabActivity : Activity
	{
		private TabHost tabHost;
		internal readonly Dictionary<string, Activity> Children = new Dictionary<string, Activity>();
		internal Activity Current;

		public TabHost TabHost
		{
			get
			{
				if (tabHost == null)
				{
					tabHost = Window.Content.Views().OfType<TabHost>().First();
					tabHost.Owner = this;
				}
				return tabHost;
			}
		}

		public TabWidget TabWidget { get { return TabHost.TabWidget; } }

		// Shows a tab's activity in the tab content, making it the first time, at the tab screen's state.
		internal void ShowTab(string tag, Intent intent)
		{
			Activity previous = Current;
			if (previous != null && previous.State == State.Resumed)
				Phone.Current.MoveTo(previous, State.Started);
			if (!Children.TryGetValue(tag, out Activity child))
			{
				child = (Activity)System.Activator.CreateInstance(intent.Component);
				child.Intent = intent;
				child.Parent = this;
				Children[tag] = child;
			}
			Current = child;
			TabHost.TabContent.RemoveAllViews();
			TabHost.TabContent.AddView(child.Window.Decor);
			if (child.State == State.New)
				Phone.Current.MoveTo(child, State.Created);
			if (State > State.Created)
				Phone.Current.MoveTo(child, State);
		}

		internal override string Name
		{
			get { return base.Name + (Current != null ? " > " + Current.Name : ""); }
		}
	}

	public class Dialog : Java.Lang.Object
	{
		internal Context Owner;
		internal string Title, Message;
		internal View View;
		internal readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();
		internal string[] Items;
		internal int CheckedItem = -1;
		internal EventHandler<DialogClickEventArgs> ItemClicked;

		public void Show()
		{
			Phone.Current.ShowDialog(this);
		}

		public void Dismiss()
		{
			Phone.Current.Dialogs.Remove(this);
		}

		// A button runs its handler, then the dialog goes.
		internal virtual void Press(string text)
		{
			int index = Buttons.FindIndex(b => b.Key == text);
			if (index < 0)
				throw new CommandException("the dialog has no button " + text);
			// The which value is -1 minus the button's place in the list. With a positive and a
			// negative button, they get -1 and -2, as Android's BUTTON_POSITIVE and
			// BUTTON_NEGATIVE do. A negative button set alone gets -1 here, where Android gives it
			// -2.
			Buttons[index].Value?.Invoke(this, new DialogClickEventArgs(-1 - index));
			Dismiss();
		}

		// A single-choice item runs its handler and leaves the dialog open.
		internal void Choose(int which)
		{
			if (Items == null || which < 0 || which >= Items.Length)
				throw new CommandException("the dialog has no item " + which);
			CheckedItem = which;
			ItemClicked?.Invoke(this, new DialogClickEventArgs(which));
		}

		internal virtual void Render(StringBuilder screen)
		{
			screen.Append("dialog: ").Append(Title).Append('\n');
			if (Message != null)
				screen.Append("  message: ").Append(Message).Append('\n');
			if (View != null)
				View.Render(screen, "  input: ");
			for (int i = 0; Items != null && i < Items.Length; i++)
				screen.Append("  ").Append(i).Append(i == CheckedItem ? " (*) " : " ( ) ").Append(Items[i]).Append('\n');
			screen.Append("  buttons: ").Append(string.Join(" ", Buttons.Select(b => "[" + b.Key + "]"))).Append('\n');
		}
	}

	public class AlertDialog : Dialog
	{
		public class Builder : Java.Lang.Object
		{
			private readonly AlertDialog dialog = new AlertDialog();

			public Builder(Context context)
			{
				dialog.Owner = context;
			}

			public Builder SetTitle(string title)
			{
				dialog.Title = title;
				return this;
			}

			public Builder SetMessage(string message)
			{
				dialog.Message = message;
				return this;
			}

			public Builder SetView(View view)
			{
				dialog.View = view;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				// Calling this a second time adds another button ahead of the first, where Android
				// replaces the positive button.
				dialog.Buttons.Insert(0, new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
				return this;
			}

			public Builder SetSingleChoiceItems(int itemsId, int checkedItem, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Items = dialog.Owner.Resources.GetStringArray(itemsId);
				dialog.CheckedItem = checkedItem;
				dialog.ItemClicked = handler;
				return this;
			}

			public AlertDialog Create()
			{
				// This hands back the one dialog the builder fills, so two calls give the same
				// object, unlike Android, which builds a new dialog on each call.
				return dialog;
			}

			public AlertDialog Show()
			{
				dialog.Show();
				return dialog;
			}
		}
	}

	public class DatePickerDialog : AlertDialog
	{
		private readonly EventHandler<DateSetEventArgs> callBack;
		internal DateTime Date;

		public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
		{
			Owner = context;
			Title = "Datum instellen";
			this.callBack = callBack;
			Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
			Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>("Instellen", (sender, e) => callBack?.Invoke(this, new DateSetEventArgs(Date))));
			Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>("Annuleren", null));
		}

		internal override void Render(StringBuilder screen)
		{
			base.Render(screen);
			screen.Append("  date: ").Append(Date.ToString("yyyy-MM-dd")).Append('\n');
		}

		public class DateSetEventArgs : EventArgs
		{
			public DateSetEventArgs(DateTime date)
			{
				Date = date;
			}

			public DateTime Date { get; private set; }
		}
	}

	public class ProgressDialog : AlertDialog
	{
	}
}
