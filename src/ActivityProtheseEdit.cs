/*
 * Edits or adds one aid in Session.SessionDossier.Medisch.Hulpmiddelen, with a name and a type
 * chosen from the hulpmiddel_types array. The "index" extra picks the mode: a position loads the
 * stored entry and shows the delete row, while -1 creates a new Hulpmiddel. The chosen type is
 * kept as its array position in txtProtheseTypeEdit.ContentDescription. ListClicked writes that
 * value, the type dialog reads it for its initial selection, and SaveData stores it in Soort.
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
	[Activity(Label = "ActivityProtheseEdit")]			
	public class ActivityProtheseEdit : ActivityTemplate
	{
		private EditText tbxNaam;
		private TextView txtProtheseTypeEdit;
		private Button btnProtheseTypepicker;
		private TableRow tbrVerwijderen;
		private Button btnVerwijderen;
	
		/// <summary>
		/// The aid being edited: the list element at index, or a new Hulpmiddel that SaveData
		/// appends.
		/// </summary>
		private Hulpmiddel record;
		
		/// <summary>
		/// -1 means a new entry; any other value is a position in Hulpmiddelen.
		/// </summary>
		int index;
		
		const int HULPMIDDELTYPE_DIALOG_ID = 1;
		const int VERWIJDER_DIALOG_ID = 2;
		const int VERPLICHT_DIALOG_ID = 3;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			setActivity(Resource.Layout.ActivityProtheseEdit, "Hulpmiddel", ActivityTemplate.ButtonType.Opslaan);
			
			tbxNaam = FindViewById<EditText>(Resource.Id.tbxNaam);
			txtProtheseTypeEdit = FindViewById<TextView>(Resource.Id.txtProtheseTypeEdit);
			tbrVerwijderen = FindViewById<TableRow>(Resource.Id.tbrVerwijderen);
			btnVerwijderen = FindViewById<Button>(Resource.Id.btnVerwijderen);
			btnProtheseTypepicker = FindViewById<Button>(Resource.Id.btnProtheseTypepicker);
			
		    btnProtheseTypepicker.Click += (a, c) => ShowDialog (HULPMIDDELTYPE_DIALOG_ID);
			
			index = Intent.GetIntExtra ("index", -1);
			
			if (index != -1)
			{
				record = Session.SessionDossier.Medisch.Hulpmiddelen[index];
				
				tbxNaam.Text = Session.SessionDossier.Medisch.Hulpmiddelen[index].Naam;
				
				TopTitle = "Prothese wijzigen";
				
				tbrVerwijderen.Visibility = ViewStates.Visible;
			}
			else
			{
				record = new Hulpmiddel ();
				
				tbrVerwijderen.Visibility = ViewStates.Invisible;
			}
			
			// Renders the stored Soort against the hulpmiddel_types array in both modes, including
			// for a new record.
			Utils.setArrayWaarde(Resource.Array.hulpmiddel_types, record.Soort, txtProtheseTypeEdit, this);
			
		    btnVerwijderen.Click += (a, c) => ShowDialog (VERWIJDER_DIALOG_ID);
			
			btnTop.Click += new EventHandler(btnTop_Click);
		}
		

		
		void btnTop_Click (object sender, EventArgs e)
		{
			SaveData ();
		}
		
		void SaveData ()
		{
			// A whitespace-only name shows the required-field dialog and returns, so nothing is
			// saved and the screen stays open.
			if (tbxNaam.Text.Trim () == string.Empty)
			{
				ShowDialog (VERPLICHT_DIALOG_ID);
				
				return;
			}
			
			record.Naam = tbxNaam.Text;
			
			// Soort receives the type's position as text, for example "2" for the third entry, not
			// the type's name.
			record.Soort = txtProtheseTypeEdit.ContentDescription;
			
			// An existing entry is not added again; only record's fields were set above.
			if (index == -1)
			{
				Session.SessionDossier.Medisch.Hulpmiddelen.Add (record);
			}
			
			Finish();
		}
		
		protected override Dialog OnCreateDialog(int id) 
		{
            switch (id) 
			{
                case VERWIJDER_DIALOG_ID:
		            AlertDialog.Builder alert = new AlertDialog.Builder(this);

		            alert.SetTitle (GetString (Resource.String.blVerwijderenHulpmiddel));
		            alert.SetMessage (GetString (Resource.String.blWeetUZekerVerwijderenHulpmiddel));
					
		            alert.SetPositiveButton (GetString (Resource.String.blJa), JaVerwijderClicked);
					alert.SetNegativeButton (GetString (Resource.String.blNee), NiksClicked);
		            
					return alert.Create ();
                case VERPLICHT_DIALOG_ID:
		            AlertDialog.Builder alert3 = new AlertDialog.Builder(this);

		            alert3.SetTitle (GetString (Resource.String.blVerplichtTitle));
		            alert3.SetMessage (GetString (Resource.String.blVerplichtTeVullen));
					
		            alert3.SetPositiveButton (GetString (Resource.String.blOk), NiksClicked);
					
					return alert3.Create ();
				case HULPMIDDELTYPE_DIALOG_ID:
		            AlertDialog.Builder alert4 = new AlertDialog.Builder(this);

		            alert4.SetTitle ("Type");
		            // The initial checked item is the position parsed from ContentDescription, so
		            // that value must be digits. Android creates this dialog once and reuses it on
		            // later ShowDialog calls.
		            alert4.SetSingleChoiceItems (Resource.Array.hulpmiddel_types, Convert.ToInt32 (txtProtheseTypeEdit.ContentDescription), ListClicked);
		            
					// Selecteer only dismisses the dialog; ListClicked applies the choice at once.
					alert4.SetPositiveButton ("Selecteer", NiksClicked);
					
					return alert4.Create ();
            	}
            
            return null;
        }
		
		void ListClicked (object sender, DialogClickEventArgs e)
		{
            var array = Resources.GetStringArray(Resource.Array.hulpmiddel_types);
            	
			// e.Which is the tapped position. The label shows that entry's text, and
			// ContentDescription keeps the position for SaveData and the dialog.
			txtProtheseTypeEdit.Text = array[e.Which];
			
			txtProtheseTypeEdit.ContentDescription = e.Which.ToString ();
		}
		
		void JaVerwijderClicked (object sender, DialogClickEventArgs e)
		{
			// Only a stored entry is removed; a new one is dropped simply by closing.
			if (index != -1)
			{
				Session.SessionDossier.Medisch.Hulpmiddelen.Remove (record);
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
