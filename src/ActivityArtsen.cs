/*
 * Lists the user's doctors through ArtsenListAdapter. The top button opens the edit screen to add
 * one. Tapping a row stores that Specialist in Session.SessionArts and opens the detail view with
 * the row position as "index".
 */
using System;


using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Google.Analytics.Tracking;
using Android.Database.Sqlite;

namespace MedDossier
{
	[Activity (Label = "ActivityArtsen")]			
	public class ActivityArtsen : ActivityTemplate
	{
		private ArtsenListAdapter listAdapter;
		private ListView listView;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			setActivity (Resource.Layout.Artsen, "Mijn artsen",ButtonType.Toevoegen);

			btnTop.Click += new EventHandler (btnTop_Click);
			
			listAdapter = new ArtsenListAdapter (this);
			listView = FindViewById<ListView> (Resource.Id.listView);
			listView.Adapter = listAdapter;
			((ArtsenListAdapter)listView.Adapter).NotifyDataSetChanged ();
			listView.ItemClick += new EventHandler<Android.Widget.AdapterView.ItemClickEventArgs> (listView_ItemClick);
		}
		
		private void btnTop_Click (object sender, EventArgs e)
		{
			this.StartActivity (typeof(ActivityArtsenEdit));
		}
		
		private void listView_ItemClick (object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			Specialist record = listAdapter.GetItemAtPosition (e.Position);
			// The chosen Specialist is handed over through Session.SessionArts, and its position
			// is also passed as the "index" extra.
			Session.SessionArts = record;
		
			Intent intent = new Intent ();
			intent.SetClass (this, typeof(ActivityArtsenView));
			intent.PutExtra ("index", e.Position);
			StartActivity (intent);
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();

			// Refreshing on resume lets the list show changes made while another screen was in
			// front.
			RunOnUiThread (() => {
				listAdapter.NotifyDataSetChanged ();
			});
			
			
		}
	}
}
