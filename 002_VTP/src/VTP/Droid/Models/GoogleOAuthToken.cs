/*
 * Holds a token type and an access token, the two values GoogleService.GetProfileAsync takes for
 * its Authorization header.
 */
namespace VTP.Droid.Models
{
    public class GoogleOAuthToken
    {
        public string TokenType { get; set; }
        public string AccessToken { get; set; }
    }
}
