/*
 * Shows one aid entry from the session dossier's medical aids list, read-only. The entry is picked
 * by the "index" intent extra and its fields are read again on every resume, so the screen shows
 * the list's current values.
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
    [Activity(Label = "ActivityProtheseView")]
    public class ActivityProtheseView : ActivityTemplate
    {
        private TextView txtNaam;
		private TextView txtType;
        private Hulpmiddel record;

		private int index;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setActivity(Resource.Layout.ActivityProtheseView, "Hulpmiddel", ButtonType.Geen);
            
            txtNaam = FindViewById<TextView>(Resource.Id.txtNaam);
            txtType = FindViewById<TextView>(Resource.Id.txtType);

			// Falls back to -1 when the caller passed no "index" extra.
			index = Intent.GetIntExtra ("index", -1);
			UpdateValues ();
        }

        private void UpdateValues()
        {
            record = Session.SessionDossier.Medisch.Hulpmiddelen [index];
            txtNaam.Text = record.Naam;

			// The aid's kind is shown through Utils.setArrayWaarde with the hulpmiddel_types array
			// resource, not written as raw text.
			Utils.setArrayWaarde (Resource.Array.hulpmiddel_types, record.Soort, txtType, this);
        }

		protected override void OnResume ()
		{
			base.OnResume();
			// OnCreate already filled the views, but reading again here picks up changes made
			// while this screen was in the background.
			UpdateValues();
		}
    }
}
