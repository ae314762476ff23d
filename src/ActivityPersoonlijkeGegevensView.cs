/*
 * Shows the personal part of the session dossier read-only, plus two ID photos. UpdateData copies
 * the text fields from Session.SessionDossier. toonFotos loads each stored photo file from
 * Utils.PersonalFolder() as a thumbnail, or falls back to a placeholder drawable. Both run in
 * OnCreate and again in OnResume, so edits made in ActivityPersoonlijkeGegevensEdit or
 * ActivityFoto appear on return. Tapping a photo opens ActivityFoto for it, but only when a file
 * name is stored.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views.Animations;
using Android.Views;
using Android.Net;
using Android.Media;


using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using Android.Graphics;

namespace MedDossier
{
	[Activity(Label = "ActivityPersoonlijkeGegevensEdit")]			
	public class ActivityPersoonlijkeGegevensView : ActivityTemplate
	{
		/// <summary>
		/// Text views are bound in OnCreate and filled by UpdateData.
		/// </summary>
		private TextView txtPersoonlijkeGegevensNaam;
		private TextView txtPersoonlijkeGegevensGeboorteDatum;
		private TextView txtPersoonlijkeGegevensGeslacht;
		private TextView txtPersoonlijkeGegevensLengte;
		private TextView txtPersoonlijkeGegevensGewicht;
		private TextView txtPersoonlijkeGegevensTelefoonnummer;
		private TextView txtPersoonlijkeGegevensAdres;
		private TextView txtPersoonlijkeGegevensPostcode;
		private TextView txtPersoonlijkeGegevensPlaats;
		private TextView txtPersoonlijkeGegevensBSN;
		/// <summary>
		/// imgID1 and imgID2 show Paspoort.Foto1 and Foto2, and tapping one opens that photo in
		/// ActivityFoto.
		/// </summary>
		private ImageView imgID1;
		private ImageView imgID2;
		private TextView txtPersoonlijkeGegevensVerzekeraar;
		private TextView txtPersoonlijkeGegevensPolisnummer;
		private TextView txtPersoonlijkeGegevensTelefoonnummerVerzekeraar;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			setActivity(Resource.Layout.PersoonlijeGegevens, "Persoonlijke gegevens", ActivityTemplate.ButtonType.Wijzigen);
            
			txtPersoonlijkeGegevensGeboorteDatum = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensGeboorteDatum);
			txtPersoonlijkeGegevensGeslacht = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensGeslacht);
			txtPersoonlijkeGegevensNaam = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensNaam);
			txtPersoonlijkeGegevensLengte = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensLengte);
			txtPersoonlijkeGegevensGewicht = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensGewicht);
			txtPersoonlijkeGegevensTelefoonnummer = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensTelefoonnummer);
			txtPersoonlijkeGegevensAdres = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensAdres);
			txtPersoonlijkeGegevensPostcode = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensPostcode);
			txtPersoonlijkeGegevensPlaats = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensPlaats);
			txtPersoonlijkeGegevensBSN = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensBSN);
			imgID1 = FindViewById<ImageView>(Resource.Id.imgID1);
			imgID2 = FindViewById<ImageView>(Resource.Id.imgID2);
			txtPersoonlijkeGegevensVerzekeraar = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensVerzekeraar);
			txtPersoonlijkeGegevensPolisnummer = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensPolisnummer);
			txtPersoonlijkeGegevensTelefoonnummerVerzekeraar = FindViewById<TextView>(Resource.Id.txtPersoonlijkeGegevensTelefoonnummerVerzekeraar);
			
			toonFotos();
			UpdateData();

			// The top button is Wijzigen and opens the edit screen.
			btnTop.Click += new EventHandler(btnTop_Click);
			
			imgID1.Click += new EventHandler(imgID1_Click);
			imgID2.Click += new EventHandler(imgID2_Click);
			
		}
		
		 void imgID2_Click (object sender, EventArgs e)
        {
			// Same test as string.IsNullOrEmpty. With no stored file there is nothing to open, so
			// only a log line is written.
			if (Session.SessionDossier.Persoonlijk.Paspoort.Foto2 == string.Empty || Session.SessionDossier.Persoonlijk.Paspoort.Foto2 == null)
			{
				Log("Geen foto");
				
				return;
			}
	
			Intent intent = new Intent ();
			intent.SetClass (this, typeof (ActivityFoto));
			// ActivityFoto receives the stored file name, the tag "id2" and -1 as foto_index.
			intent.PutExtra ("foto_file", Session.SessionDossier.Persoonlijk.Paspoort.Foto2);
			intent.PutExtra ("foto_class", "id2");
			intent.PutExtra ("foto_index", -1);
			
			StartActivity (intent);

        }
		
	    void imgID1_Click (object sender, EventArgs e)
        {
			if (Session.SessionDossier.Persoonlijk.Paspoort.Foto1 == string.Empty || Session.SessionDossier.Persoonlijk.Paspoort.Foto1 == null)
			{
				Log("Geen foto");
				
				return;
			}
			
			Intent intent = new Intent ();
			intent.SetClass (this, typeof (ActivityFoto));
			// Same as imgID2_Click, but with Foto1 and the tag "id1".
			intent.PutExtra ("foto_file", Session.SessionDossier.Persoonlijk.Paspoort.Foto1);
			intent.PutExtra ("foto_class", "id1");
			intent.PutExtra ("foto_index", -1);
			
			StartActivity (intent);
        }
		
		void UpdateData()
		{
	        txtPersoonlijkeGegevensNaam.Text = Session.SessionDossier.Persoonlijk.Naam;
	        txtPersoonlijkeGegevensGeboorteDatum.Text = Session.SessionDossier.Persoonlijk.GeboorteDatum;
	        // Gender is a stored value that Utils.setArrayWaarde renders against the Geslacht
	        // array resource.
	        Utils.setArrayWaarde(Resource.Array.Geslacht, Session.SessionDossier.Persoonlijk.Geslacht, txtPersoonlijkeGegevensGeslacht, this);
	        // Length and weight are read from the medical part of the dossier, not the personal
	        // part.
	        txtPersoonlijkeGegevensLengte.Text = Session.SessionDossier.Medisch.Lengte;
	        txtPersoonlijkeGegevensGewicht.Text = Session.SessionDossier.Medisch.Gewicht;
	        txtPersoonlijkeGegevensTelefoonnummer.Text = Session.SessionDossier.Persoonlijk.Telefoonnummer;
	        // Address, postcode and town come from the nested Adres object.
	        txtPersoonlijkeGegevensAdres.Text = Session.SessionDossier.Persoonlijk.Adres.Adres;
	        txtPersoonlijkeGegevensPostcode.Text = Session.SessionDossier.Persoonlijk.Adres.Postcode;
	        txtPersoonlijkeGegevensPlaats.Text = Session.SessionDossier.Persoonlijk.Adres.Woonplaats;
	        txtPersoonlijkeGegevensBSN.Text = Session.SessionDossier.Persoonlijk.BurgerServiceNummer;
			txtPersoonlijkeGegevensVerzekeraar.Text = Session.SessionDossier.Persoonlijk.Verzekering.Verzekeraar;
			// The policy number field is filled from Verzekering.Klantnummer.
			txtPersoonlijkeGegevensPolisnummer.Text = Session.SessionDossier.Persoonlijk.Verzekering.Klantnummer;
			txtPersoonlijkeGegevensTelefoonnummerVerzekeraar.Text = Session.SessionDossier.Persoonlijk.Verzekering.Telefoonnummer;
		}
		
		void btnTop_Click (object sender, EventArgs e)
		{
			Intent intent = new Intent ();
			intent.SetClass (this, typeof (ActivityPersoonlijkeGegevensEdit));
			StartActivity (intent);		
		}
        
		/// <summary>
		/// Handles each of the two ID photos the same way: a placeholder when no file name is
		/// stored, otherwise the file under Utils.PersonalFolder() reduced to a 250 by 150
		/// thumbnail.
		/// </summary>
		void toonFotos()
		{
            
			
			//ID1
			if (Session.SessionDossier.Persoonlijk.Paspoort.Foto1 == string.Empty || Session.SessionDossier.Persoonlijk.Paspoort.Foto1 == null)
			{
				// Placeholder drawable for an ID photo that has not been stored.
				imgID1.SetImageDrawable (this.Resources.GetDrawable (Resource.Drawable.foto));
			}
			else
			{
                // The stored name is relative, and Path.Combine puts it under
                // Utils.PersonalFolder(). DecodeFile returns null when the file is missing or is
                // not an image.
                var largeBitmap = BitmapFactory.DecodeFile(System.IO.Path.Combine(Utils.PersonalFolder(), Session.SessionDossier.Persoonlijk.Paspoort.Foto1));
                // ExtractThumbnail scales and centre-crops the bitmap to exactly 250 by 150
                // pixels.
                var smallBitmap = ThumbnailUtils.ExtractThumbnail(largeBitmap, 250, 150);
				
				imgID1.SetImageBitmap (smallBitmap);
				
				imgID1.DrawingCacheEnabled = true;
        		// FitXy stretches the thumbnail to the view's bounds without keeping its aspect
        		// ratio.
        		imgID1.SetScaleType (ImageView.ScaleType.FitXy);
				
				
                // The null-conditional call skips Dispose when a bitmap is null.
                largeBitmap?.Dispose();
                smallBitmap?.Dispose();
			}
			
			//ID2
			if (Session.SessionDossier.Persoonlijk.Paspoort.Foto2 == string.Empty || Session.SessionDossier.Persoonlijk.Paspoort.Foto2 == null)
			{
				imgID2.SetImageDrawable (this.Resources.GetDrawable (Resource.Drawable.foto));
			}
			else
			{
                // Same steps as for Foto1, applied to Foto2 and imgID2.
                var largeBitmap = BitmapFactory.DecodeFile(System.IO.Path.Combine(Utils.PersonalFolder(), Session.SessionDossier.Persoonlijk.Paspoort.Foto2));
                var smallBitmap = ThumbnailUtils.ExtractThumbnail(largeBitmap, 250, 150);
				
				imgID2.SetImageBitmap (smallBitmap);
				
				imgID2.DrawingCacheEnabled = true;
        		imgID2.SetScaleType (ImageView.ScaleType.FitXy);
				
                largeBitmap?.Dispose();
                smallBitmap?.Dispose();
			}
		}
        /// <summary>
        /// Refreshes after returning from the edit or photo screens. It also runs right after
        /// OnCreate on first start.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
			
			UpdateData();
			
			toonFotos();
			
			Log("OnResume: UpdataData()");

            
        }
	}
}
