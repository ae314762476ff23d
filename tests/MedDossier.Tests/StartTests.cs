/*
 * Drives a first launch through splash, disclaimer and access-code entry to the tab screen,
 * checking the screen text and the saved preferences, then starts again to confirm the stored
 * settings lead straight to the tabs.
 */
using System.IO;
using Xunit;

namespace MedDossier.Tests
{
	public class StartTests : Device
	{
		[Fact]
		public void FirstStartSetsTheCodeAndOpensTheTabsThenANewStartGoesStraightToThem()
		{
			Assert.Contains("[ActivitySplash]", Start());
			Assert.True(File.Exists(Path.Combine(Phone.FilesDir, "dossier.xml")));
			string disclaimer = Run("wait 3.5");
			Assert.Contains("[ActivityDisclaimer]", disclaimer);
			Assert.Contains("privégegevens.\n", disclaimer);
			Assert.Contains("012-3456780.\"", disclaimer);
			Assert.Contains("txtTop TextView \"Voer uw toegangscode in\"", Run("tap btnTop"));
			// Tapping btnTop again with no code typed must raise a dialog, which the next step
			// dismisses with OK.
			Assert.Contains("dialog: ", Run("tap btnTop"));

			string screen = Run("press OK", "type tbxWachtwoord 1234", "tap chkInstellingGGZ", "tap btnTop");
			Assert.Contains("[ActivityTab > ActivityThuis]", screen);
			Assert.Contains("tabs: [0 Thuis] | 1 Dossier | 2 Crisis #BD0E0E | 3 Instellingen | 4 Informatie", screen);
			Assert.Contains("txtTop TextView \"In geval van nood\"", screen);
			string settings = File.ReadAllText(Path.Combine(Data, "shared_prefs", "meddossier.xml"));
			Assert.Contains("<string name=\"pincode\">1234</string>", settings);
			Assert.Contains("<string name=\"ggz\">1</string>", settings);
			Assert.Contains("<string name=\"disclaimer\">akkoord</string>", settings);

			screen = Run("tab 3");
			// The four-digit code shows as four mask dots.
			Assert.Contains("txtWachtwoord TextView \"••••\"", screen);
			Assert.Contains("txtInstellingGGZView TextView \"ja\"", screen);

			// This start keeps the stored preferences.
			Start();
			Assert.Contains("[ActivityTab > ActivityThuis]", Run("wait 3.5"));
		}
	}
}
