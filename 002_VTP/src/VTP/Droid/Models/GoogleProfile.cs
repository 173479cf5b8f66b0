/*
 * Maps the userinfo JSON returned by GoogleService into properties. Sub is the account's subject
 * id, and EmailVerified reports whether the email was confirmed. Keys absent from the JSON leave
 * strings null and EmailVerified false.
 */
using Newtonsoft.Json;

namespace VTP.Droid.Models
{
    public class GoogleProfile
    {
        [JsonProperty("sub")]
        public string Sub { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("given_name")]
        public string GivenName { get; set; }

        [JsonProperty("family_name")]
        public string FamilyName { get; set; }

        [JsonProperty("picture")]
        public string Picture { get; set; }

        [JsonProperty("locale")]
        public string Locale { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("email_verified")]
        public bool EmailVerified { get; set; }
    }
}
