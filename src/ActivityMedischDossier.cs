/*
 * Lists the medical dossier items through MedischDossierListAdapter and opens the detail screen
 * for a tapped item. The tapped MiniDossier is stored in Session.SessionMiniDossier, which the
 * view and edit screens read, and its position is passed as the "index" extra. OnResume asks the
 * adapter to refresh, so items added or removed on those screens show when the user returns.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System;
using System.Linq;

namespace MedDossier
{
	[Activity (Label = "Medisch Dossier overzicht")]		
	public class ActivityMedischDossier : ActivityTemplate
	{
		MedischDossierListAdapter listAdapter;
		ListView listView;
						
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
					       
			setActivity(Resource.Layout.medischdossier, "Medisch dossier", ActivityTemplate.ButtonType.Toevoegen);	
			
			listAdapter = new MedischDossierListAdapter(this);
			
			listView = FindViewById<ListView>(Resource.Id.listView);
			listView.Adapter = listAdapter;
			// aktualiseer de lijstweergave
			((MedischDossierListAdapter)listView.Adapter).NotifyDataSetChanged();
			
			listView.ItemClick += new System.EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(listView_ItemClick);
		}
		
		void listView_ItemClick (object sender, Android.Widget.AdapterView.ItemClickEventArgs e) {
			// The adapter maps the row position to its MiniDossier. The session item must be set
			// before the view starts, because that screen reads it in OnCreate.
			MiniDossier selected = listAdapter.GetItemAtPosition(e.Position);
			Session.SessionMiniDossier = selected;
			Log("APPVAR:" + Session.SessionMiniDossier.Titel);
			                                
			Intent intent = new Intent();
			intent.SetClass(this, typeof(ActivityMedischDossierView));
			
			// this way is how we pass in the index of the item to the
			// next screen
			intent.PutExtra("index", e.Position);
			this.StartActivity(intent);
		}
	
		protected override void OnStart ()
		{
			base.OnStart ();
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			
			base.RunOnUiThread (() => {
				// Runs after every return from the view or edit screens, and it is what makes new
				// or deleted items visible.
				listAdapter.NotifyDataSetChanged();
				Log ("RunUI:" + listAdapter.Count);
				Log ("RunUI-list:" + Session.SessionDossier.Medisch.MiniDossier.Count);
			});
		}
	}
}
