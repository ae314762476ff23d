/*
 * Checks the emergency screen opened from Thuis. It shows the address for the phone's position and
 * asks before calling 112. It also manages ICE contacts: name and number are required, contacts
 * are sorted by name, and they can be called, edited and deleted after a question. Each change is
 * checked against dossier.xml.
 */
using Xunit;

namespace MedDossier.Tests
{
	public class EmergencyTests : Device
	{
		[Fact]
		public void ThuisOpensTheEmergencyScreenWhichShowsTheNearestPlacesAddress()
		{
			StartWithCode();
			Assert.Contains("txtTop TextView \"Bij nood bellen\"", Run("tap btnNood"));
			// Each location fix replaces the shown address; two positions give two different
			// addresses.
			Assert.Contains("txtLocation TextView \"Domplein 21,3512 JE Utrecht,Nederland\"", Run("location 52.0907 5.1214"));
			Assert.Contains("txtLocation TextView \"Coolsingel 40,3011 AD Rotterdam,Nederland\"", Run("location 51.9225 4.47917"));
		}

		[Fact]
		public void Calling112AsksFirst()
		{
			StartWithCode();
			// Nee closes the question and stays on the emergency screen, with no dialog left open
			// and no call made.
			string screen = Run("tap btnNood", "tap btn112Bellen", "press Nee");
			Assert.Contains("\n[ActivityNood]\n", screen);
			Assert.DoesNotContain("dialog:", screen);
			// Only Ja sends a CALL intent with tel:112.
			Assert.Contains("action: android.intent.action.CALL\n  data: tel:112\n", Run("tap btn112Bellen", "press Ja"));
		}

		[Fact]
		public void IceContactsAreCheckedSortedShownCalledEditedAndDeletedAfterAsking()
		{
			StartWithCode();
			// The contact has a name but no number, so saving is refused.
			Run("tap btnNood", "tap btnTop", "enter 1234", "press OK", "type tbxNaam Zora", "tap btnTop");
			// With the name cleared and a number typed, saving is refused again, and no ICE
			// element reaches the XML.
			Assert.Contains("dialog: Verplicht veld", Run("press OK", "type tbxNaam ", "type tbxTelefoonnummer 0611111111", "tap btnTop"));
			Assert.DoesNotContain("<ICE>", DossierXml());

			// The name is typed back so that Zora saves; Anna is then added after declining the
			// contact question.
			Run("press OK", "type tbxNaam Zora", "tap btnTop", "tap btnTop", "press Nee", "type tbxNaam Anna", "type tbxTelefoonnummer 0622222222");
			string screen = Run("tap btnTop");
			// Anna is listed before Zora, even though Anna was added later.
			Assert.Contains("item 0:\n      icenaam TextView \"Anna\"\n    item 1:\n      icenaam TextView \"Zora\"", screen);

			// item listICE 1 opens Zora's detail.
			Assert.Contains("txtTelefoonnummer TextView \"0611111111\"", Run("item listICE 1"));
			Assert.Contains("data: tel:0611111111", Run("tap btnICEBellen"));
			Assert.Contains("txtRelatie TextView \"Zus\"", Run("back", "tap btnTop", "type tbxRelatie Zus", "tap btnTop"));

			// Nee keeps the contact, and the second delete asks again.
			Assert.Contains("dialog: Verwijderen", Run("tap btnTop", "tap btnVerwijderen", "press Nee", "tap btnVerwijderen"));
			screen = Run("press Ja");
			Assert.Contains("\n[ActivityNood]\n", screen);
			Assert.DoesNotContain("Zora", screen + DossierXml());
			Assert.Contains("Anna", DossierXml());
		}
	}
}
