/*
 * Shows the name and type of the allergy whose list position arrives as the "index" extra, and
 * reads it again in OnResume so the values are current whenever the screen returns.
 */
using System;


using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Google.Analytics.Tracking;

namespace MedDossier
{
	[Activity (Label = "ActivityAllergieView")]			
	public class ActivityAllergieView : ActivityTemplate
	{
		TextView txtNaam;
		TextView txtType;
		
		Allergie record;
		
		int index; 

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			setActivity (Resource.Layout.AllergieView, "Allergie", ButtonType.Geen);
			
			txtNaam = FindViewById<TextView>(Resource.Id.txtNaam);
			txtType = FindViewById<TextView>(Resource.Id.txtType);

			index = Intent.GetIntExtra("index", -1); 

			UpdateValues ();
		}


		void UpdateValues()
		{
			// The entry is read from the session list each time rather than kept from an earlier
			// read.
			record = Session.SessionDossier.Medisch.Allergieen[index];
			
			txtNaam.Text = record.Naam;
			Utils.setArrayWaarde(Resource.Array.Allergietype, record.Soort, txtType, this);
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			UpdateValues ();
		}
	}
}
