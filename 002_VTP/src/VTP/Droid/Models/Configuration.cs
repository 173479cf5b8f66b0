/*
 * OAuth 2.0 client settings: client identifier, space-separated requested scopes, and redirect
 * URI.
 */
namespace VTP.Droid.Models
{
    public static class Configuration
    {
        public const string ClientId = "YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com";
        public const string Scope = "email profile";
        public const string RedirectUrl = "com.companyname.xamarinauthdemoandroid:/oauth2redirect";
    }
}
