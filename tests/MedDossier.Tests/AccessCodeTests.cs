/*
 * Checks when the app asks for the access code. Right after the code is set on the first start, it
 * does not ask. After a new start, the first guarded edit screen or the dossier tab asks, and once
 * the code is given nothing asks again until the next start or until the settings are saved. A
 * wrong code asks again, and cancel closes an edit screen but leaves the dossier tab open.
 */
using Xunit;

namespace MedDossier.Tests
{
	public class AccessCodeTests : Device
	{
		/// <summary>
		/// The text the phone prints while the access-code dialog is open; every check in this
		/// class looks for it in the printed screen.
		/// </summary>
		private const string Asks = "dialog: Uw toegangscode";

		[Fact]
		public void TheCodeGuardsChangesAndTheDossierUntilGivenThenUntilANewStartOrSavedSettings()
		{
			Start();
			Assert.DoesNotContain(Asks, Run("wait 3.5", "tap btnTop"));
			Run("type tbxWachtwoord 1234", "tap btnTop");
			Start();
			Assert.DoesNotContain(Asks, Run("wait 3.5", "tap btnPersoonlijkeGegevens", "back", "tab 2"));
			// The crisis edit screen stays invisible under the dialog until the code is given.
			string screen = Run("tap btnTop");
			Assert.Contains("root ScrollView (invisible)", screen);
			Assert.Contains(Asks, screen);
			Assert.Contains("tbxCrisisHoeTeHandelen", Run("enter 1234", "press OK"));
			// The code was given in this start, so the dossier tab now shows its list without
			// asking.
			Assert.Contains("listView ListView", Run("back", "tab 1"));
			Assert.DoesNotContain(Asks, Run("tab 0", "tap btnMijnArtsen", "tap btnTop"));
			// Nee dismisses the contact question that the doctor add screen opens with. On tab 3,
			// the second btnTop saves the settings, and the third tap then asks for the code
			// again.
			Assert.Contains(Asks, Run("press Nee", "back", "back", "tab 3", "tap btnTop", "tap btnTop", "tap btnTop"));
			Start();
			Assert.Contains(Asks, Run("wait 3.5", "tab 1"));
		}

		[Fact]
		public void AWrongCodeAsksAgainAndCancelClosesAnEditScreenButNotTheDossierTab()
		{
			StartWithCode();
			// 99 is not the code that StartWithCode set, so the dialog comes back and the dossier
			// list stays invisible behind it.
			string screen = Run("tab 1", "enter 99", "press OK");
			Assert.Contains(Asks, screen);
			Assert.Contains("root LinearLayout (invisible)", screen);
			screen = Run("press Annuleren");
			Assert.Contains("[ActivityTab > ActivityMedischDossier]", screen);
			Assert.Contains("root LinearLayout (invisible)", screen);
			Assert.Contains(Asks, Run("tab 2", "tap btnTop"));
			Assert.Contains("[ActivityTab > ActivityCrisisView]", Run("press Annuleren"));
		}
	}
}
