// Stand-in for the AED server www.aed4.eu: answers the app's aed.query.region from aeds.json beside it.
using System.Text.Json.Nodes;

var aeds = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "aeds.json"))).AsArray();
var app = WebApplication.Create(args);

app.MapGet("/", (string page, string method, double lat, double lon, double north, double west, double south, double east, int validated, int available) =>
{
	if (page != "mobile" || method != "aed.query.region")
		return Results.NotFound();
	var devices = aeds.Select(aed => aed.DeepClone().AsObject())
		.Where(d => (double)d["lat"] >= south && (double)d["lat"] <= north && (double)d["lon"] >= west && (double)d["lon"] <= east
			&& (validated == 0 || (bool)d["validated"]) && (available == 0 || (bool)d["available"]))
		.Select(d => { d["distance"] = Distance(lat, lon, (double)d["lat"], (double)d["lon"]); return d; })
		.OrderBy(d => (double)d["distance"]).ToArray();
	return Results.Json(new { objects = new { devices } });
});

app.Run();

// haversine, in km rounded to metres
static double Distance(double lat1, double lon1, double lat2, double lon2)
{
	double rad = Math.PI / 180, dLat = (lat2 - lat1) * rad, dLon = (lon2 - lon1) * rad;
	double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin(dLon / 2), 2);
	return Math.Round(2 * 6371 * Math.Asin(Math.Sqrt(a)), 3);
}
