/*
 * Read-only view of the stored settings: the access code as plain text and the "ggz" flag as "ja"
 * or "nee". The values are read in OnResume rather than OnCreate, so they also refresh after
 * returning from the settings editor.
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
    [Activity(Label = "ActivityInstellingenView")]
    public class ActivityInstellingenView : ActivityTemplate {
        private TextView txtWachtwoord;
        private TextView txtInstellingGGZView;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            this.setActivity(Resource.Layout.activity_instellingenview, "Instellingen", ButtonType.Wijzigen);

            txtWachtwoord = FindViewById<TextView>(Resource.Id.txtWachtwoord);
            txtInstellingGGZView = FindViewById<TextView>(Resource.Id.txtInstellingGGZView);
        }

        private void UpdateValues() {
            txtWachtwoord.Text = Utils.getInstelling(this, "pincode");

            // Only the exact string "1" counts as yes; a missing or different value shows "nee".
            if (Utils.getInstelling(this, "ggz") == "1") {
                txtInstellingGGZView.Text = "ja";
            } else {
                txtInstellingGGZView.Text = "nee";
            }
        }

        protected override void OnResume() {
            base.OnResume();

            UpdateValues();
        }
    }
}
