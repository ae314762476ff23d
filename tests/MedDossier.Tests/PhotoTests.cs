/*
 * Checks how photos are stored and shown. The camera is fed a generated 1600x1200 JPEG, and the
 * tests follow the personal data's ID photo and a dossier item's photos, before and after saving.
 * Stored files are found by their suffix in the phone's files folder and matched against the names
 * in dossier.xml. ActivityFoto opens a photo and shows its delete button only when opened from an
 * edit screen.
 */
using System.IO;
using SkiaSharp;
using Xunit;

namespace MedDossier.Tests
{
	public class PhotoTests : Device
	{
		// The picture the camera takes: a real 1600x1200 JPEG.
		private string Picture()
		{
			// The file is written in the test's data folder, so each call overwrites the same
			// file.
			string file = Path.Combine(Data, "taken.jpg");
			using (var bitmap = new SKBitmap(1600, 1200))
			using (var canvas = new SKCanvas(bitmap))
			using (FileStream stream = File.Create(file))
			{
				canvas.Clear(SKColors.SkyBlue);
				// A plain sky-blue frame, encoded as a JPEG at quality 90.
				SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Jpeg, 90).SaveTo(stream);
			}
			return file;
		}

		private string NewDossierItem()
		{
			StartWithCode();
			// Opens a new item on the dossier tab with a title; StartWithCode starts the app, so
			// each test calls this once.
			return Run("tab 1", "enter 1234", "press OK", "tap btnTop", "type tbxTitel Knie");
		}

		[Fact]
		public void IdPhotoIsTakenShownAndDeletedAndTheViewOpensItWithoutDelete()
		{
			StartWithCode();
			Run("tap btnPersoonlijkeGegevens", "tap btnTop", "enter 1234", "press OK");
			// Tapping the empty ID slot sends a camera intent, and the photo command answers it
			// with the file.
			Assert.Contains("action: android.media.action.IMAGE_CAPTURE", Run("tap imgID1"));
			// The slot shows a 250x150 bitmap, while the stored file is 800x480; both are smaller
			// than the 1600x1200 picture taken.
			Assert.Contains("imgID1 ImageView bitmap 250x150", Run("photo " + Picture()));
			string id1 = Assert.Single(Directory.GetFiles(Phone.FilesDir, "*_id1.jpg"));
			SKImageInfo info = SKBitmap.DecodeBounds(id1);
			Assert.Equal((800, 480), (info.Width, info.Height));

			string screen = Run("tap imgID1");
			Assert.Contains("[ActivityFoto]", screen);
			// Opened from the edit screen, the photo screen shows its delete button.
			Assert.Contains("btnVerwijderen Button \"Verwijderen\"\n", screen);
			// Delete returns to the edit screen with the noimage drawable, and the stored file is
			// removed.
			Assert.Contains("imgID1 ImageView drawable noimage", Run("tap btnVerwijderen"));
			Assert.False(File.Exists(id1));

			// The second photo is saved with the personal data, and the XML names its file.
			Assert.Contains("imgID1 ImageView bitmap 250x150", Run("tap imgID1", "photo " + Picture(), "tap btnTop"));
			Assert.Contains(Path.GetFileName(Directory.GetFiles(Phone.FilesDir, "*_id1.jpg")[0]), DossierXml());
			// Opened from the view, the photo screen hides its delete button.
			Assert.Contains("btnVerwijderen Button \"Verwijderen\" (invisible)", Run("tap imgID1"));

			// A stored photo whose file is gone shows no picture in the view and the edit screen.
			File.Delete(Directory.GetFiles(Phone.FilesDir, "*_id1.jpg")[0]);
			// The ImageView line ends with neither a bitmap nor a drawable, in the view and then
			// in the edit screen.
			Assert.Contains("imgID1 ImageView\n", Run("back"));
			Assert.Contains("imgID1 ImageView\n", Run("tap btnTop"));
		}

		// A new item: its photos show, a tap opens the photo once, and delete works before the item is saved.
		[Fact]
		public void NewDossierItemPhotosAreTakenOpenedOnceDeletedAndSaved()
		{
			NewDossierItem();
			// Two photos give two gallery items and two thumbnail files.
			string screen = Run("tap btnFoto", "photo " + Picture(), "tap btnFoto", "photo " + Picture());
			Assert.Contains("item 1:\n        - ImageView bitmap 250x150", screen);
			string[] thumbs = Directory.GetFiles(Phone.FilesDir, "*_thumb.jpg");
			Assert.Equal(2, thumbs.Length);

			// item gallery 1 opens the second photo, and back returns to the edit screen.
			Assert.Contains("[ActivityFoto]", Run("item gallery 1"));
			Assert.Contains("[ActivityMedischDossierEdit]", Run("back"));
			// Deleting the first photo from its screen leaves one gallery item and one thumbnail,
			// before the item is ever saved.
			screen = Run("item gallery 0", "tap btnVerwijderen");
			Assert.Contains("item 0:", screen);
			Assert.DoesNotContain("item 1:", screen);
			Assert.Single(Directory.GetFiles(Phone.FilesDir, "*_thumb.jpg"));

			// After saving, opening item 0 shows its view with the remaining photo.
			screen = Run("tap btnTop", "item listView 0");
			Assert.Contains("[ActivityMedischDossierView]", screen);
			Assert.Contains("item 0:\n        - ImageView bitmap 250x150", screen);
			string kept = Path.GetFileName(Directory.GetFiles(Phone.FilesDir, "*_thumb.jpg")[0]);
			// The XML names the kept thumbnail in a string element.
			Assert.Contains("<string>" + kept + "</string>", DossierXml());
			Assert.Contains("btnVerwijderen Button \"Verwijderen\" (invisible)", Run("item gallery 0"));
		}

		// A saved item: a cancelled camera adds nothing, a new photo shows in its view, a tap opens it once.
		[Fact]
		public void SavedDossierItemGetsItsNewPhotoInItsViewAndACancelledCameraAddsNothing()
		{
			NewDossierItem();
			// Saves the item, then opens its view and its edit screen again.
			Run("tap btnTop", "item listView 0", "tap btnTop");
			// Going back from the camera returns no picture, so the gallery gets no item.
			Assert.DoesNotContain("item 0:", Run("tap btnFoto", "back"));
			Run("tap btnFoto", "photo " + Picture());
			Assert.Contains("[ActivityFoto]", Run("item gallery 0"));
			Assert.Contains("[ActivityMedischDossierEdit]", Run("back"));
			// Saving returns to the item's view, where the new photo shows as item 0.
			string screen = Run("tap btnTop");
			Assert.Contains("[ActivityMedischDossierView]", screen);
			Assert.Contains("item 0:\n        - ImageView bitmap 250x150", screen);
		}
	}
}
