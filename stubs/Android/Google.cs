// Stand-in for Google Play services (maps) and Google Analytics, and Android.Support.V4.App's fragments:
// a plain map that keeps its camera's target and zoom and shows them; analytics that send nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
	public class Fragment : Java.Lang.Object
	{
		internal string Tag;

		internal virtual View CreateView(Context context)
		{
			return null;
		}
	}

	public class FragmentActivity : Activity
	{
		public FragmentManager SupportFragmentManager { get; } = new FragmentManager();
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal readonly List<Fragment> Fragments = new List<Fragment>();

		public FragmentTransaction BeginTransaction()
		{
			return new FragmentTransaction(this);
		}

		public Fragment FindFragmentByTag(string tag)
		{
			return Fragments.FirstOrDefault(f => f.Tag == tag);
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		private readonly FragmentManager manager;
		private readonly List<Action> steps = new List<Action>();

		internal FragmentTransaction(FragmentManager manager)
		{
			this.manager = manager;
		}

		// The fragment's view goes into the activity's container with that id.
		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
		{
			steps.Add(() =>
			{
				fragment.Tag = tag;
				manager.Fragments.Add(fragment);
				var activity = (Activity)Android.Host.Phone.Current.Stack.Last(a => a is FragmentActivity f && f.SupportFragmentManager == manager);
				((ViewGroup)activity.FindViewById(containerViewId)).AddView(fragment.CreateView(activity));
			});
			return this;
		}

		public int Commit()
		{
			// The steps run at once here, while Android only schedules a commit to run later on
			// the main thread.
			steps.ForEach(step => step());
			return 0;
		}
	}
}

namespace Android.Gms.Common
{
	public class GooglePlayServicesNotAvailableException : Exception
	{
	}
}

namespace Android.Gms.Analytics
{
	// The app only imports this namespace.
	internal class Placeholder
	{
	}
}

namespace Android.Gms.Maps.Model
{
	public class LatLng : Java.Lang.Object
	{
		public LatLng(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; private set; }
		public double Longitude { get; private set; }
	}
}

namespace Android.Gms.Maps
{
	public class GoogleMapOptions : Java.Lang.Object
	{
		internal int MapType;

		public GoogleMapOptions InvokeMapType(int mapType)
		{
			MapType = mapType;
			return this;
		}

		/// <summary>
		/// The flag is ignored, as is the compass flag below.
		/// </summary>
		public GoogleMapOptions InvokeZoomControlsEnabled(bool enabled)
		{
			return this;
		}

		public GoogleMapOptions InvokeCompassEnabled(bool enabled)
		{
			return this;
		}
	}

	public class CameraUpdate : Java.Lang.Object
	{
		internal LatLng Target;
		internal float Zoom;
	}

	public static class CameraUpdateFactory
	{
		public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom)
		{
			return new CameraUpdate { Target = latLng, Zoom = zoom };
		}
	}

	public class GoogleMap : Java.Lang.Object
	{
		public const int MapTypeNormal = 1;
		internal LatLng Target = new LatLng(0, 0);
		internal float Zoom = 2;

		public bool MyLocationEnabled { get; set; }

		public void MoveCamera(CameraUpdate update)
		{
			Target = update.Target;
			Zoom = update.Zoom;
		}

		public void Clear()
		{
		}
	}

	public static class MapsInitializer
	{
		public static void Initialize(Context context)
		{
		}
	}

	// The map renderer's stand-in: shows where the camera looks.
	internal class MapView : View
	{
		private readonly GoogleMap map;

		public MapView(Context context, GoogleMap map) : base(context)
		{
			this.map = map;
		}

		internal override string Details()
		{
			return string.Format(CultureInfo.InvariantCulture, " map at {0:0.#######}, {1:0.#######} zoom {2}", map.Target.Latitude, map.Target.Longitude, map.Zoom);
		}
	}

	public class SupportMapFragment : Android.Support.V4.App.Fragment
	{
		public GoogleMap Map { get; } = new GoogleMap();

		public static SupportMapFragment NewInstance(GoogleMapOptions options)
		{
			// The options, map type included, are ignored.
			return new SupportMapFragment();
		}

		internal override View CreateView(Context context)
		{
			return new MapView(context, Map);
		}
	}
}

namespace Google.Analytics.Tracking
{
	public class EasyTracker : Java.Lang.Object
	{
		private static readonly EasyTracker instance = new EasyTracker();

		public static EasyTracker GetInstance(Context context)
		{
			return instance;
		}

		public void ActivityStart(Activity activity)
		{
		}

		public void ActivityStop(Activity activity)
		{
		}
	}

	public class GAServiceManager : Java.Lang.Object
	{
		public static GAServiceManager Instance { get; } = new GAServiceManager();

		public void SetLocalDispatchPeriod(int dispatchPeriodInSeconds)
		{
		}
	}
}
