// Stand-in data for the Geocoder (Android.Locations): known places in the Netherlands, each a line of
// latitude;longitude;address lines.
namespace Android.Host
{
	/// <summary>
	/// A fixed table of thirteen places, where Android's Geocoder asks a network service.
	/// </summary>
	internal static class Places
	{
		public const string Data = """
			52.0907;5.1214;Domplein 21;3512 JE Utrecht;Nederland
			52.0894;5.1100;Stationshal 12;3511 CE Utrecht;Nederland
			52.1560;5.3877;Stadhuisplein 1;3811 LM Amersfoort;Nederland
			52.3791;4.9003;Stationsplein 1;1012 AB Amsterdam;Nederland
			52.3812;4.6366;Grote Markt 2;2011 RD Haarlem;Nederland
			52.0776;4.3155;Spui 70;2511 BT Den Haag;Nederland
			51.9225;4.4792;Coolsingel 40;3011 AD Rotterdam;Nederland
			51.4400;5.4785;Stadhuisplein 1;5611 EM Eindhoven;Nederland
			50.8513;5.6909;Markt 78;6211 CV Maastricht;Nederland
			51.9779;5.9105;Eusebiusplein 1;6811 HE Arnhem;Nederland
			52.5126;6.0921;Grote Kerkplein 15;8011 PK Zwolle;Nederland
			53.2190;6.5680;Grote Markt 1;9712 HN Groningen;Nederland
			53.2027;5.7935;Hofplein 38;8911 HJ Leeuwarden;Nederland
			""";
	}
}
