/*
 * Base class for the app's screens. It sets the layout and title bar, using the parent's title
 * controls when running inside the tab host, and shows the top button's icon according to
 * ButtonType. On resume it hides the content behind a PIN dialog until the session is unlocked,
 * except when the activity is coming back from a stopped state. It also starts and stops analytics
 * tracking with visibility and saves the dossier whenever a screen is destroyed.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using System.Timers;

using Google.Analytics.Tracking;

namespace MedDossier
{
    [Activity(Label = "ActivityTemplate")]
    public class ActivityTemplate : Activity
    {

        public TextView txtTop;
        public Button btnTop;
        /// <summary>
        /// Looked up on every OnResume and hidden while a PIN is still pending.
        /// </summary>
        public View root;

        public string TopTitle { get; set; }

        public enum ButtonType
        {
            Geen,
            Toevoegen,
            Wijzigen,
            Opslaan
        }

        public ButtonType TopButton { get; set; }

        /// <summary>
        /// Set by OnRestart and cleared at the end of OnResume, so a screen coming back from
        /// stopped skips the PIN prompt and only refreshes its title.
        /// </summary>
        public bool Restart { get; set; }

        /// <summary>
        /// A PIN is asked only when a root view exists, the session is not yet unlocked, and a
        /// non-empty pincode is stored. Otherwise the title bar is simply refreshed.
        /// </summary>
        public void alertPin()
        {
            string pincode = Utils.getInstelling(this, "pincode");

            if (root != null && !Session.PinChecked && pincode != string.Empty)
            {
                //Hier wachtwoord controle
                Log("Moet pin checken");
                root.Visibility = ViewStates.Invisible;
                btnTop.Visibility = ViewStates.Invisible;
                checkPin();

            }
            else
            {
                UpdateTitle();
                Log("Hoef geen pin te checken");
            }
        }

        public void checkPin()
        {

            // This local shadows the field and is what the OK handler makes visible again.
            View root = FindViewById(Resource.Id.root);

            var builder = new AlertDialog.Builder(this);

            builder.SetTitle("Uw toegangscode");

            var input = (EditText)LayoutInflater.From(this).Inflate(Resource.Layout.dialogtypepin, null);
            builder.SetView(input);

            builder.SetPositiveButton("OK", (sender, args) =>
            {
                string pincode = Utils.getInstelling(this, "pincode");

                // A mismatch opens a fresh dialog, so the prompt repeats until the code matches or
                // the user cancels.
                if (pincode.CompareTo(input.Text) != 0)
                {
                    checkPin();
                }
                else
                {
                    // btnTop stays hidden here until UpdateTitle sets its visibility from
                    // TopButton.
                    root.Visibility = ViewStates.Visible;
                    Session.PinChecked = true;
                    UpdateTitle();
                }
            });

            builder.SetNegativeButton("Annuleren", (sender, args) =>
            {
                // Cancelling closes the screen, except for the medical dossier screen. That screen
                // is matched by LocalClassName in its lowercase-namespace form.
                if (LocalClassName != "meddossier.ActivityMedischDossier")
                {
                    Finish();
                }
                    
            });

            builder.Show();

        }

        protected void setActivity(int layout, string title, ButtonType button)
        {
            Log("setActivity:" + layout.ToString());
            // IsChild is true inside the tab host. The host already owns the custom title, so the
            // child only sets its content.
            if (this.IsChild)
            {
                SetContentView(layout);
            }
            else
            {
                // The feature request must come before SetContentView. If it fails, the window
                // keeps its default title and the lookups below find no custom views.
                bool success = RequestWindowFeature(WindowFeatures.CustomTitle);
                SetContentView(layout);
                if (success)
                {
					Window.SetFeatureInt (WindowFeatures.CustomTitle, Resource.Layout.customTitleLayout);
                }
            }

            if (this.IsChild)
            {
                // Inside the tab host, every child writes to the same parent title text and
                // button.
                txtTop = this.Parent.FindViewById<TextView>(Resource.Id.txtTop);
                btnTop = this.Parent.FindViewById<Button>(Resource.Id.btnTop);
            }
            else
            {
                txtTop = FindViewById<TextView>(Resource.Id.txtTop);
                btnTop = FindViewById<Button>(Resource.Id.btnTop);
            }

            this.TopTitle = title;
            this.TopButton = button;

            UpdateTitle();

        }


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        public void UpdateTitle()
        {

            // Null when no custom title layout was found, and then there is nothing to update.
            if (this.txtTop == null)
                return;
			
            this.txtTop.Text = this.TopTitle;
            switch (this.TopButton)
            {
                case ButtonType.Geen:
                    // Invisible still reserves the button's space in the title bar.
                    this.btnTop.Visibility = ViewStates.Invisible;
                    break;
                case ButtonType.Toevoegen:
                    this.btnTop.Visibility = ViewStates.Visible;
                    this.btnTop.SetBackgroundResource(Resource.Drawable.ic_action_new);
                    break;
                case ButtonType.Wijzigen:
                    this.btnTop.Visibility = ViewStates.Visible;
                    this.btnTop.SetBackgroundResource(Resource.Drawable.ic_action_edit);
                    break;
                case ButtonType.Opslaan:
                    this.btnTop.Visibility = ViewStates.Visible;
                    this.btnTop.SetBackgroundResource(Resource.Drawable.ic_action_save);
                    break;
                default:
                    break;
            }
        }

        public void Log(string text)
        {
            // Each line is prefixed with the short local time.
            Console.WriteLine(System.DateTime.Now.ToShortTimeString() + " - " + text);
        }

        protected override void OnStop()
        {
			base.OnStop ();
			// Stop tracking when the app is no longer visible.
			EasyTracker.GetInstance(this).ActivityStop(this);
        }

		protected override void OnStart ()
		{
			
			base.OnStart ();

			// Start tracking when the app becomes visible.
			EasyTracker.GetInstance(this).ActivityStart(this);
			// Send hits every five seconds.
			Google.Analytics.Tracking.GAServiceManager.Instance.SetLocalDispatchPeriod(5);
		}

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Any derived screen being destroyed writes the whole session dossier.
            Session.opslaanDossier();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            Restart = true;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Fetched here because alertPin needs root, and OnResume runs after setActivity has
            // set the layout.
            root = FindViewById(Resource.Id.root);
            if (!Restart)
                alertPin();
            else
            {
                UpdateTitle();
            }
            Restart = false;
            Log(LocalClassName + " - OnResume");
        }

		/// <summary>
		/// Inside the tab host back is ignored, so the host is not closed from a child tab.
		/// </summary>
		public override void OnBackPressed ()
		{
			if (IsChild) {
			} else {
				base.OnBackPressed();
			}
		}
    }
}
