using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using VTP.Droid.ApiAccessor.Exceptions;

namespace syberia.Droid.ApiAccessor
{
    /// <summary>
    /// Sends one back-end call: a POST of the JSON body to the URL. Awaits without the caller's
    /// context, so callers that block on .Result do not deadlock the UI thread.
    /// </summary>
    public class AndroidHttpsClientHandler
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Returns the reply body. Throws MaintenanceException on HTTP 503 and
        /// HttpRequestException on any other failure status.
        /// </summary>
        public async Task<string> SendApiAsync(string url, string jsonBody)
        {
            using (var content = new StringContent(jsonBody, Encoding.UTF8, "application/json"))
            using (var reply = await Client.PostAsync(url, content).ConfigureAwait(false))
            {
                if (reply.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    throw new MaintenanceException();
                }

                reply.EnsureSuccessStatusCode();
                return await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }
    }
}
