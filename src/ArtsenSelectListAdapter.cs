/*
 * Shows the session's specialists sorted by name as a pick list and marks the row whose name
 * equals selected_naam with a tick. It works on a sorted snapshot that NotifyDataSetChanged
 * rebuilds. A change to selected_naam appears when the rows are next drawn, for instance after
 * NotifyDataSetChanged.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using MedDossier;

public class ArtsenSelectListAdapter : BaseAdapter
{
    /// <summary>
    /// Compared by name, so every specialist sharing the selected name gets a tick.
    /// </summary>
    public string selected_naam = string.Empty;
	private Activity context;
	public List<Specialist> items;
			
	public ArtsenSelectListAdapter(Activity context)
	{
		this.context = context;
		UpdateData();
	}
	
	public void UpdateData()
	{		
		items = Session.SessionDossier.Medisch.Specialisten.OrderBy(sp => sp.Naam).ToList();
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
		
		// A new row is inflated on every call and convertView is not reused, so each row's tick is
		// set from scratch.
		var view = context.LayoutInflater.Inflate(
		                Resource.Layout.ListItemArtsenLayout,
		                parent,
		                false) as LinearLayout;
		
		var naam = view.FindViewById<TextView>(Resource.Id.artsenNaam);
		
		// The tick sits on the right of the text; the else branch leaves the row with no drawable.
		if(item.Naam == selected_naam)
			naam.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.tick, 0);
		else
			naam.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);
		
		naam.SetText(item.Naam, TextView.BufferType.Normal);
		
		return view;
	}
	
	public Specialist GetItemAtPosition(int position)
	{
		return items[position];
	}
	
	public override void NotifyDataSetChanged()
	{
	    UpdateData();
	    base.NotifyDataSetChanged();
	}		
}
