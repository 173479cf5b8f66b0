// Stand-in for Xamarin.Auth's OAuth2 authenticator: the sign-in page opens in the device's browser;
// the redirect that comes back is read here, and an authorization code is exchanged for tokens at
// the access-token address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Newtonsoft.Json.Linq;

namespace Xamarin.Auth
{
    public delegate Task<string> GetUsernameAsyncFunc(IDictionary<string, string> accountProperties);

    public class Account
    {
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }

    public class AuthenticatorCompletedEventArgs : EventArgs
    {
        public AuthenticatorCompletedEventArgs(Account account) => Account = account;

        public Account Account { get; }

        public bool IsAuthenticated => Account != null;
    }

    public class AuthenticatorErrorEventArgs : EventArgs
    {
        public AuthenticatorErrorEventArgs(string message, Exception exception = null)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; }

        public Exception Exception { get; }
    }

    public class OAuth2Authenticator
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly string _clientId, _clientSecret, _scope;
        private readonly Uri _authorizeUrl, _redirectUrl, _accessTokenUrl;
        private readonly string _state = Guid.NewGuid().ToString("N");

        /// <summary>
        /// getUsernameAsync and isUsingNativeUI are ignored here. Xamarin.Auth calls
        /// getUsernameAsync after the token exchange to name the account.
        /// </summary>
        public OAuth2Authenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl,
            Uri accessTokenUrl, GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUI = false)
        {
            (_clientId, _clientSecret, _scope) = (clientId, clientSecret, scope);
            (_authorizeUrl, _redirectUrl, _accessTokenUrl) = (authorizeUrl, redirectUrl, accessTokenUrl);
        }

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;

        public event EventHandler<AuthenticatorErrorEventArgs> Error;

        /// <summary>
        /// Xamarin.Auth's intent opens its own sign-in screen. This one only views the authorize
        /// address with client_id, redirect_uri, response_type=code, scope and state added, in
        /// whatever app handles the link.
        /// </summary>
        public Intent GetUI(Context context)
        {
            var query = $"client_id={Uri.EscapeDataString(_clientId)}&redirect_uri={Uri.EscapeDataString(_redirectUrl.OriginalString)}" +
                        $"&response_type=code&scope={Uri.EscapeDataString(_scope)}&state={_state}";
            return new Intent(Intent.ActionView, Android.Net.Uri.Parse(_authorizeUrl + "?" + query));
        }

        public async void OnPageLoading(Uri url)
        {
            var query = (url.Query.Length > 1 ? url.Query.Substring(1) : "").Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
            if (query.TryGetValue("error", out var error))
            {
                if (error == "access_denied")
                    Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(null));
                else
                    Error?.Invoke(this, new AuthenticatorErrorEventArgs(error));
                return;
            }
            if (!query.TryGetValue("code", out var code) || query.GetValueOrDefault("state") != _state)
            {
                Error?.Invoke(this, new AuthenticatorErrorEventArgs("The sign-in reply is not for this request."));
                return;
            }
            try
            {
                var reply = await Client.PostAsync(_accessTokenUrl, new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "grant_type", "authorization_code" }, { "code", code }, { "redirect_uri", _redirectUrl.OriginalString },
                    { "client_id", _clientId }, { "client_secret", _clientSecret ?? "" }
                }));
                var tokens = JObject.Parse(await reply.Content.ReadAsStringAsync());
                if (!reply.IsSuccessStatusCode)
                {
                    Error?.Invoke(this, new AuthenticatorErrorEventArgs((string)tokens["error"] ?? reply.ReasonPhrase));
                    return;
                }
                var account = new Account();
                foreach (var property in tokens.Properties())
                    account.Properties[property.Name] = property.Value.ToString();
                Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
            }
            catch (Exception ex)
            {
                Error?.Invoke(this, new AuthenticatorErrorEventArgs(ex.Message, ex));
            }
        }
    }
}
