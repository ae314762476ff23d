/*
 * A read-only detail screen for the specialist in Session.SessionArts, with a call button and a
 * top button that opens ActivityArtsenEdit with the same "index" extra. On each resume it reads
 * the session object again, so edits show up. It closes itself when the selection is null, which
 * is how a delete in the edit screen skips past this screen.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;


namespace MedDossier
{
	[Activity (Label = "ActivityArtsenView")]			
	public class ActivityArtsenView : ActivityTemplate
	{
		TextView txtNaam;
		TextView txtSpecialisme;
		TextView txtTelefoonnummer;
		TextView txtPlaats;
		Button btnArtsBellen;
		
		Specialist arts;
		private int index;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			setActivity(Resource.Layout.Artsen_view, "Arts", ButtonType.Wijzigen);
			
			txtNaam = FindViewById<TextView>(Resource.Id.txtArtsDetailNaam);
			txtSpecialisme = FindViewById<TextView>(Resource.Id.txtArtsDetailSpecialisme);
			txtTelefoonnummer = FindViewById<TextView>(Resource.Id.txtArtsDetailTelefoonnummer);
			txtPlaats = FindViewById<TextView>(Resource.Id.txtArtsDetailPlaats);
			btnArtsBellen = FindViewById<Button>(Resource.Id.btnArtsBellen);
			
			
			// Only forwarded to the edit screen, where any value other than -1 selects edit mode.
			index = Intent.GetIntExtra("index", -1);
			UpdateValues();
			
			btnTop.Click += new EventHandler(btnTop_Click);
			btnArtsBellen.Click += new EventHandler(btnArtsBellen_Click);
				
			}
			
			void btnArtsBellen_Click (object sender, EventArgs e)
			{
				Intent call_intent = new Intent(Intent.ActionCall);
				// ActionCall places the call directly to the stored number instead of only opening
				// the dialer.
				call_intent.SetData(Android.Net.Uri.Parse("tel:" + arts.Telefoonnummer));
				this.StartActivity(call_intent);		
			}
		
		private void UpdateValues ()
		{
			// laadt de gegevens van de huidige arts
			arts = Session.SessionArts;
			
			txtNaam.Text = arts.Naam;
			txtSpecialisme.Text = arts.Specialisme;
			txtTelefoonnummer.Text = arts.Telefoonnummer;
			txtPlaats.Text = arts.Woonplaats;
		}
		
		void btnTop_Click(object sender, EventArgs e)
		{
			Intent i = new Intent();
			i.SetClass(this, typeof(ActivityArtsenEdit));
			i.PutExtra("index", index);
			this.StartActivity(i);
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			
			// The edit screen sets this to null after a delete; finishing here returns to the
			// list.
			if (Session.SessionArts == null)
			{
				Finish();
				return;
			}
			
			// values nog eens vullen, want anders geen update zichtbaar na tappen tb bewerken
			UpdateValues();
		}
	}
}
