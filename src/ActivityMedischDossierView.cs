/*
 * Shows the MiniDossier held in Session.SessionMiniDossier read-only, with its photos in a gallery
 * that is bound once in OnCreate. The top button opens the edit screen with the same "index" extra
 * this screen received. On each resume the labels and gallery are refreshed from the session item.
 * The screen closes instead if that item was cleared, which the edit screen does after a delete.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using System;

namespace MedDossier
{
	[Activity (Label = "ActivityMedischDossierView")]			
	public class ActivityMedischDossierView : ActivityTemplate
	{
		TextView txtTitel;
		TextView txtOmschrijving;
	
		TextView txtDatum;
						
		Gallery galFotos;

		
		MiniDossier dossieritem;
		int index;
    
		const int DATE_DIALOG_ID = 0;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			setActivity(Resource.Layout.medischdossierview, "Dossier-item", ActivityTemplate.ButtonType.Wijzigen);	
			
			// get our objects
			txtDatum = FindViewById <TextView> (Resource.Id.txtDatum);
			txtTitel = FindViewById <TextView> (Resource.Id.txtTitel);
			txtOmschrijving = FindViewById <TextView> (Resource.Id.txtOmschrijving);
		
			galFotos = FindViewById<Gallery> (Resource.Id.gallery);

		
			btnTop.Click += btnTop_Click;
				
			// find our index and we'll use it to refine our data
			index = this.Intent.GetIntExtra("index", -1);
			dossieritem = Session.SessionMiniDossier;
			
			// The gallery is bound only when an item exists. UpdateValues casts the gallery's
			// adapter, and OnResume calls it only when an item is set.
			if (dossieritem != null)
				Utils.toonFotos(this, galFotos, dossieritem.Fotos, "medischdossier", false);
		}
				
		void UpdateValues ()
		{
			index = this.Intent.GetIntExtra("index", -1);
			dossieritem = Session.SessionMiniDossier;
			
			txtTitel.Text = dossieritem.Titel;
			txtOmschrijving.Text = dossieritem.Omschrijving;
			txtDatum.Text = dossieritem.Datum;
				
			// RunOnUiThread runs the action at once when already on the UI thread, as it is when
			// called from OnResume.
			RunOnUiThread (() => {
				((BaseAdapter)galFotos.Adapter).NotifyDataSetChanged();
			});
		}
        
		
		void btnTop_Click (object sender, EventArgs e) {
			Intent intent = new Intent ();

			intent.SetClass (this, typeof(ActivityMedischDossierEdit));
			// this way is how we pass in the index of the item to the
			// next screen
			
			
			intent.PutExtra ("index", index);
			
			Log ("Klik naar DossierEdit vanuit view");
		
			this.StartActivity (intent);
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			
			if (Session.SessionMiniDossier == null) {
				Finish();
			}
			else
			{
				UpdateValues();
			}
		}
	}
}
