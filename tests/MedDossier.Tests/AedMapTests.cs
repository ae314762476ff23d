using Xunit;

namespace MedDossier.Tests
{
	public class AedMapTests : Device
	{
		[Fact]
		public void TheMapStartsOnTheMiddleOfTheCountryThenFollowsThePhonesPosition()
		{
			StartWithCode();
			string screen = Run("start ActivityAED");
			Assert.Contains("txtTop TextView \"AED in de buurt\"\n  btnTop Button \"\" (invisible)", screen);
			// Before any fix, the map centres on a fixed point at zoom 13.
			Assert.Contains("map at 52.2260351, 5.3105003 zoom 13", screen);
			Assert.Contains("map at 51.9225, 4.47917 zoom 13", Run("location 51.9225 4.47917"));

			// Away from the map it gets no fixes; back on it, it shows the last one it had.
			Assert.Contains("map at 51.9225, 4.47917 zoom 13", Run("start ActivityNood", "location 52.0907 5.1214", "back"));
		}
	}
}
