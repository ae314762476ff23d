/*
 * Shows one vaccination's name and date, read-only, picked by the "index" intent extra. Values are
 * read again on every resume so edits made elsewhere appear.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MedDossier
{
    [Activity(Label = "ActivityVaccinatieView")]
    public class ActivityVaccinatieView : ActivityTemplate
    {

        private TextView txtNaam;
		private TextView txtDatum;
		private Vaccinatie record;

		private int index;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setActivity(Resource.Layout.ActivityVaccinatieView, "Vaccinatie", ActivityTemplate.ButtonType.Geen);

            txtNaam = FindViewById<TextView>(Resource.Id.txtNaam);
			txtDatum = FindViewById<TextView> (Resource.Id.txtDatum);

			index = Intent.GetIntExtra ("index", -1);
			UpdateValues ();
        }

        private void UpdateValues()
        {
			// Indexes the session list directly. The record's date text is shown exactly as
			// stored.
			record = Session.SessionDossier.Medisch.Vaccinaties[index];
			txtNaam.Text = record.Naam;
			txtDatum.Text = record.Datum;
        }

		protected override void OnResume ()
		{
			base.OnResume();
			// Refreshes after returning, since the record may have changed in the meantime.
			UpdateValues();
		}
    }
}
