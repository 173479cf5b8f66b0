using System;
using Newtonsoft.Json;
using VTP.Droid.GooglePlacesProvider;

namespace VTP.Droid.GooglePlaces
{
    /// <summary>
    /// Address suggestions for the text typed so far.
    /// </summary>
    public class PlacesAutocomplete
    {
        /// <summary>
        /// The Google Maps server; the setting VTP_PLACES_URL points it elsewhere.
        /// </summary>
        public static readonly string PlacesServer = Environment.GetEnvironmentVariable("VTP_PLACES_URL") ?? "https://maps.googleapis.com";

        private static readonly string AutocompleteUrl = PlacesServer + "/maps/api/place/autocomplete/json";
        private readonly PlacesHttpProvider httpProvider = new PlacesHttpProvider(new PlacesConfig());

        /// <summary>
        /// Blocks on the HTTP call; null when the service cannot be reached or refuses.
        /// </summary>
        public Predictions GetAutocomplete(string input)
        {
            try
            {
                return JsonConvert.DeserializeObject<Predictions>(httpProvider.FetchPostContent(AutocompleteUrl, "input=" + Uri.EscapeDataString(input)));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
