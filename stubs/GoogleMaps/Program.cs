// Stand-in for the Google Maps geocoding and distance-matrix web services, which can't be reached
// here. It answers only the two calls that Valsanix.DataLoader.Google makes, from the places of
// gazetteer.tsv beside it (address as typed, full address, place id, latitude, longitude).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

var places = File.ReadAllLines(Path.Combine(builder.Environment.ContentRootPath, "gazetteer.tsv"))
    .Where(line => !line.StartsWith("#"))
    .Select(line => line.Split('\t'))
    .Select(d => new GazetteerPlace(d[0], d[1], d[2], double.Parse(d[3], System.Globalization.CultureInfo.InvariantCulture), double.Parse(d[4], System.Globalization.CultureInfo.InvariantCulture)))
    .ToList();

// Route distance is the great-circle distance times this detour factor; duration is that distance
// at the speed of the travel mode.
const double detourFactor = 1.3;
var speedsKmPerHour = new Dictionary<string, double> { ["driving"] = 35, ["transit"] = 25, ["bicycling"] = 15, ["walking"] = 5 };
const double longestTripWithoutEngineKm = 50;

GazetteerPlace FindByAddress(string address) =>
    places.FirstOrDefault(d => string.Equals(d.Address, address.Trim(), StringComparison.OrdinalIgnoreCase));

GazetteerPlace FindByPlace(string place) =>
    place.StartsWith("place_id:") ? places.FirstOrDefault(d => d.PlaceId == place.Substring("place_id:".Length)) : FindByAddress(place);

// This stub finds only exact, case-insensitive matches of a gazetteer address and ignores the key
// parameter, while the Google geocoding service also matches approximate addresses and refuses
// requests without a valid key.
app.MapGet("/geocode/json", (string address) =>
{
    var place = FindByAddress(address ?? "");
    return place == null
        ? Results.Json(new { results = Array.Empty<object>(), status = "ZERO_RESULTS" })
        : Results.Json(new { results = new[] { new { formatted_address = place.FullAddress, place_id = place.PlaceId } }, status = "OK" });
});

app.MapGet("/distancematrix/json", (string origins, string destinations, string mode) =>
{
    var speed = speedsKmPerHour[mode ?? "driving"];
    var from = origins.Split('|').Select(FindByPlace).ToList();
    var to = destinations.Split('|').Select(FindByPlace).ToList();

    object Element(GazetteerPlace origin, GazetteerPlace destination)
    {
        if (origin == null || destination == null)
        {
            return new { status = "NOT_FOUND" };
        }
        var km = GreatCircleKm(origin, destination) * detourFactor;
        if ((mode == "walking" || mode == "bicycling") && km > longestTripWithoutEngineKm)
        {
            return new { status = "ZERO_RESULTS" };
        }
        // Distance and duration carry only a value here; the Google service also returns a text
        // field for each.
        return new
        {
            distance = new { value = (int)Math.Round(km * 1000) },
            duration = new { value = (int)Math.Round(km / speed * 3600) },
            status = "OK"
        };
    }

    return Results.Json(new
    {
        origin_addresses = from.Select(d => d?.FullAddress ?? ""),
        destination_addresses = to.Select(d => d?.FullAddress ?? ""),
        rows = from.Select(origin => new { elements = to.Select(destination => Element(origin, destination)) }),
        status = "OK"
    });
});

app.Run();

static double GreatCircleKm(GazetteerPlace a, GazetteerPlace b)
{
    double Radians(double degrees) => degrees * Math.PI / 180;
    var dLat = Radians(b.Latitude - a.Latitude);
    var dLon = Radians(b.Longitude - a.Longitude);
    var h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Radians(a.Latitude)) * Math.Cos(Radians(b.Latitude)) * Math.Pow(Math.Sin(dLon / 2), 2);
    return 2 * 6371 * Math.Asin(Math.Sqrt(h));
}

record GazetteerPlace(string Address, string FullAddress, string PlaceId, double Latitude, double Longitude);
