/*
 * Home screen with one button per dossier section, each opening its own activity. The AED button
 * is wired but hidden. On every resume the personal-data button is relabelled with the stored
 * name, if there is one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MedDossier
{
    [Activity(Label = "Thuis")]
    public class ActivityThuis : ActivityTemplate
    {

		private Button btnPersoonlijkeGegevens;
		private Button btnMedischeGegevens;
		private Button btnMijnArtsen;
		private Button btnVerzekeringen;
		private Button btnNood;
		private Button btnAED;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // No top button is shown on this screen.
            setActivity(Resource.Layout.ActivityThuis, "In geval van nood", ActivityTemplate.ButtonType.Geen);

            this.btnPersoonlijkeGegevens = FindViewById<Button>(Resource.Id.btnPersoonlijkeGegevens);
            btnPersoonlijkeGegevens.Click += delegate
            {
                base.StartActivity(typeof(ActivityPersoonlijkeGegevensView));
            };

			btnMedischeGegevens = FindViewById<Button> (Resource.Id.btnMedischeGegevens);
			btnMedischeGegevens.Click += delegate {
				base.StartActivity(typeof(ActivityMedischeGegevensView));
			};

			btnMijnArtsen = FindViewById<Button> (Resource.Id.btnMijnArtsen);
			btnMijnArtsen.Click += delegate {
				base.StartActivity (typeof(ActivityArtsen));
			};

			btnVerzekeringen = FindViewById<Button> (Resource.Id.btnVerzekeringen);
			btnVerzekeringen.Click += delegate {
				base.StartActivity (typeof(ActivityVerzekering));
			};

			btnNood = FindViewById<Button> (Resource.Id.btnNood);
			btnNood.Click += delegate {
				base.StartActivity (typeof(ActivityNood));
			};

			btnAED = FindViewById<Button> (Resource.Id.btnAED);
			btnAED.Click += delegate {
				base.StartActivity (typeof(ActivityAED));
			};
			// Gone, unlike Invisible, removes the AED button from the layout entirely.
			btnAED.Visibility = ViewStates.Gone;
        }

		protected override void OnResume ()
		{
			base.OnResume ();
			// Checked on each resume so a name edited elsewhere shows on return. A null or empty
			// name falls back to the generic label.
			if (Session.SessionDossier.Persoonlijk.Naam != null && Session.SessionDossier.Persoonlijk.Naam != string.Empty) {
				this.btnPersoonlijkeGegevens.Text = Session.SessionDossier.Persoonlijk.Naam;
			} else {
				this.btnPersoonlijkeGegevens.Text = "Persoonlijke gegevens";
			}
		}
    }
}
