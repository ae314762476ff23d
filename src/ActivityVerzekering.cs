/*
 * Lists the supplementary insurances and shows the basic insurer with a call button. The top
 * button opens a blank edit screen. Tapping a list item stores that record in
 * Session.SessionVerzekering and opens the view screen, which reads the record from there. The
 * basic-insurance block and the explanation text are recomputed on each resume.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MedDossier
{

	[Activity(Label = "ActivityVerzekering")]
	public class ActivityVerzekering : ActivityTemplate
	{
		private VerzekeringListAdapter listAdapter;
		private ListView listView;

		private TableRow tbrVerzekering;
		private Button btnVerzekering;
		private TextView txtVerzekering;
		private TextView txtUitlegVerzekering;
		private TableLayout tblVerzekering;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			setActivity (Resource.Layout.ActivityLijstVerzekering, "Mijn verzekeringen", ActivityTemplate.ButtonType.Toevoegen);

			this.tbrVerzekering = FindViewById <TableRow> (Resource.Id.tbrVerzekering);
			this.btnVerzekering = FindViewById<Button> (Resource.Id.btnVerzekering);
			this.txtVerzekering = FindViewById<TextView> (Resource.Id.txtVerzekering);
			this.txtUitlegVerzekering = FindViewById<TextView>(Resource.Id.txtUitlegVerzekering);
			this.tblVerzekering = FindViewById<TableLayout> (Resource.Id.tblVerzekering);

			// btnTop is the shared title button set up by setActivity.
			this.btnTop.Click += new EventHandler (btnTop_Click);

			listAdapter = new VerzekeringListAdapter (this);
			listView = FindViewById<ListView> (Resource.Id.lstVerzekering);
			listView.Adapter = listAdapter;

			((VerzekeringListAdapter)listView.Adapter).NotifyDataSetChanged();

			listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs> (listView_ItemClick);
		}

		void btnVerzekering_Click (object sender, EventArgs e)
		{

			// ActionCall dials the number directly instead of opening the dialer, which needs the
			// CALL_PHONE permission.
			Intent callIntent = new Intent(Intent.ActionCall);
			callIntent.SetData(Android.Net.Uri.Parse ("tel:" + Session.SessionDossier.Persoonlijk.Verzekering.Telefoonnummer));
			this.StartActivity(callIntent);
		}

		void btnTop_Click (object sender, EventArgs e)
        {
			base.StartActivity (typeof(ActivityVerzekeringEdit));
        }

        void listView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
			AanvullendeVerzekering record = listAdapter.GetItemAtPosition(e.Position);
			// The view and edit screens take the record from this shared session field. The
			// position is passed only as a marker of an existing entry.
			Session.SessionVerzekering = record;

			Intent i = new Intent();
			i.SetClass (this, typeof(ActivityVerzekeringView));
			i.PutExtra ("index", e.Position);
			
			StartActivity(i);
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			tbrVerzekering.Visibility = ViewStates.Visible;
			// Removing first keeps repeated resumes from stacking handlers. Delegates to the same
			// method on the same instance compare equal, so the removal matches.
			this.btnVerzekering.Click -= new EventHandler (btnVerzekering_Click);
			this.btnVerzekering.Click += new EventHandler (btnVerzekering_Click);
			// The call row is hidden when the phone number is empty or null.
			if (Session.SessionDossier.Persoonlijk.Verzekering.Telefoonnummer == string.Empty || Session.SessionDossier.Persoonlijk.Verzekering.Telefoonnummer == null) {
				tbrVerzekering.Visibility = ViewStates.Invisible;
			} else {
				tbrVerzekering.Visibility = ViewStates.Visible;
				this.btnVerzekering.Text = "Bel " + Session.SessionDossier.Persoonlijk.Verzekering.Telefoonnummer;
			}

			this.txtVerzekering.Text = Session.SessionDossier.Persoonlijk.Verzekering.Verzekeraar;
			// The policy number is appended with a " - " separator only when insurer text is
			// already present. Example: insurer "X" with number "12" gives "X - polisnummer 12".
			if (Session.SessionDossier.Persoonlijk.Verzekering.Klantnummer != null && Session.SessionDossier.Persoonlijk.Verzekering.Klantnummer != string.Empty) {
				if (this.txtVerzekering.Text != string.Empty) {
					this.txtVerzekering.Text += " - polisnummer " + Session.SessionDossier.Persoonlijk.Verzekering.Klantnummer;
				} else {
					this.txtVerzekering.Text += "polisnummer " + Session.SessionDossier.Persoonlijk.Verzekering.Klantnummer;
				}
			}

			// The whole table hides only when both the call row and the insurer text are empty.
			if (tbrVerzekering.Visibility == ViewStates.Invisible && this.txtVerzekering.Text == string.Empty) {
				this.tblVerzekering.Visibility = ViewStates.Invisible;
			} else {
				this.tblVerzekering.Visibility = ViewStates.Visible;
			}

			// The explanation text shows only when the supplementary list is empty.
			if (Session.SessionDossier.Persoonlijk.Verzekering.AanvullendeVerzekeringen.Count == 0) {
				this.txtUitlegVerzekering.Visibility = ViewStates.Visible;	
			} else {
				this.txtUitlegVerzekering.Visibility = ViewStates.Invisible;	
			}

			// Refreshes the list so additions or deletions from the edit screen appear.
			RunOnUiThread(() => {

				this.listAdapter.NotifyDataSetChanged();

			});

		}

	}
}
