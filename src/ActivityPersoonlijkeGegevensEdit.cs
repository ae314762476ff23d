/*
 * Edits the personal, address, insurance and body data of the session dossier, plus two ID photos.
 * OnCreate fills every field from Session.SessionDossier, and the save button copies them all back
 * in SaveData before closing. Birth date and sex are chosen through managed dialogs. The date is
 * kept in date, and the sex position is kept in txtGeslacht.ContentDescription. Tapping an empty
 * photo slot starts the camera with a request code that encodes the slot. OnActivityResult then
 * stores a resized copy in the personal folder and writes its file name into the dossier at once.
 * Tapping a filled slot opens ActivityFoto instead. OnResume redraws both photo slots.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Google.Analytics.Tracking;
using Android.Database.Sqlite;
using Android.Provider; 

namespace MedDossier
{
	[Activity (Label = "ActivityPersoonlijkeGegevensEdit")]			
	public class ActivityPersoonlijkeGegevensEdit : ActivityTemplate
	{
		EditText tbxNaam;
		TextView txtGeboortedatum;
		TextView txtGeslacht;
		EditText tbxLengte;
		EditText tbxGewicht;
		EditText tbxTelefoonnummer;

		EditText tbxAdres;
		EditText tbxPostcode;
		EditText tbxPlaats;

		EditText tbxBSN;
		ImageView imgID1;
		ImageView imgID2;

		EditText tbxVerzekeraar;
		EditText tbxPolisnummer;
		EditText tbxVerzekeraarTelefoonnummer;

		Button btnDatepicker;
		Button btnGeslachtpicker;

		/// <summary>
		/// Backs the date picker; it holds the parsed stored birth date, or today when that text
		/// cannot be parsed.
		/// </summary>
		DateTime date;
		
		const int DATE_DIALOG_ID = 0;
		const int RADIO_DIALOG_ID = 1;
		/// <summary>
		/// Camera request codes are this value plus the photo slot, so slot 1 uses 3 and slot 2
		/// uses 4; OnActivityResult subtracts it again to find the slot.
		/// </summary>
		const int CAPTURE_PHOTO = 2;

		/// <summary>
		/// The URI the camera was told to write to, set in TakePicture and read back in
		/// OnActivityResult.
		/// </summary>
		String _imageUri;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			setActivity (Resource.Layout.PersoonlijkeGegevensEdit, "Persoonlijke gegevens",ButtonType.Opslaan);

			txtGeboortedatum = FindViewById<TextView>(Resource.Id.txtGeboortedatum);
			txtGeslacht = FindViewById<TextView>(Resource.Id.txtGeslacht);
			
			tbxNaam = FindViewById<EditText>(Resource.Id.txtNaam);
			tbxLengte = FindViewById<EditText>(Resource.Id.tbxLengte);
			tbxGewicht = FindViewById<EditText>(Resource.Id.tbxGewicht);
			tbxTelefoonnummer = FindViewById<EditText>(Resource.Id.tbxTelefoonnummer);

			tbxAdres = FindViewById<EditText>(Resource.Id.tbxAdres);
			tbxPostcode = FindViewById<EditText>(Resource.Id.tbxPostcode);
			tbxPlaats = FindViewById<EditText>(Resource.Id.tbxPlaats);

			tbxBSN = FindViewById<EditText>(Resource.Id.tbxBSN);
			imgID1 = FindViewById<ImageView> (Resource.Id.imgID1);
			imgID2 = FindViewById<ImageView> (Resource.Id.imgID2);

			tbxVerzekeraar = FindViewById<EditText>(Resource.Id.tbxVerzekeraar);
			tbxVerzekeraarTelefoonnummer = FindViewById<EditText>(Resource.Id.tbxVerzekeringsTelefoon);
			tbxPolisnummer = FindViewById<EditText>(Resource.Id.tbxPolisnummer);

			btnDatepicker = FindViewById<Button> (Resource.Id.btnDatepicker);
			btnGeslachtpicker = FindViewById<Button> (Resource.Id.btnGeslachtpicker);
			
			btnTop.Click += new EventHandler (btnTop_Click);
			
			// Datepicker & geslachtpicker knoppen toevoegen
			btnDatepicker.Click += (a, c) => ShowDialog(DATE_DIALOG_ID);
			btnGeslachtpicker.Click += (a, c) => ShowDialog(RADIO_DIALOG_ID);

			//Foto's
			imgID1.Click += imgID1_Click;
			imgID2.Click += imgID2_Click;
			
			//Waardes bij openen formulier
			tbxNaam.Text = Session.SessionDossier.Persoonlijk.Naam;
			Utils.setArrayWaarde(Resource.Array.Geslacht, Session.SessionDossier.Persoonlijk.Geslacht, txtGeslacht, this);
			txtGeboortedatum.Text = Session.SessionDossier.Persoonlijk.GeboorteDatum;
			tbxLengte.Text = Session.SessionDossier.Medisch.Lengte;
			tbxGewicht.Text = Session.SessionDossier.Medisch.Gewicht;
			tbxTelefoonnummer.Text = Session.SessionDossier.Persoonlijk.Telefoonnummer;

			tbxAdres.Text = Session.SessionDossier.Persoonlijk.Adres.Adres;
			tbxPostcode.Text = Session.SessionDossier.Persoonlijk.Adres.Postcode;
			tbxPlaats.Text = Session.SessionDossier.Persoonlijk.Adres.Woonplaats;

			tbxBSN.Text = Session.SessionDossier.Persoonlijk.BurgerServiceNummer;
			tbxVerzekeraar.Text = Session.SessionDossier.Persoonlijk.Verzekering.Verzekeraar;
			tbxPolisnummer.Text = Session.SessionDossier.Persoonlijk.Verzekering.Klantnummer;
			tbxVerzekeraarTelefoonnummer.Text = Session.SessionDossier.Persoonlijk.Verzekering.Telefoonnummer;
			
			// If the stored text parses, it is shown again in short date format; otherwise the
			// field keeps the stored text and the picker opens on today's date.
			try {
				date = DateTime.Parse (Session.SessionDossier.Persoonlijk.GeboorteDatum);
				// Display the stored date
				UpdateDisplay ();
			} catch (Exception e) {
				date = DateTime.Now;
			}
		}
		
		private void imgID2_Click(object sender, EventArgs e){

			// A null or empty file name means the slot is empty, so a photo is taken; otherwise
			// the existing photo opens in ActivityFoto with its file name, the slot tag "id2" and
			// index 0.
			if(Session.SessionDossier.Persoonlijk.Paspoort.Foto2 == string.Empty || Session.SessionDossier.Persoonlijk.Paspoort.Foto2 == null){

				TakePicture (2);

			}else{ // toon de foto
				Intent intent = new Intent ();
				intent.SetClass (this, typeof(ActivityFoto));
				intent.PutExtra ("foto_file", Session.SessionDossier.Persoonlijk.Paspoort.Foto2);
				// te wissen foto naar verwijderlijst brengen..
				intent.PutExtra ("foto_class", "id2");
				intent.PutExtra ("foto_index", 0);
				StartActivity (intent);
			}

		}
		
		/// <summary>
		/// Same flow as imgID2_Click, for the first ID photo and tagged "id1".
		/// </summary>
		private void imgID1_Click(object sender, EventArgs e){
			if(Session.SessionDossier.Persoonlijk.Paspoort.Foto1 == string.Empty || Session.SessionDossier.Persoonlijk.Paspoort.Foto1 == null){
				TakePicture (1);
			}else{ // toon de foto
				Intent intent = new Intent ();
				intent.SetClass (this, typeof(ActivityFoto));
				intent.PutExtra ("foto_file", Session.SessionDossier.Persoonlijk.Paspoort.Foto1);
				// te wissen foto naar verwijderlijst brengen..
				intent.PutExtra ("foto_class", "id1");
				intent.PutExtra ("foto_index", 0);
				StartActivity (intent);
			}
		}

		public void TakePicture(int pass_id){
			// The target URI is kept in _imageUri because the result handler finds the photo from
			// there rather than from the returned intent.
			Android.Net.Uri target_uri = Utils.GetUri (this);
			_imageUri = target_uri.ToString();
			
			Intent photo_intent = new Intent (Android.Provider.MediaStore.ActionImageCapture);
			photo_intent.PutExtra (Android.Provider.MediaStore.ExtraOutput, target_uri);
			StartActivityForResult(photo_intent, CAPTURE_PHOTO + pass_id);
		}
		
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			// Cancelled captures and any other request codes leave the session untouched.
			if (resultCode == Result.Ok) {
				// Store a resized copy of the image.
				// Loading the full sized image will consume to much memory 
				// and cause the application to crash.
				if (requestCode == CAPTURE_PHOTO + 1 || requestCode == CAPTURE_PHOTO + 2 ) { 
					string filePath = Utils.getRealPathFromURI (this , Android.Net.Uri.Parse (_imageUri));
					string[] arrpath = filePath.Split ('/');
					// Only the last path segment is kept; for example, requestCode 3 with a
					// capture named IMG_5.jpg gives IMG_5_id1.jpg.
					string file_name = arrpath[arrpath.Length - 1];
					
					string new_filename = file_name.Replace(".jpg", "_id" + (requestCode - CAPTURE_PHOTO) + ".jpg");
					
					// A copy sized with 800 and 480 goes into the personal folder, and the session
					// stores just its file name, which toonFotos joins with that folder again.
					Utils.createThumbnail(filePath, System.IO.Path.Combine(Utils.PersonalFolder(), new_filename), 800, 480);
					
					// The photo name is written into the session here, not in SaveData, so it
					// stays even if the screen is left without saving.
					if(requestCode - CAPTURE_PHOTO == 1){ // ID 1
						Session.SessionDossier.Persoonlijk.Paspoort.Foto1 = new_filename;
					} else { // ID 2
						Session.SessionDossier.Persoonlijk.Paspoort.Foto2 = new_filename;
					}
					
					toonFotos();
					
				}
			}
		}

		void SaveData ()
		{
			// Copies every field back into the session dossier; Geslacht takes the
			// ContentDescription position text, not the displayed label.
			Session.SessionDossier.Persoonlijk.Naam = tbxNaam.Text;
			Session.SessionDossier.Persoonlijk.GeboorteDatum = txtGeboortedatum.Text;

			Session.SessionDossier.Persoonlijk.Geslacht = txtGeslacht.ContentDescription;
			Session.SessionDossier.Medisch.Lengte = tbxLengte.Text;
			Session.SessionDossier.Medisch.Gewicht = tbxGewicht.Text;
			Session.SessionDossier.Persoonlijk.Telefoonnummer = tbxTelefoonnummer.Text;

			Session.SessionDossier.Persoonlijk.Adres.Adres = tbxAdres.Text;
			Session.SessionDossier.Persoonlijk.Adres.Postcode = tbxPostcode.Text;
			Session.SessionDossier.Persoonlijk.Adres.Woonplaats = tbxPlaats.Text;

			Session.SessionDossier.Persoonlijk.BurgerServiceNummer = tbxBSN.Text;
			Session.SessionDossier.Persoonlijk.Verzekering.Verzekeraar = tbxVerzekeraar.Text;
			Session.SessionDossier.Persoonlijk.Verzekering.Klantnummer = tbxPolisnummer.Text;
			Session.SessionDossier.Persoonlijk.Verzekering.Telefoonnummer = tbxVerzekeraarTelefoonnummer.Text;

		}
		
		private void btnTop_Click (object sender, EventArgs e)
		{
			SaveData ();
			Finish ();
		}
		
		// Update the current display to show the selected date
		private void UpdateDisplay ()
		{
			// "d" is the current culture's short date pattern, so the text follows the device
			// locale.
			txtGeboortedatum.Text = date.ToString ("d");
		}
		
		// Called when the user selects a new date
		void OnDateSet (object sender, DatePickerDialog.DateSetEventArgs e)
		{
			date = e.Date;
			UpdateDisplay ();
		}
		
		// Defines the AlertDialog that pops up to allow user to change date
		protected override Dialog OnCreateDialog (int id)
		{
			switch (id) {
			case DATE_DIALOG_ID:
				// DateTime months run 1 to 12 while the dialog expects 0 to 11, hence Month - 1;
				// e.g. a March date opens with month 2.
				return new DatePickerDialog (this, OnDateSet, date.Year, date.Month - 1, date.Day);

			case RADIO_DIALOG_ID:
				AlertDialog.Builder geslachtDialogBuilder = new AlertDialog.Builder (this);
				geslachtDialogBuilder.SetTitle("Geslacht");
				// Android builds this dialog only the first time the id is shown and reuses it, so
				// the checked item reflects ContentDescription at that first showing.
				geslachtDialogBuilder.SetSingleChoiceItems(Resource.Array.Geslacht, Convert.ToInt32(txtGeslacht.ContentDescription), ListClicked);
				geslachtDialogBuilder.SetPositiveButton ("Selecteer", NiksClicked);
				return geslachtDialogBuilder.Create ();
			}
			return null;
		}

		void NiksClicked (object sender, DialogClickEventArgs e) { }

		void ListClicked (object sender, DialogClickEventArgs e) {
			string[] geslachten = Resources.GetStringArray(Resource.Array.Geslacht);
			txtGeslacht.Text = geslachten[e.Which];
			// ContentDescription keeps the chosen position as text, e.g. "1", for SaveData and as
			// the dialog's checked item.
			txtGeslacht.ContentDescription = e.Which.ToString();
		}

		private void toonFotos(){
			// An empty slot shows the noimage drawable; a filled slot is decoded from the personal
			// folder and cut to a 250 by 150 thumbnail.
			if(Session.SessionDossier.Persoonlijk.Paspoort.Foto1 == string.Empty || Session.SessionDossier.Persoonlijk.Paspoort.Foto1 == null){
				// toon de noimage an drwable                
				imgID1.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.noimage));
			}else{
				Bitmap bitmap = BitmapFactory.DecodeFile( System.IO.Path.Combine( Utils.PersonalFolder(), Session.SessionDossier.Persoonlijk.Paspoort.Foto1 ) );
				Bitmap bitmapScaled = ThumbnailUtils.ExtractThumbnail(bitmap, 250, 150);
				imgID1.SetImageBitmap(bitmapScaled);
				imgID1.DrawingCacheEnabled = true;
				imgID1.SetScaleType(ImageView.ScaleType.FitXy);
				
				bitmap?.Dispose();
				bitmapScaled?.Dispose ();
			}
			
			if(Session.SessionDossier.Persoonlijk.Paspoort.Foto2 == string.Empty || Session.SessionDossier.Persoonlijk.Paspoort.Foto2 == null){
				// toon de noimage an drwable                
				imgID2.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.noimage));
			}else{
				Bitmap bitmap = BitmapFactory.DecodeFile( System.IO.Path.Combine( Utils.PersonalFolder(), Session.SessionDossier.Persoonlijk.Paspoort.Foto2 ) );
				Bitmap bitmapScaled = ThumbnailUtils.ExtractThumbnail(bitmap, 250, 150);
				imgID2.SetImageBitmap(bitmapScaled);
				imgID2.DrawingCacheEnabled = true;
				imgID2.SetScaleType(ImageView.ScaleType.FitXy);
				
				bitmap?.Dispose();
				bitmapScaled?.Dispose ();
			}
		}
		protected override void OnResume ()
		{
			base.OnResume ();
			// Redraws both photo slots each time the screen returns, including after the camera
			// result and after ActivityFoto.
			toonFotos ();
		}
	}
}
