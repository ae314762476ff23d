/*
 * Edits or creates one ICE contact (NoodNummer). An "index" extra other than -1 edits
 * Session.SessionICE, the contact the view screen shows. With -1 a new contact is created, and
 * SaveData appends it to Persoonlijk.NoodNummers. For a new contact, OnResume offers to pick one
 * from the phone's contacts; answering yes starts the contacts picker with request code 101, and
 * OnActivityResult copies the name and number of the chosen contact into the fields.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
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
    [Activity(Label = "ActivityICEEdit")]
    public class ActivityICEEdit : ActivityTemplate {
        private EditText tbxNaam;
        private EditText tbxRelatie;
        private EditText tbxTelefoonnummer;
        private EditText tbxPlaats;
        private TableRow tbrVerwijderen;
        private Button btnVerwijderen;

        /// <summary>
        /// Either the session's current contact or a new NoodNummer that is not yet in the list.
        /// </summary>
        private NoodNummer ICE;
        private int index;

        /// <summary>
        /// Ids for the managed dialogs built in OnCreateDialog; CONTACT_DIALOG_ID is shown only
        /// from OnResume.
        /// </summary>
        private const int CONTACT_DIALOG_ID = 1;
        private const int VERWIJDER_DIALOG_ID = 2;
        private const int VERPLICHT_DIALOG_ID = 3;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            this.setActivity(Resource.Layout.activity_iceedit, "ICE", ButtonType.Opslaan);

            tbxNaam = FindViewById<EditText>(Resource.Id.tbxNaam);
            tbxRelatie = FindViewById<EditText>(Resource.Id.tbxRelatie);
            tbxTelefoonnummer = FindViewById<EditText>(Resource.Id.tbxTelefoonnummer);
            tbxPlaats = FindViewById<EditText>(Resource.Id.tbxPlaats);
            tbrVerwijderen = FindViewById<TableRow>(Resource.Id.tbrVerwijderen);
            btnVerwijderen = FindViewById<Button>(Resource.Id.btnVerwijderen);

            index = Intent.GetIntExtra("index", -1);
            if (index != -1) {
                ICE = Session.SessionICE;

                tbxNaam.Text = ICE.Naam;
                tbxRelatie.Text = ICE.Relatie;
                tbxTelefoonnummer.Text = ICE.Telefoonnummer;
                tbxPlaats.Text = ICE.Woonplaats;

                TopTitle = "ICE wijzigen";

                tbrVerwijderen.Visibility = ViewStates.Visible;
            } else {
                ICE = new NoodNummer();
                
                // Clears the session's current contact while a new one is entered; ActivityICEView
                // finishes on resume when it finds this null.
                Session.SessionICE = null;

                tbrVerwijderen.Visibility = ViewStates.Invisible;
            }

            btnVerwijderen.Click += (a, c) => { ShowDialog(VERWIJDER_DIALOG_ID); };
            btnTop.Click += new EventHandler(btnTop_Click);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) {
            // 101 matches the request code in JaContactClicked. A cancelled pick or any other
            // request leaves the fields untouched.
            if (requestCode == 101 && resultCode == Result.Ok) {
                if (data == null || data.Data == null) {
                    return;
                }


                // The picked URI's path is split on '/' and the fourth piece is used as the lookup
                // key. For "/contacts/lookup/KEY/7" the pieces are "", "contacts", "lookup", "KEY"
                // and "7", so split[3] is "KEY".
                string[] split = data.Data.EncodedPath.Split('/');
                string lastPart = split[3];

                // Queries the phone rows whose LookupKey equals that key, projecting the display
                // name as column 0 and the number as column 1. Only the first row is used, so a
                // contact with several numbers fills in whichever the provider returns first; no
                // match leaves the fields as they were.
                var cursor = ContentResolver.Query(ContactsContract.CommonDataKinds.Phone.ContentUri, new string[] { ContactsContract.CommonDataKinds.Phone.InterfaceConsts.DisplayName, ContactsContract.CommonDataKinds.Phone.Number }, ContactsContract.CommonDataKinds.Phone.InterfaceConsts.LookupKey + " = ?", new string[] { lastPart }, null);
                if (cursor.MoveToFirst()) {
                    tbxNaam.Text = cursor.GetString(0);
                    tbxTelefoonnummer.Text = cursor.GetString(1);
                }
                cursor.Close();
            }
            else {
                return;
            }
        }

        private void btnTop_Click(object sender, EventArgs e) {
            SaveData();
        }

        private void SaveData() {
            // Name and phone are required and checked after trimming; relation and place may stay
            // empty. The values are stored untrimmed.
            if (tbxNaam.Text.Trim() == string.Empty || tbxTelefoonnummer.Text.Trim() == string.Empty) {
                ShowDialog(VERPLICHT_DIALOG_ID);
                return;
            }

            ICE.Naam = tbxNaam.Text;
            ICE.Relatie = tbxRelatie.Text;
            ICE.Woonplaats = tbxPlaats.Text;
            ICE.Telefoonnummer = tbxTelefoonnummer.Text;

            // An existing contact is not appended again; only its fields are assigned.
            if (index == -1) {
                Session.SessionDossier.Persoonlijk.NoodNummers.Add(ICE);
            }

            this.Finish();
        }

        protected override Dialog OnCreateDialog(int id) {
            switch (id) {
                case CONTACT_DIALOG_ID:
                    AlertDialog.Builder ContactDialog = new AlertDialog.Builder(this);
                    ContactDialog.SetTitle("Contact selecteren");
                    ContactDialog.SetMessage("Wilt u een bestaande ICE uit uw contactenlijst selecteren?");
                    ContactDialog.SetPositiveButton("Ja", JaContactClicked);
                    ContactDialog.SetNegativeButton("Nee", NiksClicked);

                    return ContactDialog.Create();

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

        private void JaContactClicked(object sender, DialogClickEventArgs e) {
            Intent ContactIntent = new Intent(
                Intent.ActionPick, Android.Provider.ContactsContract.Contacts.ContentUri);
            StartActivityForResult(ContactIntent, 101);
        }

        private void JaVerwijderClicked(object sender, DialogClickEventArgs e) {
            // Clearing SessionICE after removal makes ActivityICEView close itself on resume
            // instead of showing the deleted contact.
            if (index != -1) {
                Session.SessionDossier.Persoonlijk.NoodNummers.Remove(ICE);
                Session.SessionICE = null;
            }

            this.Finish();
        }

        private void NiksClicked(object sender, DialogClickEventArgs e) {
            // Doe niets
        }

        protected override void OnResume() {
            base.OnResume();

            // Offers the contact picker only for a new contact whose two required fields are still
            // blank, and only while root exists and is visible. Returning from a pick that filled
            // the fields therefore does not ask again.
            if (root != null && index == -1 && root.Visibility == ViewStates.Visible && tbxNaam.Text.Trim() == string.Empty && tbxTelefoonnummer.Text.Trim() == string.Empty) {
                ShowDialog(CONTACT_DIALOG_ID);
            }
        }
    }
}
