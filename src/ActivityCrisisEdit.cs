/*
 * The edit form for the dossier's crisis section: instructions, contact person, crisis service, GP
 * and treater. The fields are filled from Session.SessionDossier.Crisis on create and written back
 * only when the save button is pressed, after which the activity closes. GP and treater are not
 * typed; tapping them opens ActivityArtsenSelect for a result, and the returned name goes into the
 * text view. When the "ggz" setting is "1", the crisis service shows fixed values, the GP rows are
 * hidden and a text row is shown, and SaveData leaves the stored service untouched.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;

namespace MedDossier
{
	[Activity (Label = "ActivityCrisisEdit")]			
	public class ActivityCrisisEdit : ActivityTemplate
	{
		EditText tbxCrisisHoeTeHandelen;
		EditText tbxContactpersoonNaam;
		EditText tbxContactpersoonNummer;
		EditText tbxCrisisdienstNaam;
		EditText tbxCrisisdienstNummer;
		TextView txtCrisisPersoonsgegevens;
		TextView txtCrisisBehandelaar;
		TextView txtCrisisHuisarts;
		TableRow trTekstGGZ;
		TableRow trHuisarts1;
		TableRow trHuisarts2;
		
		/// <summary>
		/// Request codes for ActivityArtsenSelect. OnActivityResult uses them to decide which text
		/// view gets the returned name. They are separate from the Constants.SELECT_* values sent
		/// as "edittype".
		/// </summary>
		const int SELECT_ARTS = 0;
		const int SELECT_BEHANDELAAR = 1;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			// Create your application here
			setActivity(Resource.Layout.Crisis_edit, "Crisis", ButtonType.Opslaan);
			
			tbxCrisisHoeTeHandelen = FindViewById<EditText>(Resource.Id.tbxCrisisHoeTeHandelen);
			tbxContactpersoonNaam = FindViewById<EditText>(Resource.Id.tbxContactpersoonNaam);
			tbxContactpersoonNummer = FindViewById<EditText>(Resource.Id.tbxContactpersoonNummer);
			tbxCrisisdienstNaam = FindViewById<EditText>(Resource.Id.tbxCrisisdienstNaam);
			tbxCrisisdienstNummer = FindViewById<EditText>(Resource.Id.tbxCrisisdienstNummer);
			txtCrisisPersoonsgegevens = FindViewById<TextView>(Resource.Id.txtCrisisDetailPersoonsgegevens);
			txtCrisisBehandelaar = FindViewById<TextView>(Resource.Id.txtCrisisDetailBehandelaar);
			txtCrisisHuisarts = FindViewById<TextView>(Resource.Id.txtCrisisDetailHuisarts);
			trTekstGGZ = FindViewById<TableRow>(Resource.Id.trCrisisDetailGGZ);
			trHuisarts1 = FindViewById<TableRow>(Resource.Id.trCrisisDetailHuisarts1);
			trHuisarts2 = FindViewById<TableRow>(Resource.Id.trCrisisDetailHuisarts2);
			

			// The header shows the person's name, or a fixed label when the name is null or empty.
			if (Session.SessionDossier.Persoonlijk.Naam != null && Session.SessionDossier.Persoonlijk.Naam != String.Empty)
			{
				txtCrisisPersoonsgegevens.Text = Session.SessionDossier.Persoonlijk.Naam;
			}
			else
			{
				txtCrisisPersoonsgegevens.Text = "Persoonlijke gegevens";
			}
			
			tbxCrisisHoeTeHandelen.Text = Session.SessionDossier.Crisis.HoeTeHandelen;
			tbxContactpersoonNaam.Text = Session.SessionDossier.Crisis.ContactNaam;
			tbxContactpersoonNummer.Text = Session.SessionDossier.Crisis.ContactNummer;
			txtCrisisBehandelaar.Text = Session.SessionDossier.Crisis.Behandelaar;
			txtCrisisHuisarts.Text = Session.SessionDossier.Crisis.Huisarts;
			
			// The setting is compared as a string with "1"; any other value, including none, takes
			// the editable branch.
			if (Utils.getInstelling(this, "ggz") == "1") {
				tbxCrisisdienstNaam.Text = "GGZ Welvenia";
				tbxCrisisdienstNummer.Text = "012-3456789";
				tbxCrisisdienstNaam.Enabled = false;
				// With the key listener null the fields take no keyboard input, so re-enabling
				// them below leaves them readable but still not typeable.
				tbxCrisisdienstNaam.KeyListener = null;
				tbxCrisisdienstNummer.Enabled = false;
				tbxCrisisdienstNummer.KeyListener = null;

				
				trTekstGGZ.Visibility = ViewStates.Visible;
				trHuisarts1.Visibility = ViewStates.Gone;
				trHuisarts2.Visibility = ViewStates.Gone;
				
				tbxCrisisdienstNaam.Enabled = true;
				tbxCrisisdienstNummer.Enabled = true;
				
				} 
				else 
				{					
				tbxCrisisdienstNaam.Text = Session.SessionDossier.Crisis.CrisisdienstNaam;
				tbxCrisisdienstNummer.Text = Session.SessionDossier.Crisis.CrisisdienstNummer;
				
				trTekstGGZ.Visibility = ViewStates.Gone;
				trHuisarts1.Visibility = ViewStates.Visible;
				trHuisarts2.Visibility = ViewStates.Visible;
			}
			
			// aanroepen dialogs
			txtCrisisPersoonsgegevens.Click += new EventHandler(txtCrisisPersoonsgegevens_Click);
			txtCrisisBehandelaar.Click += new EventHandler(txtCrisisBehandelaar_Click);
			txtCrisisHuisarts.Click += new EventHandler(txtCrisisHuisarts_Click);
			
			// eventhandler voor de opslaan knop
			btnTop.Click += new EventHandler(btnTop_Click);
		}
		
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			// Only Ok results change anything; a cancelled selection keeps the previous name.
			if (resultCode == Result.Ok && requestCode == SELECT_BEHANDELAAR)
			{
				txtCrisisBehandelaar.Text = data.GetStringExtra("result");
			}
			else if (resultCode == Result.Ok && requestCode == SELECT_ARTS)
			{
				txtCrisisHuisarts.Text = data.GetStringExtra("result");
			}
		}
		
		void txtCrisisHuisarts_Click (object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(ActivityArtsenSelect));
			// The current name is passed so the select screen can highlight it; "edittype" tells
			// that screen which extra to read.
			intent.PutExtra("huisarts", txtCrisisHuisarts.Text);
			intent.PutExtra("edittype", Constants.SELECT_HUISARTS);
			StartActivityForResult (intent, SELECT_ARTS);
		}
		
		void txtCrisisBehandelaar_Click (object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(ActivityArtsenSelect));
			intent.PutExtra("behandelaar", txtCrisisBehandelaar.Text);
			intent.PutExtra("edittype", Constants.SELECT_BEHANDELAAR);
			StartActivityForResult (intent, SELECT_BEHANDELAAR);
		}

		void txtCrisisPersoonsgegevens_Click (object sender, EventArgs e)
		{
			// Met een intent is dit ook mogelijk
			StartActivity(typeof(ActivityPersoonlijkeGegevensView));
		}
		
		void btnTop_Click(object sender, EventArgs e)
		{
			SaveData();
		}
		
		/// <summary>
		/// No field is required, and the text is stored untrimmed.
		/// </summary>
		void SaveData ()
		{
			Session.SessionDossier.Crisis.HoeTeHandelen = tbxCrisisHoeTeHandelen.Text;
			Session.SessionDossier.Crisis.ContactNaam = tbxContactpersoonNaam.Text;
			Session.SessionDossier.Crisis.ContactNummer = tbxContactpersoonNummer.Text;
			// This uses the same check as OnCreate, so the fixed service values shown in that mode
			// are never saved into the dossier.
			if (Utils.getInstelling(this, "ggz") != "1") {
				Session.SessionDossier.Crisis.CrisisdienstNaam = tbxCrisisdienstNaam.Text;
				Session.SessionDossier.Crisis.CrisisdienstNummer = tbxCrisisdienstNummer.Text;
			}
			Session.SessionDossier.Crisis.Huisarts = txtCrisisHuisarts.Text;
			Session.SessionDossier.Crisis.Behandelaar = txtCrisisBehandelaar.Text;
			
			this.Finish();
		}
	}
}
