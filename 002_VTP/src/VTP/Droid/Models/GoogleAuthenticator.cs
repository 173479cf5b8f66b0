using System;
using Android.App;
using Android.Content;
using Xamarin.Auth;

namespace VTP.Droid.Models
{
    /// <summary>
    /// Google sign-in as an OAuth2 flow in the browser. The redirect comes back through
    /// GoogleAuthInterceptor into OnPageLoading; the outcome goes to the delegate. The setting
    /// VTP_GOOGLE_AUTH_URL points both the sign-in page and the token exchange at another server.
    /// </summary>
    public class GoogleAuthenticator
    {
        private static readonly string AuthServer = Environment.GetEnvironmentVariable("VTP_GOOGLE_AUTH_URL");
        private readonly OAuth2Authenticator _auth;
        private readonly IGoogleAuthenticationDelegate _authenticationDelegate;

        public GoogleAuthenticator(string clientId, string scope, string redirectUrl, IGoogleAuthenticationDelegate authenticationDelegate)
        {
            _authenticationDelegate = authenticationDelegate;
            _auth = new OAuth2Authenticator(clientId, string.Empty, scope,
                new Uri((AuthServer ?? "https://accounts.google.com") + "/o/oauth2/v2/auth"),
                new Uri(redirectUrl),
                new Uri((AuthServer ?? "https://oauth2.googleapis.com") + "/token"),
                null, true);
            _auth.Completed += OnAuthenticationCompleted;
            _auth.Error += OnAuthenticationFailed;
        }

        /// <summary>
        /// The intent that opens the sign-in page.
        /// </summary>
        public Intent GetUI(Activity activity)
        {
            return _auth.GetUI(activity);
        }

        public void OnPageLoading(Uri uri)
        {
            _auth.OnPageLoading(uri);
        }

        private void OnAuthenticationCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            if (e.IsAuthenticated)
            {
                _authenticationDelegate.OnAuthenticationCompleted(new GoogleOAuthToken
                {
                    TokenType = e.Account.Properties["token_type"],
                    AccessToken = e.Account.Properties["access_token"]
                });
            }
            else
            {
                _authenticationDelegate.OnAuthenticationCanceled();
            }
        }

        private void OnAuthenticationFailed(object sender, AuthenticatorErrorEventArgs e)
        {
            _authenticationDelegate.OnAuthenticationFailed(e.Message, e.Exception);
        }
    }
}
