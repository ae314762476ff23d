/*
 * Covers the dossier's list screens: doctors, insurances, the crisis plan, dossier items, refused
 * empty fields, and the information tab. Each test starts with StartWithCode and gives the code at
 * the first guarded screen. It then adds, edits, calls and deletes through Run, and checks both
 * the printed screen and dossier.xml. Calls and links are checked through the intent data the
 * phone prints, such as a tel: line.
 */
using Xunit;

namespace MedDossier.Tests
{
	public class DossierTests : Device
	{
		// From the Thuis tab, the first guarded screen asks the access code.
		private void AddDoctor(string name, string phone)
		{
			// enter and OK expect the code dialog, which comes only until the code is given in
			// this start. This is why the helper runs once per start.
			Run("tap btnMijnArtsen", "tap btnTop", "enter 1234", "press OK", "type tbxNaam " + name, "type tbxTelefoonnummer " + phone, "tap btnTop", "back");
		}

		[Fact]
		public void DoctorsAreAddedSortedCalledEditedAndDeleted()
		{
			StartWithCode();
			AddDoctor("Zwart", "0101");
			// With the code already given, the add button goes straight to the contact question.
			Assert.Contains("dialog: Contact selecteren", Run("tap btnMijnArtsen", "tap btnTop"));
			string screen = Run("press Nee", "type tbxNaam Appel", "type tbxTelefoonnummer 0202", "tap btnTop");
			// The list is sorted by name, so Appel, added later, comes before Zwart.
			Assert.Matches("\"Appel\"\\s+item 1:\\s+artsenNaam TextView \"Zwart\"", screen);
			// Item 0 is Appel, so the call intent carries Appel's number.
			Assert.Contains("data: tel:0202", Run("item listView 0", "tap btnArtsBellen"));
			// From the detail screen, btnTop opens the edit screen; after saving, the detail shows
			// the new name.
			Assert.Contains("txtArtsDetailNaam TextView \"Bakker\"", Run("back", "tap btnTop", "type tbxNaam Bakker", "tap btnTop"));
			Assert.Contains("deze arts wilt verwijderen?", Run("tap btnTop", "tap btnVerwijderen"));
			// On this screen the delete is confirmed with Verwijderen, where other screens use Ja.
			Assert.DoesNotContain("Bakker", Run("press Verwijderen"));
			Assert.Contains("<PhoneNumber>0101</PhoneNumber>", DossierXml());
			Assert.DoesNotContain("Bakker", DossierXml());
		}

		[Fact]
		public void InsurancesShowTheInsurerCallItAndKeepExtraOnes()
		{
			StartWithCode();
			// With no insurer filled in the personal data, the insurance table is hidden.
			Assert.Contains("tblVerzekering TableLayout (invisible)", Run("tap btnVerzekeringen"));
			// The insurer name, policy number and phone number typed in the personal data are what
			// the insurance screen shows and calls.
			Run("back", "tap btnPersoonlijkeGegevens", "tap btnTop", "enter 1234", "press OK", "type tbxVerzekeraar Zilver", "type tbxPolisnummer P7", "type tbxVerzekeringsTelefoon 0800", "tap btnTop", "back");
			string screen = Run("tap btnVerzekeringen");
			Assert.Contains("\"Zilver - polisnummer P7\"", screen);
			// The hint line shows while there are no extra insurances and becomes invisible once
			// one is added.
			Assert.Contains("verzekeringen toe.\"\n", screen);
			Assert.Contains("data: tel:0800", Run("tap btnVerzekering"));
			Assert.Contains("toe.\" (invisible)", Run("back", "tap btnTop", "type tbxNaam Tand", "tap btnTop"));
			// item lstVerzekering 0 opens the added insurance, and btnTop edits it.
			Assert.Contains("txtNaam TextView \"Tand 2\"", Run("item lstVerzekering 0", "tap btnTop", "type tbxNaam Tand 2", "tap btnTop"));
			Assert.Contains("<Name>Tand 2</Name>", DossierXml());
			Assert.DoesNotContain("Tand", Run("tap btnTop", "tap btnVerwijderen", "press Ja"));
			Assert.DoesNotContain("Tand", DossierXml());
		}

		[Fact]
		public void TheCrisisPlanIsEditedWithChosenDoctorsAndCallsFromTheTab()
		{
			StartWithCode();
			AddDoctor("Zwart", "0101");
			// tab 2 opens the crisis edit screen without the dialog, because AddDoctor already
			// gave the code.
			Run("tab 2", "tap btnTop", "type tbxCrisisHoeTeHandelen Rustig", "type tbxContactpersoonNummer 0606", "type tbxCrisisdienstNummer 0303");
			// Tapping the GP row opens a doctor selector; its btnTop goes through the contact
			// question to add Appel.
			Run("tap txtCrisisDetailHuisarts", "tap btnTop", "press Nee", "type tbxNaam Appel", "type tbxTelefoonnummer 0202", "tap btnTop");
			// Appel sorts before Zwart. So item 1 sets Zwart as GP, and item 0 in the treater's
			// selector sets Appel.
			Run("item ArtsenSelectView 1", "tap txtCrisisDetailBehandelaar", "item ArtsenSelectView 0");
			// Opening the selector again marks the chosen doctor with a tick.
			Assert.Contains("\"Zwart\" [tick]", Run("tap txtCrisisDetailHuisarts"));
			// back leaves the selector and btnTop saves the plan, which then shows the text that
			// was typed.
			Assert.Contains("TextView \"Rustig\"", Run("back", "tap btnTop"));
			Assert.Contains("tel:0101", Run("tap txtCrisisDetailHuisarts"));
			Assert.Contains("tel:0202", Run("back", "tap txtCrisisDetailBehandelaar"));
			Assert.Contains("tel:0606", Run("back", "tap txtCrisisDetailContactpersoon"));
			Assert.Contains("tel:0303", Run("back", "tap txtCrisisDetailCrisisdienst"));
			Assert.Contains("[ActivityPersoonlijkeGegevensView]", Run("back", "tap txtCrisisDetailPersoonsgegevens"));
			Assert.Matches("<Behandelaar>Appel</Behandelaar>\\s+<Huisarts>Zwart<", DossierXml());
		}

		[Fact]
		public void WithTheGgzSettingTheCrisisServiceIsFixedAndTheGpHidden()
		{
			StartWithCode();
			// The GGZ option is ticked and saved; after the save, the crisis edit screen asks for
			// the code again.
			Run("tab 3", "tap btnTop", "enter 1234", "press OK", "tap chkInstellingGGZ", "tap btnTop", "tab 2");
			// With this setting, the crisis service number is fixed and read-only.
			Assert.Contains("\"012-3456789\" (read-only)", Run("tap btnTop", "enter 1234", "press OK"));
			string screen = Run("tap btnTop");
			Assert.Contains("trCrisisDetailGGZ TableRow\n", screen);
			Assert.Contains("trCrisisDetailHuisarts2 TableRow (gone)", screen);
			Assert.Contains("tel:012-3456789", Run("tap txtCrisisDetailCrisisdienst"));
		}

		[Fact]
		public void DossierItemsAreListedNewestFirstViewedEditedAndDeleted()
		{
			StartWithCode();
			// tab 1 asks for the code before the dossier list shows; the first item is dated
			// 2020-03-04.
			Run("tab 1", "enter 1234", "press OK", "tap btnTop", "type tbxTitel Oud", "tap btnDatepicker", "date 2020-03-04", "tap btnTop");
			string screen = Run("tap btnTop", "type tbxTitel Nieuw", "tap btnDatepicker", "date 2024-05-06", "tap btnTop");
			// The 2024 item is item 0 and the 2020 item is item 1, so the list runs newest first
			// even though the older one was added first.
			Assert.Matches("\"Nieuw\"[^\"]+\"[^\"]*2024\"\\s+item 1:\\s+merkerTitel TextView \"Oud\"", screen);
			// item listView 1 opens the older item.
			Assert.Contains("txtTitel TextView \"Oud 2\"", Run("item listView 1", "tap btnTop", "type tbxTitel Oud 2", "tap btnTop"));
			Assert.Contains("<Title>Oud 2</Title>", DossierXml());
			Assert.Contains("dossier-item verwijderen?", Run("tap btnTop", "tap btnVerwijderen"));
			Assert.DoesNotContain("Oud", Run("press Ja"));
			Assert.DoesNotContain("Oud", DossierXml());
			// Starting the item view directly shows the dossier tab instead.
			Assert.Contains("[ActivityTab > ActivityMedischDossier]", Run("start ActivityMedischDossierView"));
		}

		[Fact]
		public void EmptyMandatoryFieldsAreRefused()
		{
			StartWithCode();
			// A doctor with no phone number, and then one with no name, are both refused with the
			// Verplichte velden dialog.
			Assert.Contains("Verplichte velden", Run("tap btnMijnArtsen", "tap btnTop", "enter 1234", "press OK", "type tbxNaam Zwart", "tap btnTop"));
			Assert.Contains("Verplichte velden", Run("press OK", "type tbxNaam", "type tbxTelefoonnummer 0101", "tap btnTop"));
			// An insurance with no name gives Fout, and a dossier item with no title gives Let op.
			Assert.Contains("dialog: Fout", Run("press OK", "back", "back", "tap btnVerzekeringen", "tap btnTop", "tap btnTop"));
			Assert.Contains("dialog: Let op", Run("press OK", "back", "back", "tab 1", "tap btnTop", "tap btnTop"));
			Run("press OK", "back");
			// After all the refused saves, the dossier, specialist and extra insurance lists are
			// still empty in the XML.
			Assert.Matches("<MiniDossier />[\\s\\S]*<Specialists />[\\s\\S]*<AdditionalEnsurances />", DossierXml());
		}

		[Fact]
		public void TheInformationTabShowsTheVersionAndOpensEachLink()
		{
			StartWithCode();
			Assert.Contains("MedDossier (1.0)\"", Run("tab 4"));
			// Each entry pairs a control with the data its tap must open; the loop splits each
			// entry at the space.
			string[] links = { "btnGZZ http://www.partner-one", "btnLANVATO http://www.partner-two", "btnNS http://www.partner-three", "btnMelrobex http://www.partner-four",
				"tbrFreed http://www.developer", "tbrAED http://www.aed4.eu/", "txtWaardeer market://details?id=nl.freed.meddossier" };
			foreach (string link in links)
			{
				Assert.Contains("data: " + link.Split(' ')[1], Run("tap " + link.Split(' ')[0]));
				Run("back");
			}
			// Sharing carries a fixed subject, and the complaint link opens a mail chooser with an
			// address and a title.
			Assert.Contains("SUBJECT: Dit moet je even bekijken!", Run("tap tbrDelen"));
			string mail = Run("back", "tap txtKlacht");
			Assert.Contains("EMAIL: pr@partner-one.example", mail);
			Assert.Contains("TITLE: Stuur een e-mail", mail);
			Assert.Contains("[ActivityDisclaimer]", Run("back", "tap txtDisclaimer"));
			// btnTop on the disclaimer returns to the information tab.
			Assert.Contains("[ActivityTab > ActivityInformatie]", Run("tap btnTop"));
		}
	}
}
