using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Services;
using Xunit;

namespace VTP.Tests
{
    /// <summary>
    /// Starts the services stand-in once per test run and points the app at it, before any test
    /// can touch Constants (its URLs are read once). Test classes that use it join this
    /// collection: they share the server's switches and the app's static session, so the
    /// collection runs alone.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ServicesFixture
    {
        public const string Name = "Services";

        private static readonly HttpClient Client = new HttpClient();

        public static string BaseUrl { get; private set; }

        [ModuleInitializer]
        internal static void Start()
        {
            BaseUrl = ServicesHost.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("VTP_BASEURL", BaseUrl);
            Environment.SetEnvironmentVariable("VTP_EPASSSERVER", BaseUrl);
            Environment.SetEnvironmentVariable("VTP_PLACES_URL", BaseUrl);
            Environment.SetEnvironmentVariable("VTP_TOKENIZER_URL", BaseUrl);
            Environment.SetEnvironmentVariable("VTP_GOOGLE_AUTH_URL", BaseUrl);
            Environment.SetEnvironmentVariable("VTP_GOOGLE_USERINFO_URL", BaseUrl);
            Environment.SetEnvironmentVariable("VTP_GOOGLE_REDIRECT_URI", "com.googleusercontent.apps.your-client-id:/oauth2redirect");
        }

        /// <summary>
        /// Posts to an admin path of the stand-in, e.g. ("/_admin/event", new { ShortTripId, Kind = "PickedUp" }).
        /// </summary>
        public static async Task AdminAsync(string path, object body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            var reply = await Client.PostAsync(BaseUrl + path, content);
            Assert.Contains("\"IsSuccessful\":true", await reply.Content.ReadAsStringAsync());
        }

        /// <summary>Runs a device step while the stand-in's switch ("maintenance", "outage") is on; returns its screen.</summary>
        public static async Task<string> WhileOnAsync(string name, Func<string> step)
        {
            await AdminAsync("/_admin/" + name, new { On = true });
            try
            {
                return step();
            }
            finally
            {
                await AdminAsync("/_admin/" + name, new { On = false });
            }
        }

        public static Task<string> OutboxAsync(string to) => Client.GetStringAsync(BaseUrl + "/_admin/outbox?to=" + Uri.EscapeDataString(to));
    }
}
