// The device: plays the phone for the app. It starts the app's MainLauncher activity, prints the screen
// as text and takes one command a line (see README.md). --data DIR is the phone's storage.
using System;
using Android.Host;

namespace Device
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var screen = Console.Out;
			int data = Array.IndexOf(args, "--data");
			var phone = new Phone(typeof(MedDossier.Resource).Assembly, data >= 0 && data + 1 < args.Length ? args[data + 1] : "device-data");
			phone.Start();
			screen.Write(phone.Screen());
			string line;
			while (!phone.Ended && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				if (line.Trim() != "")
					screen.Write(phone.Run(line));
			}
			return 0;
		}
	}
}
