// The device's commands: what a person does on the phone, one command a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
	public class CommandException : Exception
	{
		public CommandException(string message) : base(message)
		{
		}
	}

	public partial class Phone
	{
		// Runs one command and gives the command followed by the screen after it.
		public string Run(string line)
		{
			string output = "> " + line + "\n";
			try
			{
				Execute(line.Trim());
			}
			catch (CommandException e)
			{
				output += "! " + e.Message + "\n";
			}
			return output + Screen();
		}

		private void Execute(string line)
		{
			string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0] : "";
			string argument = line.Substring(command.Length).Trim();
			if (Ended && command != "wait")
				throw new CommandException("the app has ended");
			switch (command)
			{
				case "tap":
					View view = Find(words.Skip(1).ToArray());
					if (!view.Enabled)
						throw new CommandException(argument + " is disabled");
					view.PerformClick();
					break;
				case "type":
					var field = Find(words.Length > 1 ? new[] { words[1] } : new string[0]) as EditText;
					if (field == null || field.KeyListener == null || !field.Enabled)
						throw new CommandException(words[1] + " is not an edit field that takes text");
					field.Text = words.Length > 2 ? words[2] : "";
					break;
				case "item":
					var list = Find(new[] { words.ElementAtOrDefault(1) }) as AdapterView;
					if (list == null)
						throw new CommandException(words.ElementAtOrDefault(1) + " is not a list");
					list.PerformItemClick(Number(words.ElementAtOrDefault(2)));
					break;
				case "tab":
					NoDialog();
					if (!(Top is TabActivity tabs))
						throw new CommandException("this screen has no tabs");
					tabs.TabHost.CurrentTab = Number(argument);
					break;
				case "press":
					Dialog().Press(argument);
					break;
				case "choose":
					Dialog().Choose(Number(argument));
					break;
				case "date":
					if (!(Dialog() is DatePickerDialog picker) || !DateTime.TryParseExact(argument, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
						throw new CommandException("no date dialog, or not a date YYYY-MM-DD: " + argument);
					picker.Date = date;
					picker.Press("Instellen");
					break;
				case "enter":
					if (!(Dialog().View?.Views().OfType<EditText>().FirstOrDefault() is EditText input))
						throw new CommandException("the dialog has no input field");
					input.Text = argument;
					break;
				case "back":
					Dialog showing = ShowingDialog;
					if (showing != null)
						showing.Dismiss();
					else
						((Top as TabActivity)?.Current ?? Top).OnBackPressed();
					break;
				case "photo":
					AnswerPhoto(argument);
					break;
				case "pick":
					AnswerPick(argument);
					break;
				case "location":
					NoDialog();
					LocationManager.Deliver(Decimal(words.ElementAtOrDefault(1)), Decimal(words.ElementAtOrDefault(2)));
					Settle(300);
					break;
				case "start":
					Type type = App.ActivityType(argument) ?? throw new CommandException("the app has no activity " + argument);
					Launch(Top, new Intent(null, type), -1);
					break;
				case "wait":
					DateTime until = DateTime.Now.AddSeconds(Decimal(argument));
					while (DateTime.Now < until)
					{
						Pump();
						Thread.Sleep(10);
					}
					break;
				default:
					throw new CommandException("unknown command: " + command);
			}
			Settle();
		}

		private static int Number(string text)
		{
			return int.TryParse(text, out int n) ? n : throw new CommandException("not a number: " + text);
		}

		private static double Decimal(string text)
		{
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : throw new CommandException("not a number: " + text);
		}

		private Dialog Dialog()
		{
			return ShowingDialog ?? throw new CommandException("no dialog is showing");
		}

		private void NoDialog()
		{
			if (ShowingDialog != null)
				throw new CommandException("a dialog is showing");
		}

		// The shown view with that id on the screen: "ID", "PARENT/ID" for one within another, and N for the N-th (from 0).
		public View Find(params string[] words)
		{
			NoDialog();
			string path = words.ElementAtOrDefault(0) ?? throw new CommandException("which view?");
			int index = words.Length > 1 ? Number(words[1]) : 0;
			View scope = Top.Window.Decor;
			string[] names = path.Split('/');
			foreach (string name in names.Take(names.Length - 1))
				scope = Matches(scope, name).FirstOrDefault() ?? throw new CommandException("no view " + name + " on the screen");
			View view = Matches(scope, names.Last()).ElementAtOrDefault(index) ?? throw new CommandException("no view " + path + " on the screen");
			if (!view.Shown)
				throw new CommandException(path + " is not shown");
			return view;
		}

		private System.Collections.Generic.IEnumerable<View> Matches(View scope, string name)
		{
			return scope.Views().Where(v => v.Id != 0 && App.Name(v.Id) == name && v.Shown);
		}

		private OutsideApp Outside(string action)
		{
			if (!(Top is OutsideApp outside) || outside.Intent.Action != action)
				throw new CommandException("no app is waiting for that");
			return outside;
		}

		// The camera's answer: the picture taken is written where the app asked, then Ok.
		private void AnswerPhoto(string file)
		{
			OutsideApp camera = Outside(MediaStore.ActionImageCapture);
			if (!File.Exists(file))
				throw new CommandException("no picture " + file);
			var target = camera.Intent.Extras[MediaStore.ExtraOutput] as Android.Net.Uri;
			string path = ((MediaStoreProvider)ContentResolver.Providers["media"]).PathOf(target);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.Copy(file, path, true);
			camera.SetResult(Result.Ok);
			camera.Finish();
		}

		// The contacts picker's answer: that contact, stored in the phone's contacts, as Android's lookup uri.
		private void AnswerPick(string contact)
		{
			OutsideApp picker = Outside(Intent.ActionPick);
			string[] parts = contact.Split(';');
			if (parts.Length != 2)
				throw new CommandException("pick NAME;NUMBER");
			picker.SetResult(Result.Ok, new Intent().SetData(Contacts.Add(parts[0].Trim(), parts[1].Trim())));
			picker.Finish();
		}
	}
}
