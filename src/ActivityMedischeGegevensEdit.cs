/*
 * Edits the dossier's general medical data, namely donor status, blood group and the two blood
 * pressure values. It also shows the entries of six sub-lists, each with a button that opens its
 * own edit screen. Donor and blood group are picked in string-array dialogs, and each label's
 * ContentDescription keeps the chosen position as text, which SaveData copies into the dossier.
 * The sub-lists are not changed here: UpdateDisplay rebuilds their rows from the session dossier
 * on creation and on every resume, so entries added elsewhere appear when the user returns. Form
 * values reach the dossier only when the top save button is pressed.
 */
using System;

using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Graphics;

using System.Linq;

namespace MedDossier
{
	[Activity (Label = "ActivityMedischeGegevensEdit")]			
	public class ActivityMedischeGegevensEdit : ActivityTemplate
	{
		TextView txtDonor;
		TextView txtBloedgroep;
		
		EditText tbxBovendruk;
		EditText tbxOnderdruk;
		
		TableRow tbrErfelijkeAandoeningen;
		Button btnErfelijkeAandoeningen;
		
		TableRow tbrVaccinatie;
		Button btnVaccinatie;

		TableRow tbrAllergie;	
		Button btnAllergie;
		
		TableRow tbrMedicatie;
		Button btnMedicatie;
		
		TableRow tbrMedischeGeschiedenis;
		Button btnMedischeGeschiedenis;
		
		TableRow tbrProthese;
		Button btnProthese;
		
		Button btnDonorpicker;
		Button btnBloedgroeppicker;
		
		/// <summary>
		/// Dialog ids for OnCreateDialog. ShowDialog creates each dialog once and then reuses it,
		/// so the later check state is whatever the user last picked.
		/// </summary>
		const int DONOR_DIALOG_ID = 1;
		const int BLOEDGROEP_DIALOG_ID = 2;
			
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
	 		
			setActivity(Resource.Layout.medischegegevensedit, "Medische gegevens", ActivityTemplate.ButtonType.Opslaan);	
			
 			// get our objects
			txtDonor = FindViewById <TextView> (Resource.Id.txtDonor);
			txtBloedgroep = FindViewById <TextView> (Resource.Id.txtBloedgroep);
			
			tbxBovendruk = FindViewById <EditText> (Resource.Id.tbxBloeddruk1);
			tbxOnderdruk = FindViewById <EditText> (Resource.Id.tbxBloeddruk2);
			
			btnDonorpicker = FindViewById <Button> (Resource.Id.btnDonorpicker);
			btnBloedgroeppicker = FindViewById <Button> (Resource.Id.btnBloedgroeppicker);
    			         
			btnErfelijkeAandoeningen = FindViewById <Button> (Resource.Id.btnErfelijkeAandoening);
			tbrErfelijkeAandoeningen = FindViewById <TableRow> (Resource.Id.tblErfelijkeAandoening);
			// The six buttons start their edit screens without an "index" extra.
			// ActivityMedicatieEdit, for one, treats that as a new entry.
			btnErfelijkeAandoeningen.Click += btnErfelijkeAandoeningen_Click;
            
			btnVaccinatie = FindViewById <Button> (Resource.Id.btnVaccinatie);
			tbrVaccinatie = FindViewById <TableRow> (Resource.Id.tblVaccinatie);				
			btnVaccinatie.Click += btnVaccinatie_Click;

			btnAllergie = FindViewById <Button> (Resource.Id.btnAllergie);
			tbrAllergie = FindViewById <TableRow> (Resource.Id.tblAllergie);
			btnAllergie.Click += btnAllergie_Click;;

			btnMedicatie = FindViewById <Button> (Resource.Id.btnMedicatie);
			tbrMedicatie= FindViewById <TableRow> (Resource.Id.tblMedicatie);
			btnMedicatie.Click += btnMedicatie_Click;

			btnMedischeGeschiedenis = FindViewById <Button> (Resource.Id.btnMedischeGeschiedenis);
			tbrMedischeGeschiedenis = FindViewById <TableRow> (Resource.Id.tblMedischeGeschiedenis);
			btnMedischeGeschiedenis.Click += btnMedischeGeschiedenis_Click;

			btnProthese = FindViewById <Button> (Resource.Id.btnProthese);
			tbrProthese = FindViewById <TableRow> (Resource.Id.tblProthese);
			btnProthese.Click += btnProthese_Click;

			btnDonorpicker.Click += delegate {
				ShowDialog(DONOR_DIALOG_ID);
			};
	
			btnBloedgroeppicker.Click += delegate {
				ShowDialog(BLOEDGROEP_DIALOG_ID);
			};
			
			btnTop.Click += btnTop_Click;
	
			// Labels each view from the stored value. SaveData reads the value back from the
			// view's ContentDescription, which the pickers below keep as a position string.
			Utils.setArrayWaarde(Resource.Array.donor_array, Session.SessionDossier.Medisch.Donor, txtDonor, this);
			Utils.setArrayWaarde(Resource.Array.bloedgroep_array, Session.SessionDossier.Medisch.Bloedgroep, txtBloedgroep, this);
	   		
			// Blood pressure values are free text, copied unchanged in both directions.
			tbxBovendruk.Text = Session.SessionDossier.Medisch.BloeddrukHoog;
			tbxOnderdruk.Text = Session.SessionDossier.Medisch.BloeddrukLaag;
			
			UpdateDisplay();
		}

		void btnErfelijkeAandoeningen_Click (object sender, EventArgs e) {
			StartActivity(typeof(ActivityErfelijkeAandoeningEdit));
		}
		
		void btnVaccinatie_Click (object sender, EventArgs e) {
			StartActivity(typeof(ActivityVaccinatieEdit));
		}
		
		void btnAllergie_Click (object sender, EventArgs e) {
			StartActivity(typeof(ActivityAllergieEdit));
		}
		
		void btnMedicatie_Click (object sender, EventArgs e) {
			StartActivity(typeof(ActivityMedicatieEdit));
		}
		
		void btnMedischeGeschiedenis_Click (object sender, EventArgs e) {
			StartActivity(typeof(ActivityMedischeGeschiedenisEdit));
		}
		
		void btnProthese_Click (object sender, EventArgs e) {
			StartActivity(typeof(ActivityProtheseEdit));
		}
					
		void btnTop_Click (object sender, EventArgs e) {			
			// Saves and then closes. This is the only path here that writes the form fields into
			// the dossier.
			SaveData();
			Finish();
		}
		
		void SaveData() {
			// Stores the position string, e.g. "1" after picking the second entry of donor_array.
			Session.SessionDossier.Medisch.Donor = txtDonor.ContentDescription;
			Session.SessionDossier.Medisch.Bloedgroep = txtBloedgroep.ContentDescription;
			Session.SessionDossier.Medisch.BloeddrukHoog = tbxBovendruk.Text;
			Session.SessionDossier.Medisch.BloeddrukLaag = tbxOnderdruk.Text;
		}
			
		void UpdateDisplay() {
			// Each Utils.setList call gets a table row, the text of every entry and that list's
			// edit screen. Medical history is listed by Omschrijving and the other lists by Naam.
			RunOnUiThread (() => {
				// remove existing items above
				Utils.setList(tbrErfelijkeAandoeningen, Session.SessionDossier.Medisch.Erfelijkheid.Select(item => item.Naam).ToList(), typeof(ActivityErfelijkeAandoeningEdit), this);
				Utils.setList(tbrVaccinatie, Session.SessionDossier.Medisch.Vaccinaties.Select(item => item.Naam).ToList(), typeof(ActivityVaccinatieEdit), this);
				Utils.setList(tbrAllergie, Session.SessionDossier.Medisch.Allergieen.Select(item => item.Naam).ToList(), typeof(ActivityAllergieEdit), this);
				Utils.setList(tbrMedicatie, Session.SessionDossier.Medisch.Medicijnen.Select(item => item.Naam).ToList(), typeof(ActivityMedicatieEdit), this);
				Utils.setList(tbrMedischeGeschiedenis, Session.SessionDossier.Medisch.MedischeHistorie.Select(item => item.Omschrijving).ToList(), typeof(ActivityMedischeGeschiedenisEdit), this);
				Utils.setList(tbrProthese, Session.SessionDossier.Medisch.Hulpmiddelen.Select(item => item.Naam).ToList(), typeof(ActivityProtheseEdit), this);
			
			});
		}
		
		protected override Dialog OnCreateDialog (int id)
		{
			switch (id) {
			case DONOR_DIALOG_ID:

				AlertDialog.Builder builder = new AlertDialog.Builder (this);
				builder.SetTitle ("Donor");
				// The dialog opens checked on the position parsed from the label's
				// ContentDescription, the same text SaveData stores.
				builder.SetSingleChoiceItems (Resource.Array.donor_array, Convert.ToInt32(txtDonor.ContentDescription), ListDonorClicked);
				builder.SetPositiveButton ("Selecteer", NiksClicked);

				return builder.Create();
			case BLOEDGROEP_DIALOG_ID:
					
				AlertDialog.Builder builder2 = new AlertDialog.Builder (this);
				builder2.SetTitle ("Bloedgroep");
				builder2.SetSingleChoiceItems (Resource.Array.bloedgroep_array, Convert.ToInt32(txtBloedgroep.ContentDescription), ListBloedgroepClicked);
				builder2.SetPositiveButton ("Selecteer", NiksClicked);

				return builder2.Create();
			}
			return null;
		}
		
		private void NiksClicked (object sender, DialogClickEventArgs e) {
		}
		
		private void ListDonorClicked (object sender, DialogClickEventArgs e) {
			string[] donor = this.Resources.GetStringArray(Resource.Array.donor_array);	
			// Both lines use e.Which, so tapping the third entry stores "2" and shows donor[2].
			this.txtDonor.ContentDescription = e.Which.ToString();
			this.txtDonor.Text = donor[e.Which];
		}

		private void ListBloedgroepClicked (object sender, DialogClickEventArgs e) {
			string[] bloedgroep = this.Resources.GetStringArray(Resource.Array.bloedgroep_array);	
			// Same pattern as for donor: position text first, then the label from
			// bloedgroep_array.
			this.txtBloedgroep.ContentDescription = e.Which.ToString();
			this.txtBloedgroep.Text = bloedgroep[e.Which];
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			// OnResume also follows OnCreate, so the lists are built twice on first start. It runs
			// again after each sub-list editor closes, so new or removed entries appear.
			UpdateDisplay();
		}
	}
}
