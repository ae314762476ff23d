/*
 * Shows one Medicijn from the session dossier read-only, chosen by the "index" intent extra. The
 * index is used directly as a position in Medicijnen, so it must be a valid one. UpdateValues
 * reloads the record and fills the labels on creation and again on every resume, so changes made
 * on another screen appear when the user returns.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using System;

namespace MedDossier
{
	[Activity (Label = "ActivityMedicatieView")]			
	public class ActivityMedicatieView : ActivityTemplate
	{
		TextView txtNaam;
		TextView txtType;
		TextView txtDatum;
		
		// the record being shown
		Medicijn record;
		int index;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			setActivity(Resource.Layout.medicatieview, "Medicatie", ActivityTemplate.ButtonType.Geen);	
			
            // get our objects
			txtNaam = FindViewById<TextView> (Resource.Id.txtNaam);
			txtType = FindViewById<TextView> (Resource.Id.txtSoort);
			txtDatum = FindViewById<TextView> (Resource.Id.txtDatum);
		
			index = this.Intent.GetIntExtra("index", -1);
						
			UpdateValues();
		}

		void UpdateValues() {
			record = Session.SessionDossier.Medisch.Medicijnen[index];
			
			txtNaam.Text = record.Naam;
			txtDatum.Text = record.Datum;
			// The type label is resolved from the stored Soort through medicatietype_array, the
			// same array the edit screen picks from.
			Utils.setArrayWaarde(Resource.Array.medicatietype_array, record.Soort, txtType, this);
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			
			UpdateValues();
		}
	}
}
