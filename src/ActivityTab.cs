/*
 * Builds the main tab screen with five tabs, each hosting its own child activity. The custom title
 * bar holds one shared top button, and its click opens the edit screen that belongs to the current
 * tab. Child activities find that button and the title text through their parent, so every tab
 * shares one title bar. The Crisis tab label is coloured red at setup and again after each tab
 * change.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Graphics;

namespace MedDossier
{
	[Android.App.Activity (Label = "ActivityTab", Theme="@style/CustomTheme")]			
	public class ActivityTab : TabActivity
	{
		private Button btnTop;
        public string ClassName { get; set; }

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// The custom title feature has to be requested before SetContentView, or the window
			// raises an error.
			RequestWindowFeature (WindowFeatures.CustomTitle);

			SetContentView (Resource.Layout.activity_tab);

            // This layout provides btnTop and txtTop, which ActivityTemplate.setActivity looks up
            // through Parent when a child runs inside this host.
            Window.SetFeatureInt (WindowFeatures.CustomTitle, Resource.Layout.customTitleLayout);
            
            btnTop = FindViewById<Button>(Resource.Id.btnTop);
            btnTop.Click += new EventHandler (btnTop_Click);

			TabWidget.SetDividerDrawable(Resource.Drawable.divider);

			AddTab("Thuis", Resource.Drawable.icon_tab1);
			AddTab("Dossier", Resource.Drawable.icon_tab2);
            AddTab("Crisis", Resource.Drawable.icon_tab3);
            AddTab("Instellingen", Resource.Drawable.icon_tab4);
            // The order of these calls sets the tab indices: 0 Thuis, 1 Dossier, 2 Crisis, 3
            // Instellingen, 4 Informatie. GetChildAt(2) below and the switch in btnTop_Click rely
            // on that order.
            AddTab("Informatie", Resource.Drawable.icon_tab5);
            
            ((TextView)TabHost.TabWidget.GetChildAt(2).FindViewById(Resource.Id.tabsText)).SetTextColor(Android.Graphics.Color.ParseColor("#BD0E0E"));


			// Opens on the Thuis tab.
			TabHost.CurrentTab = 0;
			
        }

        void btnTop_Click (object sender, System.EventArgs e)
        {
			Intent i = new Intent ();

			// Uses the index order set by the AddTab calls. Tabs 0 and 4 get no target class here.
			switch (TabHost.CurrentTab) {
			case 1:
				i.SetClass (this, typeof(ActivityMedischDossierEdit));
				break;
			case 2:
				i.SetClass (this, typeof(ActivityCrisisEdit));
				break;
			case 3:
				i.SetClass (this, typeof(ActivityInstellingenEdit));
				break;
			default:
				break;
			}

			StartActivity (i);
        }

		private void AddTab (string label, int tabresource)
		{

			Intent intent;

			// The label string picks the hosted activity. Any label other than the first four gets
			// ActivityInformatie.
			if (label == "Thuis") {
				intent = new Intent (this, typeof(ActivityThuis));
			} else if (label == "Dossier") {
				intent = new Intent (this, typeof (ActivityMedischDossier));
				} else if (label == "Crisis") {
				intent = new Intent (this, typeof(ActivityCrisisView));
				} else if (label == "Instellingen") {
				intent = new Intent (this, typeof(ActivityInstellingenView));
			} else {
				intent = new Intent (this, typeof(ActivityInformatie));
			}

			TabHost.TabSpec spec = TabHost.NewTabSpec(label);

			// Passing TabWidget as parent with attachToRoot false gives the indicator matching
			// layout parameters without adding it to the widget yet.
			View indicator = LayoutInflater.From(this).Inflate(Resource.Layout.tab_indicator, TabWidget, false);
			TextView tvTitle = (TextView)indicator.FindViewById(Resource.Id.tabsText);
			tvTitle.Text = label;

            ImageView image = (ImageView)indicator.FindViewById(Resource.Id.tabsImage);
			image.SetImageResource(tabresource);

			spec.SetIndicator (indicator);

			spec.SetContent (intent);
			TabHost.AddTab (spec);
            // Subscribed on every AddTab call, so after five tabs the handler runs five times per
            // change, each time setting the same colour.
            TabHost.TabChanged += new EventHandler<Android.Widget.TabHost.TabChangeEventArgs>(TabHost_TabChanged);
		}

        /// <summary>
        /// Sets the Crisis label (tab index 2) back to red after each switch.
        /// </summary>
        void TabHost_TabChanged(object sender, Android.Widget.TabHost.TabChangeEventArgs e)
        {
			((TextView)TabHost.TabWidget.GetChildAt(2).FindViewById(Resource.Id.tabsText)).SetTextColor(Android.Graphics.Color.ParseColor("#BD0E0E"));    
		}

	}
}
