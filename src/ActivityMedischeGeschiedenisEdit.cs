/*
 * Edits or adds one medical history entry in Session.SessionDossier.Medisch.MedischeHistorie. The
 * "index" extra picks the mode. A valid position loads that entry, shows the delete row and parses
 * its stored date. -1, which is also the default when the extra is absent, starts a new Historie
 * dated today. The date field is shown through UpdateDisplay. The top Opslaan button runs
 * SaveData, and managed dialogs handle date picking, delete confirmation and the required-field
 * warning.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;

namespace MedDossier
{
	[Activity(Label = "ActivityMedischeGeschiedenisEdit")]			
	public class ActivityMedischeGeschiedenisEdit : ActivityTemplate
	{
		private EditText tbxNaam;
		private TextView txtDatum;
		private Button btnDatepicker;
		private TableRow tbrVerwijderen;
		private Button btnVerwijderen;
	
		/// <summary>
		/// The entry being edited: the list element at index, or a new Historie that SaveData
		/// appends.
		/// </summary>
		private Historie record;
		
		DateTime date;
		/// <summary>
		/// -1 means a new entry; any other value is a position in MedischeHistorie.
		/// </summary>
		int index;
	
		const int DATE_DIALOG_ID = 0;
		const int VERWIJDER_DIALOG_ID = 2;
		const int VERPLICHT_DIALOG_ID = 3;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			setActivity(Resource.Layout.ActivityMedischeGeschiedenisEdit, "Medische geschiedenis", ActivityTemplate.ButtonType.Opslaan);
			
			tbxNaam = FindViewById<EditText>(Resource.Id.tbxNaam);
			txtDatum = FindViewById<TextView>(Resource.Id.txtDatum);
			btnDatepicker = FindViewById<Button>(Resource.Id.btnDatepicker);
			tbrVerwijderen = FindViewById<TableRow>(Resource.Id.tbrVerwijderen);
			btnVerwijderen = FindViewById<Button>(Resource.Id.btnVerwijderen);
			
			index = Intent.GetIntExtra ("index", -1);
			
			if (index != -1)
			{
				record = Session.SessionDossier.Medisch.MedischeHistorie[index];
				
				tbxNaam.Text = Session.SessionDossier.Medisch.MedischeHistorie[index].Omschrijving;
				
				TopTitle = "Medische geschiedenis wijzigen";
				
				tbrVerwijderen.Visibility = ViewStates.Visible;
				
				// Datum is parsed with the current culture, which matches how SaveData stores it
				// from txtDatum.
				date = DateTime.Parse(Session.SessionDossier.Medisch.MedischeHistorie[index].Datum);
			}
			else
			{
				record = new Historie ();
				
				// Invisible rather than Gone, so the row still takes up its space in the layout.
				tbrVerwijderen.Visibility = ViewStates.Invisible;
				
				date = DateTime.Today;
			}
			
		    btnDatepicker.Click += (a, c) => ShowDialog (DATE_DIALOG_ID);
		    btnVerwijderen.Click += (a, c) => ShowDialog (VERWIJDER_DIALOG_ID);
			
			btnTop.Click += new EventHandler(btnTop_Click);
			
			UpdateDisplay();
	    }
		
		void btnTop_Click (object sender, EventArgs e)
		{
			SaveData ();
		}
		

		

		void UpdateDisplay () 
		{ 
			// Uses the current culture's short date pattern "d". This exact text is what SaveData
			// stores as Datum.
			txtDatum.Text = date.ToString("d");
        }

		
		void OnDateSet (object sender, DatePickerDialog.DateSetEventArgs e) 
		{
			date = e.Date;
			UpdateDisplay();
		}
		

		
		void SaveData ()
		{
			// Whitespace-only input counts as empty, so the warning is shown and nothing is saved
			// or closed. A valid name is stored untrimmed.
			if (tbxNaam.Text.Trim () == string.Empty)
			{
				ShowDialog (VERPLICHT_DIALOG_ID);
				
				return;
			}
			
			record.Omschrijving = tbxNaam.Text;
			
			record.Datum = txtDatum.Text;
			
			// For an existing entry only record's fields are set here; record came from the list
			// at index in OnCreate.
			if (index == -1)
			{
				Session.SessionDossier.Medisch.MedischeHistorie.Add (record);
			}
			
			Finish();
		}
		
		protected override Dialog OnCreateDialog(int id) 
		{
            switch (id) 
			{
                case DATE_DIALOG_ID:
                    // DatePickerDialog months are zero-based, so March (Month 3) is passed as 2.
                    // Android builds each managed dialog once per id and reuses it, so this start
                    // date is the one current at the first ShowDialog.
                    return new DatePickerDialog (this, OnDateSet, date.Year, date.Month - 1, date.Day);
                case VERWIJDER_DIALOG_ID:
		            AlertDialog.Builder alert = new AlertDialog.Builder(this);

		            alert.SetTitle (GetString (Resource.String.blVerwijderen));
		            alert.SetMessage (GetString (Resource.String.blWeetUZekerVerwijderen));
					
		            alert.SetPositiveButton (GetString (Resource.String.blJa), JaVerwijderClicked);
					alert.SetNegativeButton (GetString (Resource.String.blNee), NiksClicked);
		            
					return alert.Create ();
                case VERPLICHT_DIALOG_ID:
		            AlertDialog.Builder alert3 = new AlertDialog.Builder(this);

		            alert3.SetTitle (GetString (Resource.String.blVerplichtTitle));
		            alert3.SetMessage (GetString (Resource.String.blVerplichtTeVullen));
					
		            alert3.SetPositiveButton (GetString (Resource.String.blOk), NiksClicked);
					
					return alert3.Create ();
            	}
            
            return null;
        }
		
		void JaVerwijderClicked (object sender, DialogClickEventArgs e)
		{
			// Only a stored entry is removed; for a new one the activity just closes.
			if (index != -1)
			{
				Session.SessionDossier.Medisch.MedischeHistorie.Remove (record);
			}
			
			Finish();
		}
		
		/// <summary>
		/// Empty handler: the button only dismisses the dialog.
		/// </summary>
		void NiksClicked (object sender, DialogClickEventArgs e)
		{
		}
       
	}
}
