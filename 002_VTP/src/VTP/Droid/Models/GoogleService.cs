/*
 * Fetches the signed-in user's profile from the userinfo endpoint, sending the token as the
 * Authorization header, and deserializes the JSON into a GoogleProfile.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;


namespace VTP.Droid.Models
{
    public class GoogleService
    {
        public async Task<GoogleProfile> GetProfileAsync(string tokenType, string accessToken)
        {
            using var httpClient = new HttpClient
            {
                DefaultRequestHeaders = { Authorization = new AuthenticationHeaderValue(tokenType, accessToken) }
            };
            // The VTP_GOOGLE_USERINFO_URL environment variable can replace the host. The path is
            // appended, so the value needs no trailing slash. GetStringAsync throws on a
            // non-success status.
            var userInfoResponse = await httpClient.GetStringAsync((Environment.GetEnvironmentVariable("VTP_GOOGLE_USERINFO_URL") ?? "https://openidconnect.googleapis.com") + "/v1/userinfo?alt=json");
            return JsonConvert.DeserializeObject<GoogleProfile>(userInfoResponse);

        }
    }
}
