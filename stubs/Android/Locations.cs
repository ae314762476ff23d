// Stand-in for Android.Locations: the phone's location provider, whose fixes come from the device's `location`
// command, and a Geocoder that gives the address of the nearest known place (Places.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Android.Locations
{
	public enum Accuracy
	{
		NoRequirement = 0,
		Medium = 2
	}

	public enum Power
	{
		NoRequirement = 0
	}

	public enum Availability
	{
		Available = 2
	}

	public class Criteria : Java.Lang.Object
	{
		public Accuracy Accuracy { get; set; }
		public Power PowerRequirement { get; set; }
	}

	public class Location : Java.Lang.Object
	{
		public Location(string provider)
		{
		}

		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	public interface ILocationListener
	{
		void OnLocationChanged(Location location);
		void OnProviderDisabled(string provider);
		void OnProviderEnabled(string provider);
		void OnStatusChanged(string provider, Availability status, Bundle extras);
	}

	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		private readonly List<ILocationListener> listeners = new List<ILocationListener>();

		public string GetBestProvider(Criteria criteria, bool enabledOnly)
		{
			// This always gives gps, whatever the criteria or enabledOnly, where Android picks
			// among the enabled providers that fit.
			return GpsProvider;
		}

		public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
		{
			// minTime and minDistance are ignored, so each fix reaches every listener.
			if (!listeners.Contains(listener))
				listeners.Add(listener);
		}

		public void RemoveUpdates(ILocationListener listener)
		{
			listeners.Remove(listener);
		}

		// A fix from the provider, handed to each listener on the main thread.
		internal void Deliver(double latitude, double longitude)
		{
			foreach (ILocationListener listener in listeners.ToList())
				listener.OnLocationChanged(new Location(GpsProvider) { Latitude = latitude, Longitude = longitude });
		}
	}

	public class Address : Java.Lang.Object
	{
		internal readonly List<string> Lines = new List<string>();

		public int MaxAddressLineIndex { get { return Lines.Count - 1; } }

		public string GetAddressLine(int index)
		{
			return Lines[index];
		}
	}

	public class Geocoder : Java.Lang.Object
	{
		public Geocoder(Context context)
		{
		}

		// The addresses of the known places (Places.cs), nearest to the position first.
		public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults)
		{
			double scale = Math.Cos(latitude * Math.PI / 180);
			return Android.Host.Places.Data.Split('\n').Select(line => line.Split(';'))
				.OrderBy(p => Math.Pow(Coordinate(p[0]) - latitude, 2) + Math.Pow((Coordinate(p[1]) - longitude) * scale, 2))
				.Take(maxResults).Select(p =>
				{
					var address = new Address();
					address.Lines.AddRange(p.Skip(2));
					return address;
				}).ToList();
		}

		private static double Coordinate(string text)
		{
			return double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
