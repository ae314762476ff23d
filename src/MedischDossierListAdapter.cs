/*
 * Lists the dossier's mini-dossier entries newest first, showing the title and date in each row.
 * UpdateData sorts a copy at construction and again on NotifyDataSetChanged, and GetView and
 * GetItemAtPosition index that copy.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
 
namespace MedDossier
{
	public class MedischDossierListAdapter : BaseAdapter
	{
		private Activity context;
		public List<MiniDossier> items;
				
		public MedischDossierListAdapter(Activity context)
		{
			this.context = context;
			UpdateData();
		}
		
		public void UpdateData()
		{
			// DateTime.Parse uses the current culture, so a Datum that is null or does not parse
			// throws here, already in the constructor. OrderByDescending is stable, so entries
			// with equal dates keep their stored order.
			items = Session.SessionDossier.Medisch.MiniDossier.OrderByDescending(md => System.DateTime.Parse(md.Datum)).ToList();
		}
		
		public override int Count { get { return items.Count; } }
		 
	    public override Java.Lang.Object GetItem(int position)
	    {
	        return position;
	    }
	 
	    public override long GetItemId(int position)
	    {
	        return position;
	    }
		
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = items[position];
			
			// Recycled rows are reused; both text fields are overwritten, so no old values remain.
			var view = (convertView ??
			            context.LayoutInflater.Inflate(
			                Resource.Layout.MerkerListItemLayout,
			                parent,
			                false)) as LinearLayout;
			
			var titel = view.FindViewById<TextView>(Resource.Id.merkerTitel);
			var datum = view.FindViewById<TextView>(Resource.Id.merkerDatum);
			titel.SetText(item.Titel, TextView.BufferType.Normal);
			// The date is shown as stored, not reformatted from the parsed value.
			datum.SetText(item.Datum, TextView.BufferType.Normal);
			
			return view;
		}
		
		public MiniDossier GetItemAtPosition(int position)
		{
			return items[position];
		}
		
		public override void NotifyDataSetChanged()
		{
		    UpdateData();
		    base.NotifyDataSetChanged();
		}
	}
}
