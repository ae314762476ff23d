/*
 * Adds or edits one vaccination in the session dossier. An "index" extra of -1 means a new record.
 * The chosen date is kept in a field, shown in short date form and changed through a date picker.
 * Saving checks that a name is given, copies the name and the displayed date text onto the record
 * and appends only new records. Deleting goes through a confirmation dialog.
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
    [Activity(Label = "ActivityVaccinatieEdit")]
    public class ActivityVaccinatieEdit : ActivityTemplate
    {
        private EditText tbxNaam;
        private TextView txtDatum;

        private Button btnDatepicker;
        private TableRow tbrVerwijderen;
        private Button btnVerwijderen;

        /// <summary>
        /// When editing, this is the list's own object, so assigning its fields changes the dossier
        /// directly.
        /// </summary>
        private Vaccinatie record;

        private DateTime date;

        private int index;

        /// <summary>
        /// Ids passed to ShowDialog and answered by OnCreateDialog.
        /// </summary>
        const int DATE_DIALOG_ID = 0;
        const int VERWIJDER_DIALOG_ID = 2;
        const int VERPLICHT_DIALOG_ID = 3;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setActivity(Resource.Layout.ActivityVaccinatieEdit, "Vaccinatie", ActivityTemplate.ButtonType.Opslaan);

            tbxNaam = FindViewById<EditText>(Resource.Id.tbxNaam);
            txtDatum = FindViewById<TextView>(Resource.Id.txtDatum);

            btnDatepicker = FindViewById<Button>(Resource.Id.btnDatepicker);

            tbrVerwijderen = FindViewById<TableRow>(Resource.Id.tbrVerwijderen);
            btnVerwijderen = FindViewById<Button>(Resource.Id.btnVerwijderen);

            index = Intent.GetIntExtra("index", -1);

            if (index != -1)
            {
                record = Session.SessionDossier.Medisch.Vaccinaties[index];

                tbxNaam.Text = Session.SessionDossier.Medisch.Vaccinaties[index].Naam;
                this.TopTitle = "Vaccinatie wijzigen";
                tbrVerwijderen.Visibility = ViewStates.Visible;
                // Datum is stored as text, and DateTime.Parse reads it with the current culture,
                // matching the "d" text written in SaveData.
                date = DateTime.Parse(Session.SessionDossier.Medisch.Vaccinaties[index].Datum);
            }
            else
            {
                record = new Vaccinatie();

                tbrVerwijderen.Visibility = ViewStates.Invisible;
                // New entries start at today's date.
                date = DateTime.Today;
            }

            btnDatepicker.Click += (a, c) => { ShowDialog(DATE_DIALOG_ID); };
            btnVerwijderen.Click += (a, c) => { ShowDialog(VERWIJDER_DIALOG_ID); };
            btnTop.Click += new EventHandler(btnTop_Click);
            UpdateDisplay();

        }

        void btnTop_Click (object sender, System.EventArgs e)
        {
            SaveData();
        }

        void UpdateDisplay()
        {
            // "d" is the current culture's short date pattern. This text is also what SaveData
            // stores.
            txtDatum.Text = date.ToString("d");
        }

        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {

            date = e.Date;
            UpdateDisplay();
        }

        private void SaveData()
        {
            if (tbxNaam.Text.Trim() == string.Empty)
            {
                ShowDialog(VERPLICHT_DIALOG_ID);
                return;
            }

            record.Naam = tbxNaam.Text;
            // Stores the displayed text, not the DateTime value.
            record.Datum = txtDatum.Text;

            if (index == -1)
            {
                // Existing records need no add, since record is already the list element.
                Session.SessionDossier.Medisch.Vaccinaties.Add(record);
            }

            // Reached only after validation passes. An empty name returns earlier with the dialog
            // and the screen stays open.
            Finish();
        }

        protected override Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                case DATE_DIALOG_ID:
                    // DatePickerDialog months are zero-based, hence Month - 1. Managed dialogs are
                    // created once per id and reused on later ShowDialog calls.
                    return new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);
                case VERWIJDER_DIALOG_ID:
                    var builderVerwijder = new AlertDialog.Builder(this);
                    builderVerwijder.SetTitle(GetString(Resource.String.dialogConfirmDelete));
                    builderVerwijder.SetMessage(GetString(Resource.String.deleteConfirm));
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

        private void JaVerwijderClicked(object sender, DialogClickEventArgs e)
        {
            if (index != -1)
            {
                // Removes by reference, which works because record is the list's own object.
                Session.SessionDossier.Medisch.Vaccinaties.Remove(record);
            }

            Finish();
        }

        /// <summary>
        /// Empty handler; the dialog closes itself when the button is pressed.
        /// </summary>
        private void NiksClicked(object sender, DialogClickEventArgs e)
        {
        }

    }
}
