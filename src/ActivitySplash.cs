/*
 * Shows a splash screen for about three seconds while the dossier loads and the PIN check is
 * reset. It then opens the disclaimer if the stored "disclaimer" setting is not "akkoord",
 * otherwise the tab screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using System.Threading;

namespace MedDossier
{

	/// <summary>
	/// NoHistory keeps the splash out of the back stack, so pressing back later never returns to
	/// it.
	/// </summary>
	[Activity (MainLauncher = true, Theme="@style/Theme.Splash", NoHistory=true)]
	public class ActivitySplash : Activity
	{
		DateTime _dt;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			SetContentView(Resource.Layout.activity_splash);

            Session.inladenDossier();

            Session.PinChecked = false;

			// Deadline polled by the background thread in OnAttachedToWindow.
			_dt = DateTime.Now.AddMilliseconds(3000);



		}

		public override void OnAttachedToWindow ()
		{
			base.OnAttachedToWindow ();
		
			// Waiting on a separate thread keeps the UI thread free to draw the splash layout.
			new Thread(() => {

				while (DateTime.Now < _dt) {
					Thread.Sleep(10);
				}
			
				string akkoord = Utils.getInstelling (this, "disclaimer");

				if (akkoord != "akkoord") {

					Intent i = new Intent ();
					i.SetClass (this, typeof(ActivityDisclaimer));
					// The extra lets the disclaimer screen know it was opened from startup.
					i.PutExtra ("splash", true);
					StartActivity (i);
				} else {

					StartActivity (typeof(ActivityTab));
				}
			}).Start();

		}

	}
}
