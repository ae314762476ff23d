/*
 * Shows one supplementary insurance's name, taken from Session.SessionVerzekering rather than from
 * the list. The edit button forwards the "index" extra so the edit screen treats the record as
 * existing. If the record was deleted, the session field is null on resume and the screen closes.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

namespace MedDossier
{
    [Activity(Label = "ActivityVerzekeringView")]
    public class ActivityVerzekeringView : ActivityTemplate
    {
        private TextView txtNaam;

		private AanvullendeVerzekering verzekering;
		
		private int index;
		
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
		    setActivity (Resource.Layout.ActivityVerzekeringView, "Verzekering", ActivityTemplate.ButtonType.Wijzigen);

            txtNaam = FindViewById<TextView>(Resource.Id.txtNaam);

			index = Intent.GetIntExtra ("index", -1);
			UpdateValues ();

			this.btnTop.Click += new EventHandler (btnTop_Click);
        }

        private void UpdateValues()
        {
            // Reads the shared session record, which the list click or the edit screen keeps
            // current.
            verzekering = Session.SessionVerzekering;
            txtNaam.Text = verzekering.Naam;
        }

		private void btnTop_Click (object sender, EventArgs e)
        {
			Intent i = new Intent();
			i.SetClass (this, typeof(ActivityVerzekeringEdit));
			// Any value other than -1 makes ActivityVerzekeringEdit edit
			// Session.SessionVerzekering instead of creating a new record.
			i.PutExtra ("index", index);
			
			StartActivity(i);
		}

		protected override void OnResume ()
		{
			base.OnResume();
            // The edit screen sets this field to null after a delete, so the view closes instead
            // of showing the removed entry.
            if (Session.SessionVerzekering == null)
            {
                this.Finish();
            }
            else
            {
			    UpdateValues();
            }
		}
    }
}
