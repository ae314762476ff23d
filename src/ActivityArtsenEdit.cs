/*
 * Lets the user add a new specialist or edit or delete an existing one in the session's dossier.
 * The "index" extra picks the mode. With -1 it adds: a fresh Specialist is built and is only
 * appended to the dossier list on save. Any other value edits Session.SessionArts in place, so the
 * field assignments in SaveData change the object already in the list. In add mode with an empty
 * name and number, OnResume offers a contact pick whose result fills the form, and deleting clears
 * Session.SessionArts so the detail screen behind closes itself.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Provider;

namespace MedDossier
{
	[Activity (Label = "ActivityArtsenEdit")]			
	public class ActivityArtsenEdit : ActivityTemplate
	{
		EditText tbxNaam;
		EditText tbxSpecialisme;
		EditText tbxTelefoonnummer;
		EditText tbxPlaats;
		TableRow tbrVerwijderen;
		Button btnVerwijderen;
		private Specialist arts;
		private int index;
		
		/// <summary>
		/// Dialog ids go to ShowDialog and are dispatched in OnCreateDialog; CONTACT_PICK_ID is a
		/// separate request code, matched in OnActivityResult.
		/// </summary>
		const int CONTACT_DIALOG_ID = 1;
		const int VERWIJDER_DIALOG_ID  = 2;
		const int VERPLICHT_DIALOG_ID  = 3;
		const int CONTACT_PICK_ID = 101;
		
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			// Create your application here
			setActivity(Resource.Layout.Artsen_edit, "Arts", ButtonType.Opslaan);
			tbxNaam = FindViewById<EditText>(Resource.Id.tbxNaam);
			tbxSpecialisme = FindViewById<EditText>(Resource.Id.tbxSpecialisme);
			tbxTelefoonnummer = FindViewById<EditText>(Resource.Id.tbxTelefoonnummer);
			tbxPlaats = FindViewById<EditText>(Resource.Id.tbxPlaats);
			tbrVerwijderen = FindViewById<TableRow>(Resource.Id.tbrVerwijder);
			btnVerwijderen = FindViewById<Button>(Resource.Id.btnVerwijderen);
			
			// -1 is the add-mode marker. Any other value only signals edit mode; the record itself
			// comes from Session.SessionArts, not from indexing the list.
			index = Intent.GetIntExtra("index", -1);
			
			// Er is een arts mee gestuurd, dan gaat het om het bewerken van een arts
			if(index!=-1)
			{
				// Edit mode works on the shared object itself, so saving updates the dossier entry
				// without adding it again.
				arts = Session.SessionArts;
				
				tbxNaam.Text = arts.Naam;
				tbxSpecialisme.Text = arts.Specialisme;
				tbxTelefoonnummer.Text = arts.Telefoonnummer;
				tbxPlaats.Text = arts.Woonplaats;
				
				this.TopTitle = "Arts wijzigen";
				
				// bewerken van een arts, dus togn de verwijderknop
				tbrVerwijderen.Visibility = ViewStates.Visible;	
      		}
			else
			{
				arts = new Specialist();
				Session.SessionArts = null;
				
				
				// arts toevoegen, dus de verwijderknop verbergen
				tbrVerwijderen.Visibility = ViewStates.Invisible;
			}
			
			// verwijderknop in beeld
			btnVerwijderen.Click += delegate {
				ShowDialog(VERWIJDER_DIALOG_ID);
			};	
			
			// eventhandler voor de opslaan knop
			btnTop.Click += new EventHandler(btnTop_Click);
		}
		
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			if (requestCode == CONTACT_PICK_ID && resultCode == Result.Ok) 
			{
				if(data == null || data.Data == null)
				{
					return;
				}
				
				// The encoded path is split on '/', and the element at index 3 is used as the
				// contact lookup key; a leading '/' makes element 0 empty, so "/a/b/KEY/7" yields
				// "", "a", "b", "KEY", "7".
				string[] uri_splitt = data.Data.EncodedPath.Split(new Char [] { '/' });
				string id = uri_splitt[3];
				
				// Queries phone rows whose lookup key equals that element. The projection puts the
				// display name first and the number second, which is why columns 0 and 1 are read
				// below.
				var cursor = ContentResolver.Query(ContactsContract.CommonDataKinds.Phone.ContentUri, new string[] { ContactsContract.CommonDataKinds.Phone.InterfaceConsts.DisplayName, ContactsContract.CommonDataKinds.Phone.Number }, ContactsContract.CommonDataKinds.Phone.InterfaceConsts.LookupKey + " = ?", new string[] { id }, null);
				// Only the first matching row is used; with no match the fields keep their current
				// text.
				if (cursor.MoveToFirst())
				{
					tbxNaam.Text = cursor.GetString(0);
					tbxTelefoonnummer.Text = cursor.GetString(1);
				}
				cursor.Close();
			}
		}
		
		void btnTop_Click(object sender, EventArgs e)
		{
			SaveData();
		}
		
		void SaveData ()
		{
			// Name and phone number are required, and whitespace-only text counts as empty; then
			// nothing is written and the form stays open.
			if (tbxNaam.Text.Trim() == string.Empty || tbxTelefoonnummer.Text.Trim() == string.Empty)
			{
				ShowDialog(VERPLICHT_DIALOG_ID);
				return;
			}
			
			// The untrimmed text is stored.
			arts.Naam = tbxNaam.Text;
			arts.Specialisme = tbxSpecialisme.Text;
			arts.Woonplaats = tbxPlaats.Text;
			arts.Telefoonnummer = tbxTelefoonnummer.Text;
			
			// als er geen index is meegegeven dan gaat het om het toevoegen van een
			// nieuwe arts, in dat geval moet de nieuwe toegevoegd worden aan de lijst
			if(index == -1)
			{
				Session.SessionDossier.Medisch.Specialisten.Add(arts);
			}
			
			this.Finish();
		}
		
		/// <summary>
		/// ShowDialog calls this the first time an id is shown and reuses the built dialog
		/// afterwards; an unknown id yields null.
		/// </summary>
		protected override Dialog OnCreateDialog (int id)
		{
			switch (id) {
				
				// Offers to fill the form from the phone's contacts: "Ja" starts the picker, and
				// "Nee" leaves the form empty.
				case CONTACT_DIALOG_ID:
					AlertDialog.Builder contact_builder = new AlertDialog.Builder (this);
					contact_builder.SetTitle ("Contact selecteren");
					contact_builder.SetMessage ("Wilt u een bestaande arts uit uw contactenlijst selecteren?");
			        contact_builder.SetPositiveButton ("Ja", JaContactClicked);
					contact_builder.SetNegativeButton ("Nee", NiksClicked);
			        return contact_builder.Create ();
				
				case VERWIJDER_DIALOG_ID:
					AlertDialog.Builder verwijder_builder = new AlertDialog.Builder (this);
					verwijder_builder.SetTitle (GetString (Resource.String.DIALOG_SURE));
					verwijder_builder.SetMessage (GetString (Resource.String.DIALOG_SURE_ZEKER_DELETE));
			        verwijder_builder.SetPositiveButton (GetString (Resource.String.DIALOG_DELETE), JaVerwijderClicked);
					verwijder_builder.SetNegativeButton (GetString (Resource.String.DIALOG_NIKS_DOEN), NiksClicked);
			        return verwijder_builder.Create ();
				
				// A single-button alert shown by SaveData when name or number is missing;
				// dismissing it returns to the form.
				case VERPLICHT_DIALOG_ID:
					AlertDialog.Builder verplicht_builder = new AlertDialog.Builder (this);
					verplicht_builder.SetTitle (GetString (Resource.String.DIALOG_VERPLICHT_TITLE));
					verplicht_builder.SetMessage (GetString (Resource.String.DIALOG_VERPLICHT_ALERT));
			        verplicht_builder.SetPositiveButton (GetString (Resource.String.DIALOG_VERPLICHT_ACTION), NiksClicked);
			        return verplicht_builder.Create ();
				
				default:
					break;
			}
			return null;		
		}
		
		void JaContactClicked (object sender, DialogClickEventArgs e)
        {
			// Opens the system contact picker; the chosen contact's URI comes back to
			// OnActivityResult under CONTACT_PICK_ID.
			Intent intent = new Intent (Intent.ActionPick, ContactsContract.Contacts.ContentUri);
			StartActivityForResult (intent, CONTACT_PICK_ID);
		}

		void JaVerwijderClicked (object sender, DialogClickEventArgs e)
        {
			
			// alleen deleten als het contact is aangeklikt vanuit het overzicht
			if(index != -1)
			{
				// Clearing the session selection matters: ActivityArtsenView finishes in OnResume
				// when it is null, so the user never lands back on a deleted record.
				Session.SessionDossier.Medisch.Specialisten.Remove(arts);
				Session.SessionArts = null;
			}
			
			this.Finish();
				
		}
		
		/// <summary>
		/// Shared by every dismiss-only button; the dialog closes by itself.
		/// </summary>
		void NiksClicked (object sender, DialogClickEventArgs e)
        {
			// doe niks
		}
		
		
		protected override void OnResume ()
		{
			base.OnResume ();
			
			// Contact is niet meegegeven, en dit is geen edit
			if(root != null && index == -1 && root.Visibility == ViewStates.Visible && tbxNaam.Text.Trim() == string.Empty && tbxTelefoonnummer.Text.Trim() == string.Empty)
			{
				// Runs on every resume, including the return from the picker. OnActivityResult
				// runs before OnResume, so once a contact has filled the form the empty checks
				// stop the prompt. A cancelled pick with empty fields shows it again.
				ShowDialog(CONTACT_DIALOG_ID);
			}
		}
	}
}
