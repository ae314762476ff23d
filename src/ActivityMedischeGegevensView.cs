/*
 * Shows the medical part of the session dossier read-only: donor status, blood group, blood
 * pressure and six lists, each list in its own table row. OnCreate binds the views once, fills
 * them through UpdateData and wires the top button to ActivityMedischeGegevensEdit. OnResume fills
 * them again, so changes made on that screen show on return. Every value is read from
 * Session.SessionDossier.Medisch at the moment of each refresh and is not kept here.
 */
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using Android.Views;
using Android.Content;

namespace MedDossier
{
	[Activity(Label = "ActivityMedischeGegevensView")]			
	public class ActivityMedischeGegevensView : ActivityTemplate
	{
		/// <summary>
		/// Donor and blood group hold stored values that Utils.setArrayWaarde renders against the
		/// donor_array and bloedgroep_array resources.
		/// </summary>
		private TextView txtMedischeGegevensDonor;
		private TextView txtMedischeGegevensBloedgroep;
		
		/// <summary>
		/// Blood pressure is shown exactly as the stored strings, with no formatting.
		/// </summary>
		private TextView txtMedischeGegevensBovendruk;
		private TextView txtMedischeGegevensOnderdruk;
		
		/// <summary>
		/// Each row is handed to Utils.setList together with the item texts and the activity type
		/// that belongs to that list.
		/// </summary>
		private TableRow tbrErfelijkeAandoeningen;
		private TableRow tbrVaccinaties;
		private TableRow tbrAllergieen;
		private TableRow tbrMedicatie;
		private TableRow tbrMedischeGeschiedenis;
		private TableRow tbrProthese;
	
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// The template sets the layout, title and Wijzigen button before any FindViewById,
			// because the views come from this layout.
			setActivity(Resource.Layout.MedischeGegevens, "Medische gegevens", ActivityTemplate.ButtonType.Wijzigen);
            
			txtMedischeGegevensDonor = FindViewById<TextView>(Resource.Id.txtMedischeGegevensDonor);
			txtMedischeGegevensBloedgroep = FindViewById<TextView>(Resource.Id.txtMedischeGegevensBloedgroep);
			
			txtMedischeGegevensBovendruk = FindViewById<TextView>(Resource.Id.txtMedischeGegevensBovendruk);
			txtMedischeGegevensOnderdruk = FindViewById<TextView>(Resource.Id.txtMedischeGegevensOnderdruk);
			
			tbrErfelijkeAandoeningen = FindViewById<TableRow>(Resource.Id.tbrErfelijkeAandoeningen);
			tbrVaccinaties = FindViewById<TableRow>(Resource.Id.tbrVaccinaties);
			tbrAllergieen = FindViewById<TableRow>(Resource.Id.tbrAllergieen);
			tbrMedicatie = FindViewById<TableRow>(Resource.Id.tbrMedicatie);
			tbrMedischeGeschiedenis = FindViewById<TableRow>(Resource.Id.tbrMedischeGeschiedenis);
			tbrProthese = FindViewById<TableRow>(Resource.Id.tbrProthese);
			
			UpdateData();
			
			btnTop.Click += new EventHandler(btnTop_Click);
		}

		void UpdateData()
		{
			// UpdateData is called from OnCreate and OnResume, which run on the UI thread, so
			// RunOnUiThread runs the action directly.
			RunOnUiThread (() =>
			{
				Utils.setArrayWaarde(Resource.Array.donor_array, Session.SessionDossier.Medisch.Donor, txtMedischeGegevensDonor, this);
				Utils.setArrayWaarde(Resource.Array.bloedgroep_array, Session.SessionDossier.Medisch.Bloedgroep, txtMedischeGegevensBloedgroep, this);
				
				txtMedischeGegevensBovendruk.Text = Session.SessionDossier.Medisch.BloeddrukHoog;
				txtMedischeGegevensOnderdruk.Text = Session.SessionDossier.Medisch.BloeddrukLaag;
	        	// Each list is projected to a new list of strings on every refresh. Medical
	        	// history shows Omschrijving and the other lists show Naam.
	        	Utils.setList (tbrErfelijkeAandoeningen,  Session.SessionDossier.Medisch.Erfelijkheid.Select (item => item.Naam).ToList (), typeof (ActivityErfelijkeAandoeningView), this);
	        	Utils.setList (tbrVaccinaties, Session.SessionDossier.Medisch.Vaccinaties.Select (item => item.Naam).ToList (), typeof (ActivityVaccinatieView), this);
				Utils.setList (tbrAllergieen, Session.SessionDossier.Medisch.Allergieen.Select (item => item.Naam).ToList (), typeof (ActivityAllergieView), this);
				Utils.setList (tbrMedicatie, Session.SessionDossier.Medisch.Medicijnen.Select (item => item.Naam).ToList (), typeof (ActivityMedicatieView), this);
				Utils.setList (tbrMedischeGeschiedenis, Session.SessionDossier.Medisch.MedischeHistorie.Select (item => item.Omschrijving).ToList (), typeof (ActivityMedischeGeschiedenisView), this);
				Utils.setList (tbrProthese, Session.SessionDossier.Medisch.Hulpmiddelen.Select (item => item.Naam).ToList (), typeof (ActivityProtheseView), this);
			});
		}
		
		void btnTop_Click (object sender, EventArgs e)
		{
			// Opens the edit screen without extras, so it works on the same session dossier.
			Intent intent = new Intent ();
			intent.SetClass (this, typeof (ActivityMedischeGegevensEdit));
			StartActivity (intent);		
		}
       
        protected override void OnResume()
        {
            base.OnResume();

            // OnResume also runs right after OnCreate, so a fresh start fills the views twice.
            // Later calls pick up edits.
            UpdateData();
        }
	}
}
