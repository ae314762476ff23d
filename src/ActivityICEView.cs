/*
 * Shows the session's current ICE contact (Session.SessionICE), with a call button and a top
 * button that opens ActivityICEEdit. The "index" extra is not used for lookup here; it is only
 * passed on to the edit screen, where it selects editing or creating. OnResume closes the screen
 * once SessionICE is null and otherwise refreshes the fields, so edits and deletions made in the
 * edit screen take effect on return.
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

using Android.Net;

namespace MedDossier {
    [Activity(Label = "ActivityICEView")]
    public class ActivityICEView : ActivityTemplate {
        private TextView txtNaam;
        private TextView txtRelatie;
        private TextView txtTelefoonnummer;
        private TextView txtPlaats;

        private Button btnICEBellen;

        private NoodNummer ICE;
        private int index;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            this.setActivity(Resource.Layout.activity_iceview, "ICE", ButtonType.Wijzigen);

            txtNaam = FindViewById<TextView>(Resource.Id.txtNaam);
            txtRelatie = FindViewById<TextView>(Resource.Id.txtRelatie);
            txtTelefoonnummer = FindViewById<TextView>(Resource.Id.txtTelefoonnummer);
            txtPlaats = FindViewById<TextView>(Resource.Id.txtPlaats);

            btnICEBellen = FindViewById<Button>(Resource.Id.btnICEBellen);

            index = Intent.GetIntExtra("index", -1);

            UpdateValues();

            btnTop.Click += new EventHandler(btnTop_Click);
            btnICEBellen.Click += new EventHandler(btnICEBellen_Click);
        }


        /// <summary>
        /// ActionCall with a tel: URI places the call directly rather than opening the dialer,
        /// which on Android requires the call-phone permission.
        /// </summary>
        private void btnICEBellen_Click(object sender, EventArgs e) {
            Intent callIntent = new Intent(Intent.ActionCall);
            callIntent.SetData(Android.Net.Uri.Parse("tel:" + ICE.Telefoonnummer));
            this.StartActivity(callIntent);
        }

        private void UpdateValues() {
            ICE = Session.SessionICE;

            txtNaam.Text = ICE.Naam;
            txtRelatie.Text = ICE.Relatie;
            txtTelefoonnummer.Text = ICE.Telefoonnummer;
            txtPlaats.Text = ICE.Woonplaats;
        }
        
        private void btnTop_Click(object sender, EventArgs e) {
            Intent intent = new Intent();
            intent.SetClass(this, typeof(ActivityICEEdit));
            // When the index is not -1, passing it through makes the edit screen treat this as an
            // existing contact.
            intent.PutExtra("index", index);
            this.StartActivity(intent);
        }

        protected override void OnResume() {
            base.OnResume();

            if (Session.SessionICE == null) {
                this.Finish();
            } else {
                UpdateValues();
            }
        }
    }
}
