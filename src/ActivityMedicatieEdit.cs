/*
 * Creates or edits one Medicijn entry in the session dossier's Medicijnen list. The "index" intent
 * extra chooses the mode: -1 builds a fresh record and hides the delete row, and any other value
 * takes the list element at that position and fills the form from it. The type picker, date picker
 * and delete confirmation are managed dialogs keyed by the constants below and built in
 * OnCreateDialog. The top button runs SaveData, which copies the form into the record and closes
 * the screen.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Database;
using Android.Provider;
using System;
using System.IO;

namespace MedDossier
{
	[Activity (Label = "ActivityMedicatieEdit")]			
	public class ActivityMedicatieEdit : ActivityTemplate
	{
		EditText tbxNaam;
		TextView txtMedicatieTypeEdit;
		
		TextView txtDatum;
		Button btnDatepicker;
		Button btnMedicatieTypepicker;
			
		/// <summary>
		/// Working date of the record. OnDateSet writes it and UpdateDisplay formats it into
		/// txtDatum, and that text is what SaveData stores.
		/// </summary>
		DateTime date;
		
		TableRow tbrVerwijderen;
		Button btnVerwijderen;
		
		// DATE_DIALOG_ID is a unique number that we can use to refer to our dialog later 
		const int DATE_DIALOG_ID = 0;
		/// <summary>
		/// Each id selects one branch of OnCreateDialog, so the ids must stay distinct from each
		/// other and from DATE_DIALOG_ID.
		/// </summary>
		const int MEDICATIETYPE_DIALOG_ID = 1;
		const int VERWIJDER_DIALOG_ID = 2;
		const int VERPLICHT_DIALOG_ID = 3;
			
		// the record being edited
		Medicijn record;
		
		// to bookkeep if it's a new or old item
		int index;
				 
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			setActivity(Resource.Layout.medicatieedit, "Medicatie", ActivityTemplate.ButtonType.Opslaan);	
			
			// get our objects
			tbxNaam = FindViewById <EditText> (Resource.Id.tbxNaam);	
			txtMedicatieTypeEdit = FindViewById <TextView> (Resource.Id.txtSoort);	
			btnMedicatieTypepicker = FindViewById<Button> (Resource.Id.btnSoortpicker);
			txtDatum = FindViewById<TextView> (Resource.Id.txtDatum);
			btnDatepicker = FindViewById<Button> (Resource.Id.btnDatepicker);

			tbrVerwijderen = FindViewById<TableRow> (Resource.Id.tblVerwijderen);			
			btnVerwijderen = FindViewById<Button> (Resource.Id.btnVerwijderen);
				
			// add a click listener to the button
			btnMedicatieTypepicker=FindViewById<Button> (Resource.Id.btnSoortpicker);
			// The chosen type is kept in txtMedicatieTypeEdit itself: ListClicked writes the label
			// and the list position there.
			btnMedicatieTypepicker.Click += delegate {
				ShowDialog(MEDICATIETYPE_DIALOG_ID);
			};
	
			index = this.Intent.GetIntExtra("index", -1);
			if (index != -1) {			
				// record refers to the list element itself, so SaveData changes it in place and an
				// existing entry needs no re-insert.
				record = Session.SessionDossier.Medisch.Medicijnen[index];
				tbxNaam.Text = Session.SessionDossier.Medisch.Medicijnen[index].Naam;
				TopTitle = "Medicatie wijzigen";
				tbrVerwijderen.Visibility = ViewStates.Visible;
				// The stored Datum is the short-date text taken from txtDatum, parsed back under
				// the current culture.
				date = DateTime.Parse(Session.SessionDossier.Medisch.Medicijnen[index].Datum);
			}
			else {
				record = new Medicijn();
				tbrVerwijderen.Visibility = ViewStates.Invisible;
				date = DateTime.Today;
			}
	
			// Labels txtMedicatieTypeEdit from the record's stored Soort. SaveData later reads the
			// type back from this view's ContentDescription, not from the record.
			Utils.setArrayWaarde(Resource.Array.medicatietype_array, record.Soort, txtMedicatieTypeEdit, this);
	
			btnDatepicker.Click += delegate {
				ShowDialog(DATE_DIALOG_ID);
			};
	
			btnVerwijderen.Click += delegate {
				ShowDialog(VERWIJDER_DIALOG_ID);
			};
	
			btnTop.Click += btnTop_Click;
	
			// display the current date
			UpdateDisplay();
		}
		
		void btnTop_Click (object sender, EventArgs e) {			
			SaveData();
		}

		void SaveData() {
			// A name of only spaces counts as empty. The warning dialog is shown and nothing is
			// written.
			if (tbxNaam.Text.Trim() == String.Empty) {
				ShowDialog(VERPLICHT_DIALOG_ID);
				return;
			}
			
			record.Naam = tbxNaam.Text;
			// ContentDescription holds the list position as text, e.g. "2" for the third entry of
			// medicatietype_array.
			record.Soort = txtMedicatieTypeEdit.ContentDescription;
			record.Datum = txtDatum.Text;
			
			// Only new records are appended. An existing one is already in the list and was
			// changed above.
			if (index == -1) {
				Session.SessionDossier.Medisch.Medicijnen.Add(record);
			}
			
			Finish();
			
			UpdateDisplay();
		}
		
		// updates the date in the TextView
		void UpdateDisplay ()
		{
			// Format "d" gives the culture's short date, the same text that OnCreate later parses
			// back.
			this.txtDatum.Text = date.ToString ("d");
		}
		
		// the callback received when the user "sets" the date in the dialog
		void OnDateSet (object sender, DatePickerDialog.DateSetEventArgs e) {
			date = e.Date;
			UpdateDisplay ();
		}

		protected override Dialog OnCreateDialog (int id)
		{
			switch (id) {
			case DATE_DIALOG_ID:
				// DatePickerDialog takes a zero-based month, so a date in March (Month 3) is
				// passed as 2. ShowDialog creates each dialog once and reuses it, so this start
				// date is taken from the first opening.
				return new DatePickerDialog (this, OnDateSet, date.Year, date.Month - 1, date.Day);
			case VERWIJDER_DIALOG_ID:
				// Build the dialog
				AlertDialog.Builder verwijderbuilder = new AlertDialog.Builder (this);
				verwijderbuilder.SetTitle (GetString(Resource.String.alert_dialog_remove));
				verwijderbuilder.SetMessage (GetString(Resource.String.alert_dialog_medicatietype_remove));
				verwijderbuilder.SetPositiveButton (GetString(Resource.String.yes), JaVerwijderClicked);
				verwijderbuilder.SetNegativeButton (GetString (Resource.String.no), NiksClicked);
				return verwijderbuilder.Create ();
			case VERPLICHT_DIALOG_ID:
				AlertDialog.Builder verplichtbuilder = new AlertDialog.Builder (this);
				verplichtbuilder.SetTitle (GetString(Resource.String.alert_dialog_attention));
				verplichtbuilder.SetMessage (GetString(Resource.String.alert_dialog_medicatietype_notvalid));
				verplichtbuilder.SetPositiveButton (GetString (Resource.String.ok), NiksClicked);
				return verplichtbuilder.Create ();
			case MEDICATIETYPE_DIALOG_ID:
				AlertDialog.Builder builder2 = new AlertDialog.Builder (this);
				builder2.SetTitle ("Type recept");
				// The checked row is the position parsed from ContentDescription, so the list
				// opens on the current choice.
				builder2.SetSingleChoiceItems (Resource.Array.medicatietype_array, Convert.ToInt32(txtMedicatieTypeEdit.ContentDescription), ListClicked);
				builder2.SetPositiveButton ("Selecteer", NiksClicked);
				return builder2.Create();
			}
			return null;
		}
		
		private void ListClicked (object sender, DialogClickEventArgs e) {
			string[] medicatie_types = this.Resources.GetStringArray(Resource.Array.medicatietype_array);	
			// e.Which is the tapped position. It picks the label and, as text, becomes the value
			// SaveData stores.
			this.txtMedicatieTypeEdit.Text = medicatie_types[e.Which];
			this.txtMedicatieTypeEdit.ContentDescription = e.Which.ToString();
		}
		
		private void JaVerwijderClicked (object sender, DialogClickEventArgs e) {
			// A new record was never added to the list, so there is nothing to remove and the
			// screen just closes.
			if (index != -1) {
				Session.SessionDossier.Medisch.Medicijnen.Remove(record);
			}
			Finish();
		}
		
		/// <summary>
		/// Empty handler, so dialog buttons that use it only dismiss the dialog.
		/// </summary>
		private void NiksClicked (object sender, DialogClickEventArgs e) {
		}
	}
}
