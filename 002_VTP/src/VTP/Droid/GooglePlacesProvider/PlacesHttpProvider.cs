/*
 * Sends Places requests as POSTs with an empty body, with the parameters and API key carried in
 * the URL query, and returns the response text. It blocks on each async call, so callers wait for
 * the network.
 */
using System;
using System.Net.Http;


namespace VTP.Droid.GooglePlacesProvider
{
    public class PlacesHttpProvider
    {
        private readonly HttpClient client;
        private readonly PlacesConfig authConfig;

        public PlacesHttpProvider(PlacesConfig config)
        {
            client = new HttpClient();
            authConfig = config;
        }

        public string FetchPostContent(string url, string postContent)
        {
            // postContent must not begin with '?' and may hold several &-joined pairs; the key
            // pair is always appended last.
            var urlContent = $"{url}?{postContent}&key={authConfig.ApiKey}";
            using var responsePost = client.PostAsync(new Uri(urlContent), new StringContent(string.Empty)).Result;
            var contentPost = responsePost.Content.ReadAsStringAsync().Result;

            // Throws for a non-success status after the body has been read, so no text is returned
            // in that case.
            responsePost.EnsureSuccessStatusCode();
            return contentPost;
        }
    }
}
