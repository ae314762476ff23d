/*
 * Creates a new allergy or edits an existing one in the session dossier's Allergieen list. The
 * "index" extra chooses the mode: -1 or a missing extra means a new record, and any other value
 * selects the list entry to edit and shows the delete row. The type is chosen in a single-choice
 * dialog. Its label goes into txtAllergieTypeEdit.Text and its position into ContentDescription,
 * and SaveData stores that position. Saving with a blank name shows a mandatory-field dialog
 * instead. Deleting asks for confirmation first.
 */
using System;
using System.Collections.Generic;


using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using Google.Analytics.Tracking;
using Android.Content;

namespace MedDossier
{
	[Activity (Label = "ActivityAllergieEdit")]			
	public class ActivityAllergieEdit : ActivityTemplate
	{
		EditText tbxNaam;
		TextView txtAllergieTypeEdit;
		TableRow tbrVerwijderen;
		Button btnAllergieTypepicker;
		Button btnVerwijderen;
		
		Allergie record;
		int index;
		
		const int ALERGIETYPE_DIALOG_ID = 1;
		const int VERWIJDER_DIALOG_ID = 2;
		const int VERPLICHT_DIALOG_ID = 3;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			setActivity (Resource.Layout.AllergieEdit, "Allergie",ButtonType.Opslaan);
			tbxNaam = FindViewById<EditText>(Resource.Id.tbxNaam);
			txtAllergieTypeEdit = FindViewById<TextView>(Resource.Id.txtAllergieTypeEdit);
			tbrVerwijderen = FindViewById<TableRow>(Resource.Id.tbrVerwijderen);
			btnVerwijderen = FindViewById<Button>(Resource.Id.btnVerwijderen);
			btnAllergieTypepicker = FindViewById<Button>(Resource.Id.btnAllergieTypepicker);
			btnAllergieTypepicker.Click += (a, c) => ShowDialog(ALERGIETYPE_DIALOG_ID);
			
			// Any value other than -1 is used directly as a position in Allergieen, both here and
			// in JaVerwijderClicked.
			index = Intent.GetIntExtra("index", -1); 
			if (index != -1) {
				record = Session.SessionDossier.Medisch.Allergieen[index];
				tbxNaam.Text = Session.SessionDossier.Medisch.Allergieen[index].Naam;
				TopTitle = "Allergie wijzigen";
				tbrVerwijderen.Visibility = ViewStates.Visible;
			} else {
				record = new Allergie ();
				tbrVerwijderen.Visibility = ViewStates.Invisible;
			}

			Utils.setArrayWaarde(Resource.Array.Allergietype, record.Soort, txtAllergieTypeEdit, this);

			btnVerwijderen.Click += (a, c) => ShowDialog(VERWIJDER_DIALOG_ID);
			
			btnTop.Click += new EventHandler (btnTop_Click);
		}
		
		private void btnTop_Click (object sender, EventArgs e)
		{
			SaveData();
		}
		
		void SaveData ()
		{ 
			// A blank or whitespace-only name shows the mandatory-field dialog and returns, so
			// nothing is stored and the screen stays open.
			if(tbxNaam.Text.Trim() ==  string.Empty){
				ShowDialog(VERPLICHT_DIALOG_ID);
				return;
			}
			
			record.Naam = tbxNaam.Text;
			// The type is saved as the ContentDescription text, which ListClicked sets to the
			// chosen list position, e.g. "2".
			record.Soort = txtAllergieTypeEdit.ContentDescription;
			
			// Only a new record is appended; an existing one was taken from the list in OnCreate
			// and is changed through record.
			if(index == -1){
				Session.SessionDossier.Medisch.Allergieen.Add(record);
			}
			Finish();
		}

		// Defines the AlertDialog that pops up to allow user to select
		protected override Dialog OnCreateDialog (int id)
		{
			// Android calls this only the first time each id is shown and reuses the dialog
			// afterwards, so the type list's checked item is read from ContentDescription at that
			// first showing.
			switch (id) {
			case VERWIJDER_DIALOG_ID:
				AlertDialog.Builder verwijderDialogBuilder = new AlertDialog.Builder (this);
				verwijderDialogBuilder.SetTitle(GetString (Resource.String.alertVerwijderenTitle));
				verwijderDialogBuilder.SetMessage(GetString (Resource.String.alertVerwijderenBoodschap));
				verwijderDialogBuilder.SetPositiveButton (GetString (Resource.String.ja), JaVerwijderClicked);
				verwijderDialogBuilder.SetNegativeButton (GetString (Resource.String.nee), NiksClicked);
				return verwijderDialogBuilder.Create ();

			case VERPLICHT_DIALOG_ID:
				AlertDialog.Builder verplichtDialogBuilder = new AlertDialog.Builder (this);
				verplichtDialogBuilder.SetTitle(GetString (Resource.String.alertVerplichtTitle));
				verplichtDialogBuilder.SetMessage(GetString (Resource.String.alertVerplichtBoodschap));
				verplichtDialogBuilder.SetPositiveButton (GetString (Resource.String.ok), NiksClicked);
				return verplichtDialogBuilder.Create ();

			case ALERGIETYPE_DIALOG_ID:
				AlertDialog.Builder allergieDialogBuilder = new AlertDialog.Builder (this);
				allergieDialogBuilder.SetTitle("Type allergie");
				allergieDialogBuilder.SetSingleChoiceItems(Resource.Array.Allergietype, Convert.ToInt32(txtAllergieTypeEdit.ContentDescription), ListClicked);
				allergieDialogBuilder.SetPositiveButton ("Selecteer", NiksClicked);
				return allergieDialogBuilder.Create ();
			}
			return null;
		}

		void ListClicked (object sender, DialogClickEventArgs e) {
			string[] allergieTypes = Resources.GetStringArray(Resource.Array.Allergietype);
			txtAllergieTypeEdit.Text = allergieTypes[e.Which];
			// Text shows the label to the user while ContentDescription keeps the position, which
			// SaveData stores and the type dialog uses as its checked item.
			txtAllergieTypeEdit.ContentDescription = e.Which.ToString();
		}
		
		void JaVerwijderClicked (object sender, DialogClickEventArgs e)
		{
			// A new record was never added to the list, so only an existing entry is removed; in
			// both cases the screen closes.
			if (index != -1) {
				Session.SessionDossier.Medisch.Allergieen.Remove(record);
			}
			
			Finish();
		}

		void NiksClicked (object sender, DialogClickEventArgs e) { }
	}
}
