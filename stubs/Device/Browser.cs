// Stand-in for the phone's web browser, for the one site the app sends a person to: the Google
// sign-in provider (the setting VTP_GOOGLE_AUTH_URL). It shows the provider's page; the `google`
// command fills in its form or cancels it, and the browser follows the provider's redirects, the
// last one back into the app through the app's intent filter. Other links stay notes on the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using StandIn;

namespace Device
{
    internal static class Browser
    {
        static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        static string url, title;
        static bool form;

        public static bool IsOpen => url != null;

        // The page's address is shown without its query, which carries the app's client id.
        public static string Print() =>
            $"== Browser {Screen.Quote(title)} {new Uri(url).GetLeftPart(UriPartial.Path)}\n" + (form ? "  (google EMAIL GIVEN FAMILY | google cancel | back)\n" : "  (back)\n");

        public static bool Open(Intent intent)
        {
            var server = Environment.GetEnvironmentVariable("VTP_GOOGLE_AUTH_URL");
            var link = intent.Data?.ToString();
            if (server == null || link == null || !link.StartsWith(server + "/", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            Go(link, null);
            return true;
        }

        public static void SignIn(string account)
        {
            if (!IsOpen || !form)
            {
                throw new InvalidOperationException("the browser shows no sign-in page");
            }
            var words = account.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words.Length == 1 && words[0] != "cancel")
            {
                throw new ArgumentException("give the account's e-mail and names, or cancel");
            }
            Go(url, words[0] == "cancel"
                ? new Dictionary<string, string> { ["cancel"] = "1" }
                : new Dictionary<string, string> { ["email"] = words[0], ["given_name"] = words[1], ["family_name"] = words.ElementAtOrDefault(2) ?? "" });
        }

        public static void Close()
        {
            if (url != null)
            {
                url = null;
                Looper.EndWaitForUser();
            }
        }

        // Loads the page (posting the form when given), following redirects; a redirect to an app's
        // address closes the browser and opens the app on it.
        static void Go(string link, Dictionary<string, string> fields)
        {
            Looper.BeginWork();
            Task.Run(async () =>
            {
                try
                {
                    while (true)
                    {
                        var reply = fields == null ? await Client.GetAsync(link) : await Client.PostAsync(link, new FormUrlEncodedContent(fields));
                        fields = null;
                        var to = reply.Headers.Location;
                        var next = to == null ? null : to.IsAbsoluteUri ? to.OriginalString : new Uri(new Uri(link), to).AbsoluteUri;
                        if ((int)reply.StatusCode / 100 != 3 || next == null)
                        {
                            var html = await reply.Content.ReadAsStringAsync();
                            Show(link, Regex.Match(html, "<title>(.*?)</title>").Groups[1].Value, html.Contains("<form"));
                            return;
                        }
                        if (!next.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                        {
                            Close();
                            if (!Looper.Invoke(() => Phone.OpenUri(next)))
                            {
                                Phone.Note("browser: no app on this phone opens the sign-in's answer");
                            }
                            return;
                        }
                        link = next;
                    }
                }
                catch (HttpRequestException e)
                {
                    Show(link, "This site can't be reached: " + e.Message, false);
                }
                finally
                {
                    Looper.EndWork();
                }
            });
        }

        static void Show(string link, string pageTitle, bool hasForm)
        {
            if (url == null)
            {
                Looper.BeginWaitForUser();
            }
            (url, title, form) = (link, pageTitle, hasForm);
        }
    }
}
