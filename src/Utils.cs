/*
 * Gathers static helpers for the activities: the window background, string settings in shared
 * preferences, photo files in the personal folder, media store URIs and paths, JPEG thumbnails,
 * display details, and list and gallery views that start another activity on a tap. Tapped rows
 * pass their position as the "index" extra and gallery photos as "foto_index", so target screens
 * must read those same keys. Settings use one preferences store named meddossier, with
 * setInstelling and getInstelling as matching writer and reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Database;
using Android.Provider;
using Android.Media;
using Android.Net;
using Android.Graphics;
using Android.Util;


namespace MedDossier
{
    public static class Utils
    {

        public static void SetBackground(Activity a)
        {
            // Decoding with Argb8888 keeps full colour depth before the bitmap is wrapped as the
            // window's background drawable.
            Bitmap bitmap = BitmapFactory.DecodeResource(a.Resources, Resource.Drawable.background_main, new BitmapFactory.Options { InPreferredConfig = Bitmap.Config.Argb8888 });
            a.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.BitmapDrawable(a.Resources, bitmap));
        }

        public static void setInstelling(Activity t, string item, string waarde)
        {
            // getInstelling opens the same named store, so values written here are the ones it
            // returns.
            ISharedPreferences shared = t.GetSharedPreferences("meddossier", FileCreationMode.Append);
            ISharedPreferencesEditor editor = shared.Edit();
            editor.PutString(item, waarde);
            // Commit writes synchronously before returning, so a read straight afterwards sees the
            // new value.
            editor.Commit();
        }

        public static void verwijderFoto(string foto)
        {
            // The photo name is relative to the personal folder; File.Delete does nothing when the
            // file does not exist.
            System.IO.File.Delete(System.IO.Path.Combine(PersonalFolder(), foto));
        }

        public static Android.Net.Uri GetUri(Activity t)
        {
            // When external storage is mounted the new image entry goes to the external media
            // store, otherwise to the internal one; inserting empty ContentValues creates that
            // entry and returns its URI.
            bool SdInstalled = Android.OS.Environment.ExternalStorageState.Equals(Android.OS.Environment.MediaMounted);
            return t.ContentResolver.Insert(SdInstalled ? MediaStore.Images.Media.ExternalContentUri : MediaStore.Images.Media.InternalContentUri, new ContentValues());
        }

        public static void setList(TableRow tbr, List<string> items, Type act, Activity a)
        {
            // Clearing first lets this be called again to rebuild the list without duplicating
            // rows.
            tbr.RemoveAllViews();
            int index = 0;
            TableLayout tblExtra = a.LayoutInflater.Inflate(Resource.Layout.tlayout, tbr, false) as TableLayout;
            foreach (string item in items)
            {
                TableRow tcel = a.LayoutInflater.Inflate(Resource.Layout.tcelrow, tblExtra, false) as TableRow;
                View divider = a.LayoutInflater.Inflate(Resource.Layout.divider, tblExtra, false);
                TextView tv = tcel.FindViewById(Resource.Id.txtTitle) as TextView;
                tv.Text = item;
                // The position is stored as text in ContentDescription, e.g. the third item gets
                // "2", and the click handler converts it back for the index extra.
                tcel.ContentDescription = (index++).ToString();
                // With a null activity type the rows are still shown but get no click handler.
                if (act != null)
                {
                    tcel.Click += (sender, args) =>
                    {
                        Intent intent = new Intent();
                        intent.SetClass(a, act);
                        intent.PutExtra("index", Convert.ToInt32((sender as TableRow).ContentDescription));
                        a.StartActivity(intent);
                    };
                }
                tblExtra.AddView(tcel);
                // A divider follows every row, the last one included.
                tblExtra.AddView(divider);
            }
            tbr.AddView(tblExtra);
        }

        public static void toonFotos(Activity t, Gallery gallerie, List<string> fotos, string xmlclass, bool edit)		 
        {
            // create fotogallery
            gallerie.Adapter = new FotoListAdapter(t, fotos);
            ((FotoListAdapter)gallerie.Adapter).NotifyDataSetChanged();
            // The handler looks up the file name in the captured fotos list at tap time;
            // foto_index carries the position only when edit is true and -1 otherwise, so the
            // photo screen can tell the two cases apart.
            gallerie.ItemClick += (sender, args) =>
            {
                Intent intent = new Intent();
                intent.SetClass(t, typeof(ActivityFoto));
                intent.PutExtra("foto_file", fotos[args.Position]);
                intent.PutExtra("foto_class", xmlclass);
                if (edit)
                {
                    intent.PutExtra("foto_index", args.Position);
                }
                else
                {
                    intent.PutExtra("foto_index", -1);
                }
                t.StartActivity(intent);
            };
        }

        public static String PersonalFolder()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        }

        public static string getInstelling(Activity t, string item)
        {
            ISharedPreferences shared = t.GetSharedPreferences("meddossier", FileCreationMode.Append);
            // A key that was never set reads back as an empty string rather than null.
            return shared.GetString(item, string.Empty);
        }

        public static void createThumbnail(string src, string dst, int width, int height)
        {
            Bitmap bm = BitmapFactory.DecodeFile(src);
            // ExtractThumbnail scales and centre-crops the source to exactly width by height.
            Bitmap bmThumbnail = ThumbnailUtils.ExtractThumbnail(bm, width, height);

            // FileMode.Create overwrites an existing thumbnail at dst.
            FileStream thumb = new FileStream(dst, System.IO.FileMode.Create, FileAccess.Write, FileShare.Delete);
            BufferedStream stream = new BufferedStream(thumb);
            // JPEG at quality 80 out of 100.
            bmThumbnail.Compress(Bitmap.CompressFormat.Jpeg, 80, stream);
            // Closing the buffered stream first pushes its buffer into the file stream before that
            // stream is closed.
            stream.Close();
            stream.Dispose();
            thumb.Close();
            thumb.Dispose();

            // Both bitmaps are disposed to release their pixel memory right away.
            bmThumbnail.Dispose();
            bm.Dispose();
        }

        public static void ShowAlert(Activity t)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(t);

            alert.SetTitle("Toegangscode");
            alert.SetMessage("Voer uw toegangscode in");

            // Set an EditText view to get user input 
            EditText input = new EditText(t);
            alert.SetView(input);

            // The OK handler only shows the entered text in a toast; nothing else is done with it
            // here.
            alert.SetPositiveButton("OK", (a, c) =>
            {
                string value = input.Text;
                Toast.MakeText(t, "OK - " + value, ToastLength.Short).Show();
            });

            alert.SetNegativeButton("Annuleren", (a, c) =>
            {
                Toast.MakeText(t, "Annuleren", ToastLength.Short).Show();
            }
            );
            alert.Show();
        }

        public static string ShowDimensions(Display d)
        {
            // Builds multi-line text from the display's raw size, orientation, rotation and pixel
            // format, then appends the DisplayMetrics pixel size, dpi and density values.
            string dimension = string.Format("{0}x{1} Orientation {2}\nRotation {3}\nPixelFmt {4}",
                    d.Width, d.Height, d.Orientation, d.Rotation, d.PixelFormat);

            DisplayMetrics metrics = new DisplayMetrics();
            d.GetMetrics(metrics);
            dimension += string.Format("\n\n{0}x{1} dpiX {2}, dpiY {3}\nDensity{4}\nScaleDensity {5}\nDensity Dpi {6}",
                    metrics.WidthPixels, metrics.HeightPixels, metrics.Xdpi, metrics.Ydpi,
                    metrics.Density, metrics.ScaledDensity, metrics.DensityDpi);
            return dimension;
        }

        public static string getRealPathFromURI(Activity act, Android.Net.Uri contentUri)
        {
            // Only the Data column, which holds the file path of the media entry, is requested.
            string[] proj = { MediaStore.ImageColumns.Data };
            ContentResolver cr = act.ContentResolver;
            ICursor cursor = cr.Query(contentUri, proj, null, null, null);
            // A null or empty cursor yields null, and the cursor is closed on both paths when it
            // exists.
            if (cursor != null && cursor.Count > 0)
            {
                cursor.MoveToFirst();
                int data = cursor.GetColumnIndex(MediaStore.ImageColumns.Data);
                string path = cursor.GetString(data);
                cursor.Close();
                return path;
            }
            if (cursor != null)
                cursor.Close();
            return null;
        }

        public static int getWidth(Display d)
        {
            DisplayMetrics metrics = new DisplayMetrics();
            d.GetMetrics(metrics);
            // The width is in physical pixels, not density-independent units.
            return metrics.WidthPixels;
        }

        public static void setArrayWaarde(int resArray, String index, TextView tv, Activity t)
        {
            string[] items = t.Resources.GetStringArray(resArray);
            try
            {
                // index is an array position as text, e.g. "2" shows the third string and stores
                // "2" back in ContentDescription.
                tv.Text = items[Convert.ToInt32(index)];
                tv.ContentDescription = Convert.ToInt32(index).ToString();
            }
            catch (Exception)
            {
                // A non-numeric or out-of-range index clears the text and resets
                // ContentDescription to "0".
                tv.Text = string.Empty;
                tv.ContentDescription = "0";
            }
        }

    }
}
