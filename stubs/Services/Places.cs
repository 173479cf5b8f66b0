// Stand-in for Google Places (PlacesAutocomplete, PlacesDetail): address suggestions for typed text
// and the address parts of a chosen place, over a small address list of its own. Any key is accepted.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Services
{
    public static class Places
    {
        // number|route|city|state|state name|zip|country|country code
        private static readonly string[][] Addresses = new[]
        {
            "6000|Universal Blvd|Orlando|FL|Florida|32819|United States|US",
            "1|Jeff Fuqua Blvd|Orlando|FL|Florida|32827|United States|US",
            "400|W Church St|Orlando|FL|Florida|32801|United States|US",
            "1180|Seven Seas Dr|Lake Buena Vista|FL|Florida|32830|United States|US",
            "2000|Airport Rd|Miami|FL|Florida|33142|United States|US",
            "350|5th Ave|New York|NY|New York|10118|United States|US",
            "233|S Wacker Dr|Chicago|IL|Illinois|60606|United States|US",
            "290|Bremner Blvd|Toronto|ON|Ontario|M5V3L9|Canada|CA",
        }.Select(a => a.Split('|')).ToArray();

        public static void Map(WebApplication app)
        {
            app.MapMethods("/maps/api/place/autocomplete/json", new[] { "GET", "POST" }, (string input) =>
            {
                var words = (input ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Suggestions carry only description and place_id, and the ids are "place" plus
                // the list index; Google's predictions also carry terms, types and
                // structured_formatting, and its place ids are opaque strings.
                var found = Addresses.Select((a, i) => (Id: "place" + i, Text: Description(a)))
                    .Where(p => words.Length > 0 && words.All(w => p.Text.Split(' ', ',').Any(t => t.StartsWith(w, StringComparison.OrdinalIgnoreCase))))
                    .Take(5).Select(p => new { description = p.Text, place_id = p.Id }).ToList();
                return Results.Json(new { status = found.Count > 0 ? "OK" : "ZERO_RESULTS", predictions = found });
            });
            app.MapMethods("/maps/api/place/details/json", new[] { "GET", "POST" }, (string place_id) =>
            {
                var index = place_id != null && place_id.StartsWith("place") && int.TryParse(place_id.Substring(5), out var i) && i >= 0 && i < Addresses.Length ? i : -1;
                if (index < 0)
                {
                    return Results.Json(new { status = "NOT_FOUND" });
                }

                var a = Addresses[index];
                var parts = new List<object>
                {
                    Part(a[0], a[0], "street_number"), Part(a[1], a[1], "route"), Part(a[2], a[2], "locality"),
                    Part(a[4], a[3], "administrative_area_level_1"), Part(a[6], a[7], "country"), Part(a[5], a[5], "postal_code"),
                };
                // The result holds only place_id, formatted_address and address_components;
                // Google's details result also carries geometry and other fields.
                return Results.Json(new { status = "OK", result = new { place_id, formatted_address = Description(a), address_components = parts } });
            });
        }

        private static string Description(string[] a) => $"{a[0]} {a[1]}, {a[2]}, {a[3]} {a[5]}, {(a[7] == "US" ? "USA" : a[6])}";

        private static object Part(string longName, string shortName, string type) => new { long_name = longName, short_name = shortName, types = new[] { type } };
    }
}
