/*
 * Shows the name of one Erfelijkheid entry, chosen by the "index" extra. UpdateValues reads the
 * list afresh, and OnResume calls it again, so a change made in the edit screen shows on return.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using Android.Views;

using Java.IO;
using Java.Lang;

using Android.Provider;
using Android.Database;
using Environment = Android.OS.Environment;

using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using Android.Graphics;

using Android.Gms.Analytics;

namespace MedDossier {
    [Activity(Label = "ActivityErfelijkeAandoeningView")]
    public class ActivityErfelijkeAandoeningView : ActivityTemplate {
        private TextView txtNaam;

        private Erfelijk record;
        private int index;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            this.setActivity(Resource.Layout.activity_erfelijkeaandoeningview, "Erfelijke aandoening", ButtonType.Geen);

            txtNaam = FindViewById<TextView>(Resource.Id.txtNaam);

            index = Intent.GetIntExtra("index", -1);

            UpdateValues();
        }

        private void UpdateValues() {
            // The entry is looked up by position each time, so the index must still be valid in
            // the list whenever the screen resumes.
            record = Session.SessionDossier.Medisch.Erfelijkheid[index];
            txtNaam.Text = record.Naam;
        }

        protected override void OnResume() {
            base.OnResume();

            UpdateValues();
        }
    }
}
