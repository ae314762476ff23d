/*
 * Adds or edits one supplementary insurance. An "index" extra of -1 means a new record. When
 * editing, the record is the object held in Session.SessionVerzekering. Saving requires a name and
 * appends only new records. Deleting removes the record and clears the session field, so the view
 * screen closes on resume.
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
    [Activity(Label = "ActivityVerzekeringEdit")]
    public class ActivityVerzekeringEdit : ActivityTemplate
    {
		
		private EditText tbxNaam;

        private TableRow tbrVerwijderen;
        private Button btnVerwijderen;
		private AanvullendeVerzekering verzekering;

		private int index;

		/// <summary>
		/// Ids passed to ShowDialog and answered by OnCreateDialog.
		/// </summary>
		const int VERWIJDER_DIALOG_ID = 1;
		const int VERPLICHT_DIALOG_ID = 2;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
			setActivity (Resource.Layout.ActivityVerzekeringEdit, "Verzekering", ActivityTemplate.ButtonType.Opslaan);

			tbxNaam = FindViewById <EditText> (Resource.Id.tbxNaam);

            tbrVerwijderen = FindViewById<TableRow>(Resource.Id.tbrVerwijderen);
            btnVerwijderen = FindViewById<Button>(Resource.Id.btnVerwijderen);

			index = Intent.GetIntExtra("index", -1);

			if (index != -1) {
				// This is the same object held in the list, so a saved name change applies in
				// place.
				verzekering = Session.SessionVerzekering;
				tbxNaam.Text = verzekering.Naam;
				this.TopTitle = "Verzekering wijzigen";
                tbrVerwijderen.Visibility = ViewStates.Visible;
			} else {
				verzekering = new AanvullendeVerzekering ();
				// Cleared so no earlier selection stays in the session while a new record is
				// created.
				Session.SessionVerzekering = null;
                tbrVerwijderen.Visibility = ViewStates.Invisible;
			}
			
            btnVerwijderen.Click += (a, c) => { ShowDialog(VERWIJDER_DIALOG_ID); };

			this.btnTop.Click += new EventHandler (btnTop_Click);
        }

		private void btnTop_Click(object sender, EventArgs e)
		{
			SaveData ();
		}

		private void SaveData ()
		{
			if (tbxNaam.Text.Trim () == string.Empty) {
				ShowDialog (VERPLICHT_DIALOG_ID);
				return;
			}

			verzekering.Naam = tbxNaam.Text;

			// Edited records are already in the list, so only new ones are added.
			if (index == -1) {
				Session.SessionDossier.Persoonlijk.Verzekering.AanvullendeVerzekeringen.Add(verzekering);
			}

			Finish ();
		}

		protected override Dialog OnCreateDialog(int id)
		{
			switch (id) {
			case VERWIJDER_DIALOG_ID:
				var builderVerwijder = new AlertDialog.Builder(this);
				builderVerwijder.SetTitle(GetString(Resource.String.dialogConfirmDelete));
				builderVerwijder.SetMessage(GetString(Resource.String.dialogVerwijderVerzekering));
				builderVerwijder.SetPositiveButton(GetString(Resource.String.dialogYes), new EventHandler<DialogClickEventArgs>(JaVerwijderClicked));
				builderVerwijder.SetNegativeButton(GetString(Resource.String.dialogNo), new EventHandler<DialogClickEventArgs>(NiksClicked));
				return builderVerwijder.Create();
			case VERPLICHT_DIALOG_ID:
				var builderVerplicht = new AlertDialog.Builder(this);
				builderVerplicht.SetTitle(GetString(Resource.String.dialogError));
				builderVerplicht.SetMessage(GetString(Resource.String.savingError));
				builderVerplicht.SetPositiveButton(GetString(Resource.String.dialogOk), new EventHandler<DialogClickEventArgs>(NiksClicked));
				return builderVerplicht.Create();
			default:
				return null;
			}
		}

		private void JaVerwijderClicked (object sender, DialogClickEventArgs e)
		{
			if (index != -1) {
				Session.SessionDossier.Persoonlijk.Verzekering.AanvullendeVerzekeringen.Remove(verzekering);
				// With the field null, ActivityVerzekeringView finishes on its next resume instead
				// of showing a deleted entry.
				Session.SessionVerzekering = null;
			}
				
			Finish();		
		}

		private void NiksClicked (object sender, DialogClickEventArgs e)
		{	
		}
    }
}
