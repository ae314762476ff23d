/*
 * Shows a map centred on the device's position and keeps following location fixes while the screen
 * is in the foreground. OnCreate sets up the custom title, adds a SupportMapFragment tagged "map"
 * and gets the LocationManager. OnResume looks that fragment up by its tag to get the GoogleMap,
 * moves the camera to lastpos and subscribes this activity to the best enabled provider.
 * OnLocationChanged stores each fix in lastpos and recentres the map, and OnPause unsubscribes.
 * OnStart and OnStop report the activity to the EasyTracker analytics.
 */
using System;


using Android.Content;
using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;

using Google.Analytics.Tracking;
using Android.Gms.Maps.Model;
using Android.Support.V4.App;

using Android.Locations;

using Android.Gms.Maps;

namespace MedDossier
{
	[Activity (Label = "ActivityAED")]			
	public class ActivityAED :  FragmentActivity, ILocationListener
	{
		private GoogleMap _map;
		/// <summary>
		/// Starts at the default coordinates and is replaced by each location fix, so once a fix
		/// has arrived, OnResume recentres on the last known position instead of the default.
		/// </summary>
		LatLng lastpos = new LatLng(Constants.LAT_DEFAULT, Constants.LON_DEFAULT);
		ProgressDialog progDialog;
		LinearLayout linKaart;
		LocationManager _locMgr;
		
		
		/// <summary>
		/// A fix that arrives while _map is null is dropped entirely, so lastpos is not updated
		/// either.
		/// </summary>
		public void OnLocationChanged(Location location) {
			if (_map != null) {
				lastpos = new LatLng (location.Latitude, location.Longitude);
				CameraUpdate zoom = CameraUpdateFactory.NewLatLngZoom (lastpos, Constants.ZOOM_DEFAULT); 
				_map.MoveCamera (zoom);
			}
		}
		public void OnProviderDisabled(string provider) { }
		public void OnProviderEnabled(string provider) { }
		public void OnStatusChanged(string provider, Availability status, Bundle extras) { }
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			setActivity (Resource.Layout.AED, "AED in de buurt");
			initMap ();

			_locMgr = GetSystemService (Context.LocationService) as LocationManager;
		}

		void initMap(){
			var options = new GoogleMapOptions()
				.InvokeMapType(GoogleMap.MapTypeNormal)
				.InvokeZoomControlsEnabled(false)
				.InvokeCompassEnabled(true);
			var ft = SupportFragmentManager.BeginTransaction();
			var mapFragment = Android.Gms.Maps.SupportMapFragment.NewInstance(options);
			ft.Add(Resource.Id.mapFragment, mapFragment, "map");
			ft.Commit();
			
			try {
				Android.Gms.Maps.MapsInitializer.Initialize (this);
			} catch (Android.Gms.Common.GooglePlayServicesNotAvailableException e) {
				Console.WriteLine ("catch google playservices not available exeption :" + e.Message);
			}
		}
		
		protected override void OnStop ()
		{
			base.OnStop ();
			EasyTracker.GetInstance (this).ActivityStop (this);
		}
		
		protected override void OnStart ()
		{
			base.OnStart ();
			EasyTracker.GetInstance (this).ActivityStart (this);
			GAServiceManager.Instance.SetLocalDispatchPeriod (5);
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// The fragment is found by the "map" tag given in initMap; its Map can come back null,
			// and then the camera step is skipped.
			SupportMapFragment mapFrag = (SupportMapFragment)SupportFragmentManager.FindFragmentByTag("map");
			_map = mapFrag.Map;
			if (_map == null){
				Console.WriteLine ("MAP IS NULL");
			}else{
				CameraUpdate zoom = CameraUpdateFactory.NewLatLngZoom(lastpos, Constants.ZOOM_DEFAULT);  
				_map.MoveCamera (zoom);
			}
			Criteria locationCriteria = new Criteria(); 
			
			locationCriteria.Accuracy = Accuracy.Medium;
			locationCriteria.PowerRequirement = Power.NoRequirement;
			// Passing true restricts the choice to enabled providers; when none qualify the result
			// is empty and no updates are requested.
			string locationProvider = _locMgr.GetBestProvider(locationCriteria, true);
			
			if (!string.IsNullOrEmpty(locationProvider)) {
				// Requests fixes at most every 2000 ms and only after at least 1 m of movement,
				// delivered to OnLocationChanged.
				_locMgr.RequestLocationUpdates(locationProvider, 2000, 1, this);
			}

		}
		protected override void OnPause ()
		{
			base.OnPause ();
			// Stops fixes while paused; OnResume subscribes again, so each pause and resume pair
			// registers exactly once.
			_locMgr.RemoveUpdates(this);
		}
		protected void setActivity(int layout, String title)
		{
			RequestWindowFeature(Android.Views.WindowFeatures.CustomTitle);
			
			this.SetContentView(layout);
			this.Window.SetFeatureInt(WindowFeatures.CustomTitle, Resource.Layout.Titlebar);
			
			TextView txtTop = FindViewById<TextView>(Resource.Id.txtTop);
			Button btnTop = FindViewById<Button>(Resource.Id.btnTop);
			
			txtTop.Text = title;
			btnTop.Visibility = Android.Views.ViewStates.Invisible;
		}
		
		#region "maps"
		bool MapIsSetup(){
			if (_map == null){
				var mapFragment = SupportFragmentManager.FindFragmentByTag("map") as SupportMapFragment;
				if (mapFragment != null){
					_map = mapFragment.Map;
				}
			}
			return _map != null;
		}
		
		void addMarkers(){
			_map.Clear ();
			_map.MyLocationEnabled = true;
		}

		#endregion
	}
}
