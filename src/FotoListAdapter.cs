/*
 * Shows a list of photo files as thumbnails, each file name resolved against the app's personal
 * folder and scaled to a width of 250 pixels. Nothing is cached: every GetView call decodes the
 * full file again and builds a new ImageView.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Views;
using Android.Widget;
using System;
using System.IO;

namespace MedDossier
{
	public class FotoListAdapter: BaseAdapter
	{
		public List<string> Fotos { get; set; }
		
		private Context context;
		
		public FotoListAdapter(Context c, List<string> f)
		{
			context = c;
			Fotos = f;
		}
		
		public override int Count
		{
			get
			{
				// Reports 0 instead of throwing when Fotos is null.
				try
				{
					return Fotos.Count;
				}
				catch (Exception)
				{
					return 0;
				}
			}
		}
		
		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}
		
		public override long GetItemId(int position)
		{
			return 0;
		}
		
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var imageView = new ImageView(context);

			// An unreadable or missing file makes DecodeFile return null, and the next line then
			// throws.
			Bitmap bmp = BitmapFactory.DecodeFile(Path.Combine(Utils.PersonalFolder(), Fotos[position]));
			// The height keeps the aspect ratio: a 1000 by 800 image gives ratio 4.0 and hoogte
			// 200, so the thumbnail is 250 by 200.
			double ratio = bmp.Width / 250.0;
			int hoogte = Convert.ToInt32(bmp.Height / ratio);
			Bitmap smallBmp = ThumbnailUtils.ExtractThumbnail(bmp, 250, hoogte);
			imageView.SetImageBitmap(smallBmp);
			imageView.DrawingCacheEnabled = true;

			bmp.Dispose();
			smallBmp.Dispose();

			imageView.SetScaleType(ImageView.ScaleType.FitXy);
			
			return imageView;
		}
	}
}
