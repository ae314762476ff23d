/*
 * Edits the two stored settings, the access code ("pincode") and the "ggz" flag, through
 * Utils.getInstelling and setInstelling. The screen also serves the first-run flow: with the
 * "splash" extra true it retitles itself, and on save it marks the disclaimer as accepted and
 * opens ActivityTab before closing.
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

using System.IO;
using Android.Provider;
using Android.Database;
using Environment = Android.OS.Environment;

using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using Android.Graphics;

using Android.Gms.Analytics;

namespace MedDossier {
    [Activity(Label = "ActivityInstellingenEdit")]
    public class ActivityInstellingenEdit : ActivityTemplate {
        private EditText tbxWachtwoord;
        private CheckBox chkInstellingGGZ;

        private const int VERPLICHT_DIALOG_ID = 3;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            this.setActivity(Resource.Layout.activity_instellingenedit, "Instellingen", ButtonType.Opslaan);

            tbxWachtwoord = FindViewById<EditText>(Resource.Id.tbxWachtwoord);
            tbxWachtwoord.Text = Utils.getInstelling(this, "pincode");

            chkInstellingGGZ = FindViewById<CheckBox>(Resource.Id.chkInstellingGGZ);
            // The flag is stored as "1" or "0"; any other value, including an unset one, shows as
            // unchecked.
            chkInstellingGGZ.Checked = (Utils.getInstelling(this, "ggz") == "1");

            btnTop.Click += new EventHandler(btnTop_Click);
        }

        private void btnTop_Click(object sender, EventArgs e) {
            // A blank or whitespace-only code is refused; otherwise the code is saved exactly as
            // typed.
            if (tbxWachtwoord.Text.Trim() == string.Empty) {
                ShowDialog(VERPLICHT_DIALOG_ID);
                return;
            }
            
            Utils.setInstelling(this, "pincode", tbxWachtwoord.Text);

            if (chkInstellingGGZ.Checked) {
                Utils.setInstelling(this, "ggz", "1");
            } else {
                Utils.setInstelling(this, "ggz", "0");
            }

            // Resets the session flag that records a passed code check, because the code may just
            // have changed.
            Session.PinChecked = false;

            bool splash = Intent.GetBooleanExtra("splash", false);
            // Only on first run: the disclaimer setting is written as "akkoord" and the main tab
            // activity starts, then Finish removes this screen from the back stack.
            if (splash) {
                Utils.setInstelling(this, "disclaimer", "akkoord");
                StartActivity(typeof(ActivityTab));
            }

            this.Finish();
        }

        protected override Dialog OnCreateDialog(int id) {
            switch (id) {
                case VERPLICHT_DIALOG_ID:
                    AlertDialog.Builder MandatoryDialog = new AlertDialog.Builder(this);
                    MandatoryDialog.SetTitle(GetString(Resource.String.invoer_title));
                    MandatoryDialog.SetMessage(GetString(Resource.String.invoer_message));
                    MandatoryDialog.SetPositiveButton(GetString(Resource.String.ok), NiksClicked);

                    return MandatoryDialog.Create();
            }

            return null;
        }

        private void NiksClicked(object sender, DialogClickEventArgs e)
        {
            // Doe niets
        }

        protected override void OnResume() {
            base.OnResume();

            // Settings form opgeroepen bij opstart
            bool splash = Intent.GetBooleanExtra("splash", false);
            // In first-run mode the title asks the user to enter a code instead of showing the
            // settings heading.
            if (splash) {
                txtTop.Text = "Voer uw toegangscode in";
            }
        }
    }
}
