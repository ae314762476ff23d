/*
 * Shows a stored photo scaled to the display width and, when a "foto_index" extra is given, lets
 * the user delete it. The "foto_class" extra decides which dossier field owns the photo. The file
 * name is resolved under Utils.PersonalFolder() both for decoding and for display.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using Android.Views;

using Java.IO;
using Java.Lang;

using System.IO;
using Android.Provider;
using Android.Database;
using Environment = Android.OS.Environment;

using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using Android.Graphics;

using Android.Gms.Analytics;

namespace MedDossier {
    [Activity(Label = "ActivityFoto")]
    public class ActivityFoto : ActivityTemplate {
        private ImageView imgFoto;
        private Button btnVerwijderen;

        /// <summary>
        /// foto_file is a file name relative to the personal folder; foto_class is matched against
        /// the three keys handled in btnVerwijderen_Click.
        /// </summary>
        private string foto_file;
        private string foto_class;
        private int foto_index;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            foto_file = Intent.GetStringExtra("foto_file");
            foto_class = Intent.GetStringExtra("foto_class");
            foto_index = Intent.GetIntExtra("foto_index", -1);
            Log("FOTO_INDEX: " + foto_index);

            this.setActivity(Resource.Layout.activity_foto, "Foto bekijken", ButtonType.Geen);

            imgFoto = FindViewById<ImageView>(Resource.Id.imgFoto);

            // Calculate ratio of image
            Bitmap photo = BitmapFactory.DecodeFile(System.IO.Path.Combine(Utils.PersonalFolder(), foto_file));
            // The bitmap is decoded only to read its size. The height keeps the aspect ratio: a
            // 2000×1500 photo on a 1000-pixel-wide display gives ratio 2.0 and height 1500 / 2.0 =
            // 750. Convert.ToInt32 rounds the double to the nearest integer.
            int ImgWidth = Utils.getWidth(WindowManager.DefaultDisplay);
            double ratio = (double)photo.Width / ImgWidth;
            int ImgHeight = System.Convert.ToInt32(photo.Height / ratio);
            photo.Dispose();

            TableRow.LayoutParams editParams = new TableRow.LayoutParams(ImgWidth, ImgHeight);
            imgFoto.LayoutParameters = editParams;

            Log(Utils.ShowDimensions(WindowManager.DefaultDisplay));

            btnVerwijderen = FindViewById<Button>(Resource.Id.btnVerwijderen);
            btnVerwijderen.Click += new EventHandler(btnVerwijderen_Click);

            // -1, the default when the extra is missing, hides delete because there is no list
            // position to remove.
            if (foto_index == -1) {
                btnVerwijderen.Visibility = ViewStates.Invisible;
            } else {
                btnVerwijderen.Visibility = ViewStates.Visible;
            }
            
            imgFoto.SetImageURI(Android.Net.Uri.Parse(System.IO.Path.Combine(Utils.PersonalFolder(), foto_file))); // Invullen filepad vd file
            imgFoto.DestroyDrawingCache();
            imgFoto.Dispose();
            imgFoto = null;
        }

        private void btnVerwijderen_Click(object sender, EventArgs e) {
            // Each case deletes the file, clears the matching reference and closes the screen; a
            // class not listed changes nothing and keeps the screen open. For "medischdossier",
            // foto_index is the position in SessionMiniDossier.Fotos and is removed with RemoveAt.
            switch (foto_class) {
                case "medischdossier":
                    Utils.verwijderFoto(foto_file);
                    Session.SessionMiniDossier.Fotos.RemoveAt(foto_index);
                    Finish();
                        break;

                case "id1":
                    Utils.verwijderFoto(foto_file);
                    Session.SessionDossier.Persoonlijk.Paspoort.Foto1 = string.Empty;
                    Finish();
                    break;

                case "id2":
                    Utils.verwijderFoto(foto_file);
                    Session.SessionDossier.Persoonlijk.Paspoort.Foto2 = string.Empty;
                    Finish();
                    break;
            }
        }
    }
}
