/*
 * Shows the installed version and turns each tappable row, text and logo into an outgoing intent:
 * browser links, a share sheet, a prefilled feedback e-mail, the app's store page and the
 * disclaimer screen. Nothing here changes dossier data; every click handler only starts another
 * activity.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;

using Android.Widget;
using Android.Gms.Analytics;

using Uri = Android.Net.Uri;
using Android.Views;
using Android.Content;

namespace MedDossier {
    [Activity(Label = "ActivityInformatie")]
    public class ActivityInformatie : ActivityTemplate {
        /// <summary>
        /// Logo images; each one opens a fixed web address in a browser.
        /// </summary>
        public ImageView btnGZZ;
        public ImageView btnLANVATO;
        public ImageView btnNS;
        public ImageView btnMelrobex;

        /// <summary>
        /// Tappable rows and texts, each wired in OnCreate to one handler below.
        /// </summary>
        public TableRow tbrFreed;
        public TableRow tbrDelen;
        public TextView txtWaardeer;

        public TableRow tbrAED;

        public TextView txtKlacht;
        public TextView txtInfo;
        public TextView txtDisclaimer;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            this.setActivity(Resource.Layout.activity_informatie, "Informatie", ButtonType.Geen);


            txtInfo = FindViewById<TextView>(Resource.Id.txtInfo);
            // The version name comes from the package manager for the given package name;
            // GetPackageInfo throws NameNotFoundException if no installed package has that name.
            txtInfo.Text = "Meer informatie over MedDossier (" + PackageManager.GetPackageInfo("nl.freed.meddossier", 0).VersionName + ")";
            
            txtDisclaimer = FindViewById<TextView>(Resource.Id.txtDisclaimer);
            txtDisclaimer.Click += new EventHandler(txtDisclaimer_Click);

            btnGZZ = FindViewById<ImageView>(Resource.Id.btnGZZ);
            btnGZZ.Click += new EventHandler(btnGZZ_Click);

            btnLANVATO = FindViewById<ImageView>(Resource.Id.btnLANVATO);
            btnLANVATO.Click += new EventHandler(btnLANVATO_Click);

            btnNS = FindViewById<ImageView>(Resource.Id.btnNS);
            btnNS.Click += new EventHandler(btnNS_Click);

            btnMelrobex = FindViewById<ImageView>(Resource.Id.btnMelrobex);
            btnMelrobex.Click += new EventHandler(btnMelrobex_Click);

            tbrFreed = FindViewById<TableRow>(Resource.Id.tbrFreed);
            tbrFreed.Click += new EventHandler(tbrFreed_Click);

            tbrDelen = FindViewById<TableRow>(Resource.Id.tbrDelen);
            tbrDelen.Click += new EventHandler(tbrDelen_Click);

            txtKlacht = FindViewById<TextView>(Resource.Id.txtKlacht);
            txtKlacht.Click += new EventHandler(txtKlacht_Click);

            tbrAED = FindViewById<TableRow>(Resource.Id.tbrAED);
            tbrAED.Click += new EventHandler(tbrAED_Click);

            txtWaardeer = FindViewById<TextView>(Resource.Id.txtWaardeer);
            txtWaardeer.Click += new EventHandler(txtWaardeer_Click);
        }

        private void txtKlacht_Click(object sender, EventArgs e)  {
            // ACTION_SEND with text/plain, a recipient array and a prefilled subject;
            // CreateChooser lets the user pick a mail or messaging app.
            Intent i = new Intent(Intent.ActionSend);
            i.SetType("text/plain");
            i.PutExtra(Intent.ExtraEmail, new string[] { "pr@partner-one.example" }); // recipients
            i.PutExtra(Intent.ExtraSubject, "Opmerkingen/suggestie MedDossier (Android)"); // subject
            StartActivity(Intent.CreateChooser(i, "Stuur een e-mail"));
        }

        private void txtWaardeer_Click(object sender, EventArgs e) {
            // A market: URI opens the store listing for the package id; if no installed app
            // handles it, StartActivity throws ActivityNotFoundException.
            this.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + "nl.freed.meddossier")));
        }

        private void tbrFreed_Click(object sender, EventArgs e) {
            // ActionView on an http URI is handled by the default browser, or the user is asked to
            // choose one.
            Intent myIntent = new Intent(Intent.ActionView, Uri.Parse("http://www.developer.example"));
            this.StartActivity(myIntent);
        }

        private void tbrAED_Click(object sender, EventArgs e) {
            Intent myIntent = new Intent(Intent.ActionView, Uri.Parse("http://www.aed4.eu/"));
            this.StartActivity(myIntent);
        }

        private void tbrDelen_Click(object sender, EventArgs e) {
            // Shares a fixed text and subject through the chooser; no recipient is set, so the
            // receiving app asks for one.
            Intent i = new Intent(Intent.ActionSend);
            i.SetType("text/plain");
            i.PutExtra(Intent.ExtraText, "Met de gratis app #MedDossier beheer ik mijn eigen medisch dossier. Handig in geval van nood! Ook iets voor jou? http://bit.ly/HPWcI6");
            i.PutExtra(Intent.ExtraSubject, "Dit moet je even bekijken!"); // subject
            
            StartActivity(Intent.CreateChooser(i, "Delen met je vrienden"));
        }

        private void txtDisclaimer_Click(object sender, EventArgs e) {
            Intent intent = new Intent();
            intent.SetClass(this, typeof(ActivityDisclaimer));
            // Opens the disclaimer screen with the "splash" extra set to false; in
            // ActivityInstellingenEdit the same extra set to true marks the startup flow.
            intent.PutExtra("splash", false);
            this.StartActivity(intent);
        }

        private void btnGZZ_Click(object sender, EventArgs e) {
            Intent myIntent = new Intent(Intent.ActionView, Uri.Parse("http://www.partner-one.example"));
            this.StartActivity(myIntent);
        }

        private void btnLANVATO_Click(object sender, EventArgs e) {
            Intent myIntent = new Intent(Intent.ActionView, Uri.Parse("http://www.partner-two.example"));
            this.StartActivity(myIntent);
        }

        private void btnNS_Click(object sender, EventArgs e) {
            Intent myIntent = new Intent(Intent.ActionView, Uri.Parse("http://www.partner-three.example"));
            this.StartActivity(myIntent);
        }

        private void btnMelrobex_Click(object sender, EventArgs e) {
            Intent myIntent = new Intent(Intent.ActionView, Uri.Parse("http://www.partner-four.example"));
            this.StartActivity(myIntent);
        }
    }
}
