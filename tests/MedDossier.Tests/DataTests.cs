/*
 * Tests the personal and medical data screens. Each test fills the fields, starts the app again on
 * the same data folder, and checks that the views and dossier.xml keep the values. The Kinds table
 * lets one loop add, edit, reread and delete each of the six item kinds, and another loop refuse
 * an item with an empty name. Edit screens are reached through EditScreen, which answers the code
 * dialog.
 */
using System;
using Xunit;

namespace MedDossier.Tests
{
	public class DataTests : Device
	{
		// Per kind of item: add button, row in the edit screen, row in the view, type picker, type 1's text, dated.
		private static readonly string[][] Kinds =
		{
			new[] { "btnErfelijkeAandoening", "tblErfelijkeAandoening", "tbrErfelijkeAandoeningen", null, null, "" },
			new[] { "btnVaccinatie", "tblVaccinatie", "tbrVaccinaties", null, null, "dated" },
			new[] { "btnAllergie", "tblAllergie", "tbrAllergieen", "btnAllergieTypepicker", "Medicijn", "" },
			new[] { "btnMedicatie", "tblMedicatie", "tbrMedicatie", "btnSoortpicker", "Bij behoefte", "dated" },
			new[] { "btnMedischeGeschiedenis", "tblMedischeGeschiedenis", "tbrMedischeGeschiedenis", null, null, "dated" },
			new[] { "btnProthese", "tblProthese", "tbrProthese", "btnProtheseTypepicker", "Hoortoestel", "" },
		};

		// A view's top button opens its edit screen, which asks for the access code.
		private string EditScreen()
		{
			// This assumes the code dialog comes up. The code is asked once per start, so each
			// test calls this only once after each Start or StartWithCode.
			return Run("tap btnTop", "enter 1234", "press OK");
		}

		[Fact]
		public void ThuisButtonsOpenTheirScreensAndTheAedStaysHidden()
		{
			// On the Thuis tab, the AED button is present but gone.
			Assert.Contains("btnAED Button \"AED in de buurt\" (gone)", StartWithCode());
			Assert.Contains("[ActivityPersoonlijkeGegevensView]", Run("tap btnPersoonlijkeGegevens"));
			Assert.Contains("[ActivityMedischeGegevensView]", Run("back", "tap btnMedischeGegevens"));
			Assert.Contains("[ActivityArtsen]", Run("back", "tap btnMijnArtsen"));
			Assert.Contains("[ActivityVerzekering]", Run("back", "tap btnVerzekeringen"));
		}

		[Fact]
		public void PersonalDataAreSavedAndShownAfterANewStart()
		{
			// Each entry pairs an edit field with its view name. For example, tbxBSN:BSN types
			// xBSN into tbxBSN and later expects txtPersoonlijkeGegevensBSN to show xBSN.
			string[] fields = "txtNaam:Naam tbxLengte:Lengte tbxGewicht:Gewicht tbxTelefoonnummer:Telefoonnummer tbxAdres:Adres tbxPostcode:Postcode tbxPlaats:Plaats tbxBSN:BSN tbxVerzekeraar:Verzekeraar tbxPolisnummer:Polisnummer tbxVerzekeringsTelefoon:TelefoonnummerVerzekeraar".Split(' ');
			StartWithCode();
			Assert.Contains("txtPersoonlijkeGegevensGeslacht TextView \"Niet ingevuld\"", Run("tap btnPersoonlijkeGegevens"));
			Assert.Contains("txtGeslacht TextView \"Niet ingevuld\"", EditScreen());
			// Choice 2 in the gender picker comes back after the restart as Vrouw and is stored as
			// Gender 2.
			Run("tap btnDatepicker", "date 1980-05-17", "tap btnGeslachtpicker", "choose 2", "press Selecteer");
			foreach (string field in fields)
				Run("type " + field.Split(':')[0] + " x" + field.Split(':')[1]);
			Assert.Contains("[ActivityPersoonlijkeGegevensView]", Run("tap btnTop"));

			Start();
			Assert.Contains("btnPersoonlijkeGegevens Button \"xNaam\"", Run("wait 3.5"));
			string screen = Run("tap btnPersoonlijkeGegevens");
			// The birth date is expected in the current culture's short date format.
			Assert.Contains("GeboorteDatum TextView \"" + new DateTime(1980, 5, 17).ToString("d") + "\"", screen);
			Assert.Contains("Geslacht TextView \"Vrouw\"", screen);
			foreach (string field in fields)
				Assert.Contains("txtPersoonlijkeGegevens" + field.Split(':')[1] + " TextView \"x" + field.Split(':')[1] + "\"", screen);
			Assert.Contains("<Gender>2</Gender>", DossierXml());
			Assert.Contains("<BSN>xBSN</BSN>", DossierXml());
		}

		[Fact]
		public void MedicalDataAreSavedAndShownAfterANewStart()
		{
			StartWithCode();
			string screen = Run("tap btnMedischeGegevens");
			Assert.Contains("Donor TextView \"Niet ingevuld\"", screen);
			Assert.Contains("Bloedgroep TextView \"Niet ingevuld\"", screen);
			screen = EditScreen();
			Assert.Contains("txtDonor TextView \"Niet ingevuld\"", screen);
			Assert.Contains("txtBloedgroep TextView \"Niet ingevuld\"", screen);
			// Donor choice 2 and blood group choice 8 come back after the restart as Nee and O-,
			// and the blood group is stored as 8.
			Run("tap btnDonorpicker", "choose 2", "press Selecteer", "tap btnBloedgroeppicker", "choose 8", "press Selecteer");
			Assert.Contains("[ActivityMedischeGegevensView]", Run("type tbxBloeddruk1 120", "type tbxBloeddruk2 80", "tap btnTop"));

			Start();
			screen = Run("wait 3.5", "tap btnMedischeGegevens");
			Assert.Contains("Donor TextView \"Nee\"", screen);
			Assert.Contains("Bloedgroep TextView \"O-\"", screen);
			Assert.Contains("Bovendruk TextView \"120\"", screen);
			Assert.Contains("Onderdruk TextView \"80\"", screen);
			Assert.Contains("<BloodGroup>8</BloodGroup>", DossierXml());
		}

		[Fact]
		public void EachKindOfItemIsAddedShownEditedAndDeletedAfterAsking()
		{
			// The date text expected for the dated kinds, in the current culture's short format.
			string date = new DateTime(2020, 3, 4).ToString("d");
			StartWithCode();
			Run("tap btnMedischeGegevens");
			EditScreen();
			for (int i = 0; i < Kinds.Length; i++)
			{
				string[] kind = Kinds[i];
				Run("tap " + kind[0], "type tbxNaam Item" + i);
				// Only kinds that have a type picker choose type 1; the fifth column holds the
				// text that type shows.
				if (kind[3] != null)
					Run("tap " + kind[3], "choose 1", "press Selecteer");
				// Kinds marked dated get 2020-03-04. After the restart, the others must show no
				// date.
				if (kind[5] != "")
					Run("tap btnDatepicker", "date 2020-03-04");
				Assert.Contains("txtTitle TextView \"Item" + i + "\"", Run("tap btnTop"));
				// Tapping a row's title in the edit table opens that item's edit screen, whose
				// title ends in wijzigen.
				Assert.Contains("wijzigen\"", Run("tap " + kind[1] + "/txtTitle"));
				Assert.Contains("txtTitle TextView \"Nieuw" + i + "\"", Run("type tbxNaam Nieuw" + i, "tap btnTop"));
			}
			// Saves the medical data edit screen, so that all six items reach the dossier before
			// the restart.
			Run("tap btnTop");

			Start();
			Run("wait 3.5", "tap btnMedischeGegevens");
			for (int i = 0; i < Kinds.Length; i++)
			{
				// The view's rows are found by the third column; each row opens a detail screen,
				// which back leaves.
				string screen = Run("tap " + Kinds[i][2] + "/txtTitle");
				Assert.Contains("TextView \"Nieuw" + i + "\"", screen);
				if (Kinds[i][4] != null)
					Assert.Contains("TextView \"" + Kinds[i][4] + "\"", screen);
				// This check works both ways: the date must appear for dated kinds and must be
				// absent for the others.
				Assert.Equal(Kinds[i][5] != "", screen.Contains("txtDatum TextView \"" + date + "\""));
				Run("back");
			}

			EditScreen();
			for (int i = 0; i < Kinds.Length; i++)
			{
				// Nee keeps the item's edit screen open with its delete button; Ja then removes
				// the item from the table.
				Assert.Contains("btnVerwijderen", Run("tap " + Kinds[i][1] + "/txtTitle", "tap btnVerwijderen", "press Nee"));
				Assert.DoesNotContain("Nieuw" + i, Run("tap btnVerwijderen", "press Ja"));
			}
			// After saving, no item text is left in the XML.
			Run("tap btnTop");
			Assert.DoesNotContain("Nieuw", DossierXml());
		}

		[Fact]
		public void AnItemWithAnEmptyNameIsRefusedAndItsScreenStaysOpen()
		{
			StartWithCode();
			Run("tap btnMedischeGegevens");
			EditScreen();
			foreach (string[] kind in Kinds)
			{
				// Saving with an empty name shows a dialog whose only button is OK. OK returns to
				// the same edit screen, and back leaves the table without a new row.
				Assert.Contains("buttons: [OK]", Run("tap " + kind[0], "tap btnTop"));
				Assert.Contains("tbxNaam EditText", Run("press OK"));
				Assert.DoesNotContain("txtTitle", Run("back"));
			}
		}
	}
}
