/*
 * Holds the Places API key, decrypted from a stored constant when the config is constructed; each
 * new instance decrypts again.
 */
using syberia.Helpers;

namespace VTP.Droid.GooglePlacesProvider
{
    public class PlacesConfig
    {
        public PlacesConfig()
        {
            ApiKey = SimpleEncryption.SimpleDecrypt(Constants.GOOGLEPLACESAPIKEY);
        }
        public string ApiKey { get; set; }
    }
}
