using System.Linq;
using Newtonsoft.Json.Linq;

namespace VTP.GoogleUtilites
{
    /// <summary>
    /// The address of a place, read from the address_components of a Place Details reply. The state
    /// is its short name ("FL"); the country is its long name ("United States").
    /// </summary>
    public class Place
    {
        public Place(JObject placeDetailsJson)
        {
            var components = placeDetailsJson["result"]?["address_components"]?.Children().ToList();

            string Part(string type, string name = "long_name") =>
                (string)components?.FirstOrDefault(c => c["types"]?.Values<string>().Contains(type) == true)?[name];

            Address1 = string.Join(" ", new[] { Part("street_number"), Part("route") }.Where(p => !string.IsNullOrEmpty(p)));
            city = Part("locality");
            state = Part("administrative_area_level_1", "short_name");
            country = Part("country");
            zipcode = Part("postal_code");
        }

        public string Address1 { get; }
        public string city { get; }
        public string state { get; }
        public string country { get; }
        public string zipcode { get; }
    }
}
