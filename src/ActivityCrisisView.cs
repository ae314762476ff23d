/*
 * A read-only crisis overview, refilled from Session.SessionDossier on every resume so changes
 * made in ActivityCrisisEdit or the personal-data screen show up on return. Tapping the GP,
 * treater, contact person or crisis service starts a call to the matching number when one is
 * found. A right-arrow drawable marks each of these rows that has text, and the person row opens
 * ActivityPersoonlijkeGegevensView. The "ggz" setting, compared with "1", switches between a fixed
 * crisis service with the GP rows hidden and the stored service with the GP rows shown.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;

namespace MedDossier
{
	[Activity (Label = "ActivityCrisisView")]			
	public class ActivityCrisisView : ActivityTemplate
	{
		TextView txtCrisisPersoonsgegevens;
		TextView txtCrisisHoeTeHandelen;
		TextView txtCrisisBehandelaar;
		TextView txtCrisisHuisarts;
		TextView txtCrisisCrisisdienst;
		TextView txtCrisisContactpersoon;
		TableRow trTekstGGZ;
		TableRow trHuisarts1;
		TableRow trHuisarts2;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			// Create your application here
			setActivity(Resource.Layout.Crisis_view, "Crisis", ButtonType.Wijzigen);
			txtCrisisPersoonsgegevens = FindViewById<TextView>(Resource.Id.txtCrisisDetailPersoonsgegevens);
			txtCrisisHoeTeHandelen = FindViewById<TextView>(Resource.Id.txtCrisisDetailHoeTeHandelen);
			txtCrisisBehandelaar = FindViewById<TextView>(Resource.Id.txtCrisisDetailBehandelaar);
			txtCrisisHuisarts = FindViewById<TextView>(Resource.Id.txtCrisisDetailHuisarts);
			txtCrisisContactpersoon = FindViewById<TextView>(Resource.Id.txtCrisisDetailContactpersoon);
			txtCrisisCrisisdienst = FindViewById<TextView>(Resource.Id.txtCrisisDetailCrisisdienst);
			trTekstGGZ = FindViewById<TableRow>(Resource.Id.trCrisisDetailGGZ);
			trHuisarts1 = FindViewById<TableRow>(Resource.Id.trCrisisDetailHuisarts1);
			trHuisarts2 = FindViewById<TableRow>(Resource.Id.trCrisisDetailHuisarts2);
	
			// aanroepen dialogs
			txtCrisisPersoonsgegevens.Click += new EventHandler(txtCrisisPersoonsgegevens_Click);
			txtCrisisContactpersoon.Click += new EventHandler(txtCrisisContactpersoon_Click);
			txtCrisisCrisisdienst.Click += new EventHandler(txtCrisisCrisisdienst_Click);
			txtCrisisBehandelaar.Click += new EventHandler(txtCrisisBehandelaar_Click);
			txtCrisisHuisarts.Click += new EventHandler(txtCrisisHuisarts_Click);
			
			// When this activity is embedded in a parent activity, the top button gets no handler,
			// so it does not open the edit screen.
			if(!this.IsChild)
			{
				btnTop.Click += new EventHandler(btnTopCrisis_Click);
			}


		}
		
		void btnTopCrisis_Click (object sender, EventArgs e)
		{
			Intent i = new Intent();
			i.SetClass(this, typeof(ActivityCrisisEdit));
			this.StartActivity(i);
		}
		
		void txtCrisisHuisarts_Click(object sender, EventArgs e)
		{
			// The view holds only a name, so the number is found by exact name match in the
			// specialist list. If two share a name the first wins; if none matches, because it was
			// renamed or removed, the tap does nothing.
			Specialist huisarts = Session.SessionDossier.Medisch.Specialisten.FirstOrDefault(item => item.Naam == txtCrisisHuisarts.Text);
			if (huisarts != null)
			{
				Intent call_intent = new Intent(Intent.ActionCall);
				call_intent.SetData(Android.Net.Uri.Parse("tel:" + huisarts.Telefoonnummer));
				this.StartActivity(call_intent);
			}

		}
		
		void txtCrisisBehandelaar_Click (object sender, EventArgs e)
		{
			// An empty name skips the lookup; otherwise this works like the GP handler.
			if (!string.IsNullOrEmpty(txtCrisisBehandelaar.Text))
			{
				Specialist behandelaar = Session.SessionDossier.Medisch.Specialisten.FirstOrDefault(item => item.Naam == txtCrisisBehandelaar.Text);
				if (behandelaar != null)
				{
					Intent call_intent = new Intent(Intent.ActionCall);
					call_intent.SetData(Android.Net.Uri.Parse("tel:" + behandelaar.Telefoonnummer));
					this.StartActivity(call_intent);
				}
			}
		}
		
		void txtCrisisCrisisdienst_Click (object sender, EventArgs e)
		{
			// In fixed-service mode the hard-coded number is called, whatever is stored in the
			// dossier.
			if (Utils.getInstelling(this, "ggz") == "1") {
					Intent call_intent = new Intent(Intent.ActionCall);
					call_intent.SetData(Android.Net.Uri.Parse("tel:012-3456789"));
					this.StartActivity(call_intent);
			} else {
			
			// Otherwise a call is made only when a number is stored.
			if (!string.IsNullOrEmpty(Session.SessionDossier.Crisis.CrisisdienstNummer))
			{
					Intent call_intent = new Intent(Intent.ActionCall);
					call_intent.SetData(Android.Net.Uri.Parse("tel:" + Session.SessionDossier.Crisis.CrisisdienstNummer));
					this.StartActivity(call_intent);
			}
			}
		}
		
		void txtCrisisContactpersoon_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(Session.SessionDossier.Crisis.ContactNummer))
			{
				Intent call_intent = new Intent(Intent.ActionCall);
				call_intent.SetData(Android.Net.Uri.Parse("tel:" + Session.SessionDossier.Crisis.ContactNummer));
				this.StartActivity(call_intent);
			}
		}
		
		void txtCrisisPersoonsgegevens_Click (object sender, EventArgs e)
		{
			// Met een intent is dit ook mogelijk
			StartActivity(typeof(ActivityPersoonlijkeGegevensView));
		}
		
		void UpdateData ()
		{
			// Persoonsgegevens heten niet persoonsgegevens, maar hebben de naam van de persoon die is opgeslagen.
			if (Session.SessionDossier.Persoonlijk.Naam != null && Session.SessionDossier.Persoonlijk.Naam != String.Empty)
			{
				txtCrisisPersoonsgegevens.Text = Session.SessionDossier.Persoonlijk.Naam;
			}
			else
			{
				txtCrisisPersoonsgegevens.Text = "Persoonlijke gegevens";
			}
			
			// These are read fresh on each call, since the edit screen writes straight into the
			// session dossier.
			txtCrisisHoeTeHandelen.Text = Session.SessionDossier.Crisis.HoeTeHandelen;
			txtCrisisHuisarts.Text = Session.SessionDossier.Crisis.Huisarts;
			txtCrisisBehandelaar.Text = Session.SessionDossier.Crisis.Behandelaar;
			txtCrisisContactpersoon.Text = Session.SessionDossier.Crisis.ContactNaam;
			
			if (Utils.getInstelling(this, "ggz") == "1") {
				txtCrisisCrisisdienst.Text = "GGZ Welvenia";
				
				trTekstGGZ.Visibility = ViewStates.Visible;
				trHuisarts1.Visibility = ViewStates.Gone;
				trHuisarts2.Visibility = ViewStates.Gone;
				
				} else {
				txtCrisisCrisisdienst.Text = Session.SessionDossier.Crisis.CrisisdienstNaam;
				
				trTekstGGZ.Visibility = ViewStates.Gone;
				trHuisarts1.Visibility = ViewStates.Visible;
				trHuisarts2.Visibility = ViewStates.Visible;
			}
			
			// This runs after all texts are set, because setBelKnop decides from each view's
			// current text.
			setBelKnop(txtCrisisBehandelaar);
			setBelKnop(txtCrisisContactpersoon);
			setBelKnop(txtCrisisHuisarts);
			setBelKnop(txtCrisisCrisisdienst);
		}
		
		/// <summary>
		/// The argument order is left, top, right, bottom, and 0 means no drawable. Non-blank text
		/// puts the arrow on the right. Blank text removes all four, so " " shows no arrow.
		/// </summary>
		void setBelKnop (TextView txt)
		{
			if (txt.Text.Trim() != string.Empty)
			{
				txt.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.dc_arrow_right, 0);
			}
			else
			{
				txt.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);
			}
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			
			// gegevens weer laden, want deze kunnen veranderd zijn
			UpdateData();
		}
	}
}
