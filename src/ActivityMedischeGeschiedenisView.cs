/*
 * Shows one medical history entry read-only, taken from MedischeHistorie at the position given in
 * the "index" extra. UpdateValues runs in OnCreate and again in OnResume, so the screen always
 * shows the entry's current description and date. No top button is wired.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views.Animations;
using Android.Views;
using Android.Net;


using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using Android.Graphics;

namespace MedDossier
{
	[Activity(Label = "ActivityMedischeGeschiedenisView")]			
	public class ActivityMedischeGeschiedenisView : ActivityTemplate
	{
		private TextView txtNaam;
		private TextView txtDatum;

		Historie record;
		
		int index;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			setActivity(Resource.Layout.ActivityMedischeGeschiedenisView, "Medische geschiedenis", ActivityTemplate.ButtonType.Geen);
            
			txtNaam = FindViewById<TextView>(Resource.Id.txtNaam);
			txtDatum = FindViewById<TextView>(Resource.Id.txtDatum);
			
			// Must be a valid position in MedischeHistorie, because UpdateValues indexes the list
			// with it directly.
			index = Intent.GetIntExtra ("index", -1);
			
			UpdateValues();
		}
		
		void UpdateValues()
		{
			record = Session.SessionDossier.Medisch.MedischeHistorie[index];
			
			txtNaam.Text = record.Omschrijving;
			txtDatum.Text = record.Datum;
		}
        
        protected override void OnResume()
        {
            base.OnResume();
			
			UpdateValues();
        }
	}
}
