/*
 * Looks up details for one place by its id at the Places details endpoint and wraps the parsed
 * JSON in a Place. The request runs synchronously through PlacesHttpProvider, which appends the
 * API key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VTP.GoogleUtilites;
using VTP.Droid.GooglePlacesProvider;

namespace VTP.Droid.GooglePlaces
{
   public class PlacesDetail
    {
        private  readonly PlacesHttpProvider httpProvider;
        private readonly PlacesConfig authConfig;
        private static readonly string GooglePlacesUrl = PlacesAutocomplete.PlacesServer + "/maps/api/place/details/json";

        public PlacesDetail()
        {
            authConfig = new PlacesConfig();
            httpProvider = new PlacesHttpProvider(authConfig);
        }
        public Place GetPlaceDetails(string placeId)
        {
            // Becomes the query part of the URL; FetchPostContent adds the key parameter after it.
            var components =  "place_id=" + placeId;

            var jsonPlaces = JObject.Parse(httpProvider.FetchPostContent(GooglePlacesUrl, components));

            return new Place(jsonPlaces);
        }
    }
}
