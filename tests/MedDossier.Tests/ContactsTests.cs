/*
 * Checks the contact picker on the doctor and ICE add screens. After the access code is given,
 * each add asks whether to pick a phone contact; a picked contact's name and number fill the form,
 * then show in the list and in the saved dossier.xml.
 */
using Xunit;

namespace MedDossier.Tests
{
	public class ContactsTests : Device
	{
		// The first add asks for the access code only; back on the list, the next add asks for a contact.
		private void AddAfterCode(string screenButton)
		{
			StartWithCode();
			// The first btnTop only brings up the code dialog. After back, the second btnTop opens
			// the add screen with the contact question.
			Run(screenButton, "tap btnTop", "enter 1234", "press OK", "back", "tap btnTop");
		}

		[Fact]
		public void PickingAContactFillsTheDoctorFormBackLeavesItEmptyAndAsksAgain()
		{
			AddAfterCode("tap btnMijnArtsen");
			// Backing out of the picker returns no contact: the name field stays empty and the
			// question is shown again.
			string screen = Run("press Ja", "back");
			Assert.Contains("tbxNaam EditText \"\" hint", screen);
			Assert.Contains("Wilt u een bestaande arts uit uw contactenlijst selecteren?", screen);

			// pick takes a name and a number separated by a semicolon and hands that contact back
			// to the app, which fills both fields.
			screen = Run("press Ja", "pick Dr. Jansen;0301234567");
			Assert.Contains("tbxNaam EditText \"Dr. Jansen\"", screen);
			Assert.Contains("tbxTelefoonnummer EditText \"0301234567\"", screen);
			// Saving with btnTop returns to the doctor list, which shows the picked name.
			Assert.Contains("artsenNaam TextView \"Dr. Jansen\"", Run("tap btnTop"));
			Assert.Contains("<PhoneNumber>0301234567</PhoneNumber>", DossierXml());

			// With two contacts on the phone, the one picked is read.
			screen = Run("tap btnTop", "press Ja", "pick Dr. Bakker;0207654321");
			Assert.Contains("tbxNaam EditText \"Dr. Bakker\"", screen);
			Assert.Contains("tbxTelefoonnummer EditText \"0207654321\"", screen);
		}

		[Fact]
		public void PickingAContactFillsTheIceForm()
		{
			AddAfterCode("tap btnNood");
			string screen = Run("press Ja", "pick Marie de Vries;0612345678");
			Assert.Contains("tbxNaam EditText \"Marie de Vries\"", screen);
			Assert.Contains("tbxTelefoonnummer EditText \"0612345678\"", screen);
			// The ICE form behaves the same way: after saving, the list shows the picked name and
			// the XML holds the picked number.
			Assert.Contains("icenaam TextView \"Marie de Vries\"", Run("tap btnTop"));
			Assert.Contains("<PhoneNumber>0612345678</PhoneNumber>", DossierXml());
		}
	}
}
