/*
 * Creates or edits one MiniDossier entry: its title, description, date and a gallery of photo
 * thumbnails. The "index" extra only signals the mode. When editing, the item comes from
 * Session.SessionMiniDossier, and a new item is placed there at once. Photos are taken with the
 * camera app through TakePicture and OnActivityResult, which writes a thumbnail to the personal
 * folder and adds its file name to the item's Fotos straight away. SaveData checks the title,
 * copies the fields and appends new items to the dossier list. The delete dialog removes an
 * existing item and clears the session item.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Database;
using Android.Provider;
using Android.Media;
using System.IO;
using System.Collections.Generic;

namespace MedDossier
{
	[Activity (Label = "ActivityMedischDossierEdit")]			
	public class ActivityMedischDossierEdit : ActivityTemplate
	{
		EditText tbxTitel;
		EditText tbxOmschrijving;
		
		Gallery galFotos;
		
		TextView txtDatum;
		Button btnDatepicker;
	
		DateTime date;
	
		TableRow tbrVerwijderen;	
		Button btnVerwijderen;		
		Button btnFoto;
		
		MiniDossier dossieritem;
		int index;
		
		/// <summary>
		/// Text form of the URI the camera was asked to write to. OnActivityResult resolves it to a
		/// file path.
		/// </summary>
		string _imageUri;
	
		// DATE_DIALOG_ID is a unique number that we can use to refer to our dialog later 
		const int DATE_DIALOG_ID = 0;
		const int CAPTURE_PHOTO=1;
		const int CONFIRMATION_DIALOG_ID = 2;
		const int VERPLICHT_DIALOG_ID = 3;
		
		/// <summary>
		/// Path of the last captured photo. While it is still empty, OnActivityResult may look up
		/// the newest image in MediaStore.
		/// </summary>
		String pathfoto = string.Empty;
	
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			setActivity(Resource.Layout.medischdossieredit, "Dossier-item", ActivityTemplate.ButtonType.Opslaan);	
			
			// get our objects
			txtDatum = FindViewById <TextView> (Resource.Id.txtDatum);
			tbxTitel = FindViewById <EditText>(Resource.Id.tbxTitel);
			tbxOmschrijving = FindViewById <EditText>(Resource.Id.tbxOmschrijving);
			tbrVerwijderen = FindViewById<TableRow> (Resource.Id.tblVerwijderen);
		
			galFotos = FindViewById<Gallery> (Resource.Id.gallery);
				
			btnDatepicker = FindViewById <Button> (Resource.Id.btnDatepicker);
			btnVerwijderen = FindViewById <Button> (Resource.Id.btnVerwijderen);
			btnFoto = FindViewById <Button> (Resource.Id.btnFoto);

			// find our index and we'll use it to refine our data
			index = this.Intent.GetIntExtra("index", -1);
				
			// if we have an index, grab the data to refine our record
			if (index != -1) {
				// Edits happen on the shared session object itself, so changes reach the dossier
				// list without re-insertion.
				dossieritem = Session.SessionMiniDossier;
	
				tbxOmschrijving.Text = dossieritem.Omschrijving;
				tbxTitel.Text = dossieritem.Titel;
				txtDatum.Text = dossieritem.Datum;
				TopTitle = "Dossier-item wijzigen";
				tbrVerwijderen.Visibility = ViewStates.Visible;
				
				date = DateTime.Parse(dossieritem.Datum);
			}
			else {
				dossieritem = new MiniDossier();
				// Set at once so the session holds the item being filled. It joins the dossier
				// list only in SaveData.
				Session.SessionMiniDossier = dossieritem;
				date = DateTime.Today;
				tbrVerwijderen.Visibility = ViewStates.Invisible;
			}
	
			// add a click listener to the button
			btnDatepicker.Click += delegate {
				ShowDialog(DATE_DIALOG_ID);
			};
	
			btnFoto.Click += btnFoto_Click;

			btnVerwijderen.Click += delegate {
				ShowDialog(CONFIRMATION_DIALOG_ID);
			};
	
			btnTop.Click += btnTop_Click;
			
			// Items without a photo list get an empty one. It must exist before the gallery is
			// bound and before OnActivityResult adds to it.
			if (dossieritem.Fotos == null) {
				dossieritem.Fotos = new List<string>();
			}
			Utils.toonFotos(this, galFotos, dossieritem.Fotos, "medischdossier", true);
			
			// display the current date
			UpdateDisplay();
		}
		
		void btnTop_Click (object sender, EventArgs e) {
			SaveData();
		}
		
		void btnFoto_Click (object sender, EventArgs e) {
			TakePicture();
		}

		public void TakePicture ()
		{
			var uri = Utils.GetUri(this);
			_imageUri = uri.ToString ();
			var intent = new Intent (MediaStore.ActionImageCapture);
			// ExtraOutput asks the camera app to write the full image to this URI instead of
			// returning it in the result data.
			intent.PutExtra(MediaStore.ExtraOutput, uri);
			StartActivityForResult (intent, CAPTURE_PHOTO);				
		}
		
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			if ((resultCode == Result.Ok) && requestCode == CAPTURE_PHOTO) {
				// if _imageUri is null, then the data was returned with the callback, try to retrieve the last image
				if (_imageUri == null && pathfoto == string.Empty) {
					ContentResolver cr = ContentResolver;
					string[] projection = { MediaStore.Images.Media.InterfaceConsts.Id, MediaStore.Images.Media.InterfaceConsts.DateAdded };
	                
					ICursor cur = cr.Query(MediaStore.Images.Media.ExternalContentUri,
										   projection, // Which columns to return
			             				   null,       // Which rows to return (all rows)
			             				   null,       // Selection arguments (none)
			             				   // Ordering
			             	projection[1] + " DESC");
	                
					Log ("Aantal : " + cur.Count);
	                
					if (cur.MoveToFirst()) {
						// Builds a content URI from the id in column 0, which is the first
						// projected column.
						string imageLocation = "content://media/external/images/media/" + cur.GetInt(0);
						var uri = Android.Net.Uri.Parse (imageLocation);
						_imageUri = uri.ToString();
					}
					cur.Close();
				}
				
				pathfoto = Utils.getRealPathFromURI(this, Android.Net.Uri.Parse (_imageUri));
					
				// now we resize and create a thumbnail:
				String[] pieces = pathfoto.Split ('/');
				// The last path segment is the file name. For example ".../DCIM/IMG_1.jpg" gives
				// "IMG_1.jpg", which becomes "IMG_1_thumb.jpg" on the next line.
				String fileFilename = pieces[(pieces.Length-1)];
				                
				// Replace rewrites every ".jpg" in the name. A name without it keeps its original
				// form.
				var imageThumbFilename = fileFilename.Replace (".jpg", "_thumb.jpg");
				Utils.createThumbnail(pathfoto, Path.Combine(Utils.PersonalFolder(), imageThumbFilename), 800, 480);

				// Only the thumbnail's file name is added, without its folder. The photo list
				// changes at once, even if the form is later left without saving.
				dossieritem.Fotos.Add(imageThumbFilename);
				
				((FotoListAdapter)galFotos.Adapter).NotifyDataSetChanged();
			}
		}
		
		void SaveData () {
			// A blank or whitespace-only title blocks saving and shows the warning dialog instead.
			if (tbxTitel.Text.Trim() == String.Empty) {
				ShowDialog(VERPLICHT_DIALOG_ID);
				return;
			}
			
			dossieritem.Titel = tbxTitel.Text;
			dossieritem.Datum = txtDatum.Text;
			dossieritem.Omschrijving = tbxOmschrijving.Text;

			// Here index serves only as a new-or-existing flag. The item itself is the session
			// object.
			if (index == -1) {
				Session.SessionDossier.Medisch.MiniDossier.Add(dossieritem);
			}
			
			Finish();
		}

		// updates the date in the TextView
		void UpdateDisplay ()
		{
			// Format "d" gives the culture's short date, which OnCreate parses back for an
			// existing item.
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
				// DatePickerDialog takes a zero-based month, so December (Month 12) is passed as
				// 11.
				return new DatePickerDialog (this, OnDateSet, date.Year, date.Month - 1, date.Day);
			case CONFIRMATION_DIALOG_ID:
					
				// Build the dialog
				AlertDialog.Builder builder = new AlertDialog.Builder (this);
				builder.SetTitle ("Verwijderen");
				builder.SetMessage ("Wilt u dit dossier-item verwijderen?");
				
				builder.SetPositiveButton ("Ja", OkClicked);
				builder.SetNegativeButton ("Nee", NiksClicked);
				
				return builder.Create ();
			case VERPLICHT_DIALOG_ID:
				AlertDialog.Builder builderv = new AlertDialog.Builder (this);
				builderv.SetTitle (GetString(Resource.String.alert_dialog_attention));
				builderv.SetMessage (GetString(Resource.String.alert_dialog_dossieritem_notvalid));
				
				builderv.SetPositiveButton (GetString (Resource.String.ok), NiksClicked);
				
				return builderv.Create ();
			}
			return null;
		}
		
		private void OkClicked (object sender, DialogClickEventArgs e) {
			if (index != -1) {
				// Clearing the session item makes ActivityMedischDossierView close itself on
				// resume, because it finishes when no item is set.
				Session.SessionDossier.Medisch.MiniDossier.Remove(dossieritem);
				Session.SessionMiniDossier = null;
			}
			Finish();
		}
		
		private void NiksClicked (object sender, DialogClickEventArgs e) {
		}

		protected override void OnResume ()
		{
			base.OnResume ();
		}
	}
}
