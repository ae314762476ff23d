/*
 * Emergency screen that lists in-case-of-emergency contacts through ICEListAdapter, offers a
 * confirmed call to 112 and shows the device's current street address. The top button adds a
 * contact. Tapping a row opens that contact, passing it through Session.SessionICE and the "index"
 * extra. Location updates are requested in OnResume and removed in OnPause, so they run only while
 * the screen is in front. Each fix is reverse-geocoded on a background thread, and the address is
 * written to txtLocation on the UI thread.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views.Animations;
using Android.Views;
using Android.Net;
using Android.Locations;

using System.Linq;

using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

namespace MedDossier
{
	[Activity(Label = "ActivityNood")]			
	public class ActivityNood : ActivityTemplate, ILocationListener
	{
		ICEListAdapter listAdapter;
		ListView listView;
		
		Button btn112Bellen;
		
		/// <summary>
		/// Fetched in OnCreate and used by both OnResume and OnPause, so it must be set before
		/// either runs.
		/// </summary>
		LocationManager _locMgr;
		
		const int WEETUZEKER_DIALOG_ID = 1;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			setActivity(Resource.Layout.ActivityNood, "Bij nood bellen", ActivityTemplate.ButtonType.Toevoegen);
			
			btn112Bellen = FindViewById<Button>(Resource.Id.btn112Bellen);
			
			// The call is placed only after the Ja button of the confirmation dialog is pressed.
			btn112Bellen.Click += (a, c) => ShowDialog (WEETUZEKER_DIALOG_ID);
			
			btnTop.Click += new EventHandler(btnTop_Click);			

           listAdapter = new ICEListAdapter(this);
			listView = FindViewById<ListView>(Resource.Id.listICE);
			listView.Adapter = listAdapter;
			
			((ICEListAdapter)listView.Adapter).NotifyDataSetChanged();
			
			listView.ItemClick += listView_ItemClick;
			
			_locMgr = GetSystemService(Context.LocationService) as LocationManager;
		}
		
		protected override Dialog OnCreateDialog(int id) 
		{
            switch (id) 
			{
                case WEETUZEKER_DIALOG_ID:
		            AlertDialog.Builder alert = new AlertDialog.Builder(this);

		            alert.SetTitle (GetString (Resource.String.blBel112));
		            alert.SetMessage (GetString (Resource.String.blWeetUZekerBel112));
					
		            alert.SetPositiveButton (GetString (Resource.String.blJa), JaBel112Clicked);
					alert.SetNegativeButton (GetString (Resource.String.blNee), NiksClicked);
					
					return alert.Create ();
            }
            
            return null;
        }
		
		void JaBel112Clicked (object sender, DialogClickEventArgs e)
		{
			Intent intent = new Intent (Intent.ActionCall);
			// ActionCall with a tel: URI starts the call itself instead of opening the dialer.
			intent.SetData (Android.Net.Uri.Parse ("tel:112"));
			StartActivity (intent);
		}
		
		void NiksClicked (object sender, DialogClickEventArgs e)
		{
		}

		void btnTop_Click (object sender, EventArgs e)
		{
			StartActivity (typeof (ActivityICEEdit));		
		}
		
		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			NoodNummer item = listAdapter.GetItemAtPosition (e.Position);
			
			// The tapped contact goes into the session for ActivityICEView, and its position is
			// also sent as the extra.
			Session.SessionICE = item;
			
			Intent intent = new Intent ();
			intent.SetClass (this, typeof (ActivityICEView));
			intent.PutExtra ("index", e.Position);
			StartActivity (intent);
		}
		
        protected override void OnResume()
        {
            base.OnResume();
			
			RunOnUiThread (() =>
			{
            	// Refreshes the list after returning from the add or view screens.
            	listAdapter.NotifyDataSetChanged();
			});
			
            // There is no accuracy or power requirement. With true, GetBestProvider only considers
            // enabled providers and returns null when none is enabled, in which case no updates
            // are requested.
            Criteria crit = new Criteria();
            crit.Accuracy = Accuracy.NoRequirement;
            crit.PowerRequirement = Power.NoRequirement;
            string provider = _locMgr.GetBestProvider(crit, true);
            // Requests updates with a minimum interval of 2000 ms and a minimum distance of 1
            // metre, with this activity as the listener.
            if (provider != null)
                _locMgr.RequestLocationUpdates(provider, 2000, 1, this);
        }
		
		protected override void OnPause()
		{
			base.OnPause();
			
            // Pairs with the request in OnResume. Without it, the listener would keep receiving
            // fixes after the screen leaves the front.
            _locMgr.RemoveUpdates(this);
		}

        public void OnLocationChanged(Android.Locations.Location location)
        {
            // Geocoder.GetFromLocation is a blocking lookup, so each fix gets its own thread. At
            // most one address is requested.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    Geocoder gc = new Geocoder(this);
                    IList<Address> addresses = null;
                    try
                    {
                        addresses = gc.GetFromLocation(location.Latitude, location.Longitude, 1);
                    }
                    catch (Java.IO.IOException)
                    {
                        // Geen netwerk of geen geocoder: geen adres
                    }
    
                    // Views may only be touched on the UI thread.
                    RunOnUiThread(() =>
                    {
		                var txtLocation = FindViewById<TextView>(Resource.Id.txtLocation);
						
						// The label is cleared first, so a failed or empty lookup leaves it blank.
						txtLocation.Text = string.Empty;
						
						if (addresses != null && addresses.Count > 0)
						{
            				for (int i = 0; i <= addresses[0].MaxAddressLineIndex; i++)
            				{
                				if (i < addresses[0].MaxAddressLineIndex)
                				{
                    				txtLocation.Append(addresses[0].GetAddressLine(i) + ",");
                				}
                				else
                				{
                    				txtLocation.Append(addresses[0].GetAddressLine(i));
                				}
            				}
						}
                    });
                    
                })).Start();
            
            return;
        }

        /// <summary>
        /// The provider callbacks do nothing; the provider is chosen only in OnResume.
        /// </summary>
        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }
		
	}
}
