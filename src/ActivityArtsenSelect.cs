/*
 * Lists the dossier's specialists so the user can choose either a GP or a treater, depending on
 * the "edittype" extra, with the incoming name highlighted. Tapping a row returns that name as the
 * "result" extra with Result.Ok and closes the screen. The top button opens ActivityArtsenEdit to
 * add a specialist, and OnResume refreshes the adapter so a newly added one appears.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MedDossier
{
	[Activity (Label = "ActivityArtsenSelect")]			
	public class ActivityArtsenSelect : ActivityTemplate
	{
		ArtsenSelectListAdapter listAdapter;
		ListView listView;
		string naam;
		int edittype;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			// A missing extra defaults to GP mode; the mode only chooses the title and which extra
			// supplies the preselected name.
			edittype = this.Intent.GetIntExtra("edittype", Constants.SELECT_HUISARTS);
			
			if(edittype == Constants.SELECT_HUISARTS)
			{
				setActivity(Resource.Layout.Artsen_select, "Selecteer een huisarts", ButtonType.Toevoegen);
				naam = this.Intent.GetStringExtra("huisarts");
			}
			else
			{
				setActivity(Resource.Layout.Artsen_select, "Selecteer een behandelaar", ButtonType.Toevoegen);
				naam = this.Intent.GetStringExtra("behandelaar");
			}
			
			btnTop.Click += new EventHandler(btnTop_Click);
			
			listAdapter = new ArtsenSelectListAdapter(this);
			listAdapter.selected_naam = naam;
			
			listView = FindViewById<ListView>(Resource.Id.ArtsenSelectView);
			listView.Adapter = listAdapter;
			((ArtsenSelectListAdapter)listView.Adapter).NotifyDataSetChanged();
			
			listView.ItemClick += listView_ItemClick;
		}
		
		void btnTop_Click(object sender, EventArgs e)
		{
			StartActivity(typeof(ActivityArtsenEdit));
		} 
		
		void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			Specialist item = listAdapter.GetItemAtPosition(e.Position);

			listAdapter.selected_naam = item.Naam;
			// Redraws the visible rows so the new highlight shows just before the activity
			// finishes.
			listView.InvalidateViews();
			
			Intent backIntent = new Intent();
			backIntent.PutExtra("result", item.Naam);
			this.SetResult (Result.Ok, backIntent); 
			
			this.Finish();
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			
			RunOnUiThread(() => {
				listAdapter.NotifyDataSetChanged();
			});
		}
	}
}
