/*
 * Edits or adds one hereditary-condition entry in the session dossier's Erfelijkheid list. An
 * "index" extra of -1, which is also the default when the extra is absent, means a new Erfelijk;
 * any other value selects an existing entry. Save and delete both end with Finish, and the list is
 * changed before that, so the calling screen finds it already updated. Dialogs go through the
 * managed ShowDialog/OnCreateDialog pair and are keyed by the constants below.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using Android.Views;

using Java.IO;
using Java.Lang;

using System.IO;
using Android.Provider;
using Android.Database;
using Environment = Android.OS.Environment;

using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using Android.Graphics;

using Android.Gms.Analytics;

namespace MedDossier {
    [Activity(Label = "ActivityErfelijkeAandoeningEdit")]
    public class ActivityErfelijkeAandoeningEdit : ActivityTemplate {
        private EditText tbxNaam;
        private TableRow tbrVerwijderen;
        private Button btnVerwijderen;
        /// <summary>
        /// Either the list element at index or a fresh Erfelijk that is not yet in the list;
        /// SaveData adds it only in the second case.
        /// </summary>
        private Erfelijk record;
        private int index;

        /// <summary>
        /// Dialog ids shared between the ShowDialog calls and the switch in OnCreateDialog, so they
        /// must stay distinct.
        /// </summary>
        private const int VERWIJDER_DIALOG_ID = 2;
        private const int VERPLICHT_DIALOG_ID = 3;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            this.setActivity(Resource.Layout.activity_erfelijkeaandoeningedit, "Erfelijke aandoening", ButtonType.Opslaan);

            tbxNaam = FindViewById<EditText>(Resource.Id.tbxNaam);
            tbrVerwijderen = FindViewById<TableRow>(Resource.Id.tbrVerwijderen);
            btnVerwijderen = FindViewById<Button>(Resource.Id.btnVerwijderen);

            index = Intent.GetIntExtra("index", -1);
            // An existing entry prefills the name, changes the title and shows the delete row. For
            // a new entry, Invisible keeps the row's space in the layout but hides it, so delete
            // can't be reached.
            if (index != -1) {
                record = Session.SessionDossier.Medisch.Erfelijkheid[index];
                tbxNaam.Text = Session.SessionDossier.Medisch.Erfelijkheid[index].Naam;
                TopTitle = "Erfelijke aandoening wijzigen";
                tbrVerwijderen.Visibility = ViewStates.Visible;
            } else {
                record = new Erfelijk();
                tbrVerwijderen.Visibility = ViewStates.Invisible;
            }

            btnVerwijderen.Click += (a, c) => { ShowDialog(VERWIJDER_DIALOG_ID); };
            btnTop.Click += new EventHandler(btnTop_Click);
        }

        private void btnTop_Click(object sender, EventArgs e) {
            SaveData();
        }

        private void SaveData() {
            // The check trims, but the stored name does not: "  Jicht " passes and is saved with
            // its spaces, while "   " opens the required-field dialog and nothing is saved.
            if (tbxNaam.Text.Trim() == string.Empty) {
                ShowDialog(VERPLICHT_DIALOG_ID);
                return;
            }

            record.Naam = tbxNaam.Text;

            // Existing entries are not added again; only Naam on record is assigned.
            if (index == -1) {
                Session.SessionDossier.Medisch.Erfelijkheid.Add(record);
            }

            this.Finish();
        }

        /// <summary>
        /// With the managed-dialog API this runs once per id, and the built dialog is reused on
        /// later ShowDialog calls; an unknown id yields null.
        /// </summary>
        protected override Dialog OnCreateDialog(int id) {
            switch (id) {
                case VERWIJDER_DIALOG_ID:
                    AlertDialog.Builder VerwijderDialog = new AlertDialog.Builder(this);
                    VerwijderDialog.SetTitle(GetString(Resource.String.verwijderen_title));
                    VerwijderDialog.SetMessage(GetString(Resource.String.verwijderen_message));
                    VerwijderDialog.SetPositiveButton(GetString(Resource.String.ja), JaVerwijderClicked);
                    VerwijderDialog.SetNegativeButton(GetString(Resource.String.nee), NiksClicked);

                    return VerwijderDialog.Create();

                case VERPLICHT_DIALOG_ID:
                    AlertDialog.Builder MandatoryDialog = new AlertDialog.Builder(this);
                    MandatoryDialog.SetTitle(GetString(Resource.String.invoer_title));
                    MandatoryDialog.SetMessage(GetString(Resource.String.invoer_message));
                    MandatoryDialog.SetPositiveButton(GetString(Resource.String.ok), NiksClicked);

                    return MandatoryDialog.Create();
            }

            return null;
        }

        private void JaVerwijderClicked(object sender, DialogClickEventArgs e) {
            // With index -1 the record was never added, so nothing is removed and the screen just
            // closes.
            if (index != -1) {
                Session.SessionDossier.Medisch.Erfelijkheid.Remove(record);
            }

            this.Finish();
        }

        private void NiksClicked(object sender, DialogClickEventArgs e) {
            // Doe niets
        }
    }
}
