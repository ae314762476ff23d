using System;
using System.IO;
using System.Linq;
using Android.Host;
using Xunit;

// One phone at a time: the app keeps its dossier in static state, as on a phone.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MedDossier.Tests
{
	// Drives the app through the Android stand-in, as the device does, on a new data folder.
	public abstract class Device
	{
		/// <summary>
		/// xUnit makes a new instance per test, so each test gets its own empty temp folder and
		/// nothing carries over.
		/// </summary>
		protected readonly string Data = Directory.CreateTempSubdirectory("meddossier").FullName;
		protected Phone Phone;

		protected string Start()
		{
			// A new Phone on the same Data folder is a restart: the saved dossier and settings are
			// read again.
			Phone = new Phone(typeof(Resource).Assembly, Data);
			Phone.Start();
			return Phone.Screen();
		}

		// Runs the commands and gives the screen after the last; a command the phone refuses fails the test.
		protected string Run(params string[] commands)
		{
			string screen = "";
			foreach (string command in commands)
			{
				screen = Phone.Run(command);
				Assert.False(screen.Contains("\n! "), screen);
			}
			return screen;
		}

		// First start: the disclaimer, then the access code 1234 is set; the tab screen shows.
		protected string StartWithCode()
		{
			Start();
			return Run("wait 3.5", "tap btnTop", "type tbxWachtwoord 1234", "tap btnTop");
		}

		protected string DossierXml()
		{
			return File.ReadAllText(Path.Combine(Phone.FilesDir, "dossier.xml"));
		}
	}
}
