/*
 * Builds a token request for one card, signs it with HMAC-SHA256, and posts it to the tokenizer's
 * tokens endpoint. A constructor argument picks between two hosts unless the environment variable
 * overrides both. Exceptions are caught and turned into a TokenResponse, so callers check token
 * rather than catch.
 */
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using VTPTokenization.Gateway.Payeezy;

namespace VTPTokenization.Gateway
{
    /// <summary>
    /// Only Production selects the production host; both sandbox values select the certification
    /// host.
    /// </summary>
    public enum PayeezyEnvironment
    {
        Sandbox,
        DevelopmentSandbox,
        Production
    }

    /// <summary>
    /// Exchanges a card for a token at the card tokenizer, so that only the token reaches the toll
    /// back end. The setting VTP_TOKENIZER_URL points it at another tokenizer.
    /// </summary>
    public class PayeezyGateway
    {
        /// <summary>
        /// A single HttpClient is shared by every instance, so repeated calls reuse connections.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();
        private readonly string _apiKey;
        private readonly string _apiSecret;
        private readonly string _merchantToken;
        private readonly string _baseUrl;

        public PayeezyGateway(string apiKey, string apiSecret, string merchantToken, PayeezyEnvironment environment)
        {
            _apiKey = apiKey;
            _apiSecret = apiSecret;
            _merchantToken = merchantToken;
            // A non-null VTP_TOKENIZER_URL takes precedence over the environment argument; it is
            // read once, when the instance is built.
            _baseUrl = Environment.GetEnvironmentVariable("VTP_TOKENIZER_URL")
                       ?? (environment == PayeezyEnvironment.Production ? "https://api.payeezy.com" : "https://api-cert.payeezy.com");
        }

        /// <summary>
        /// Blocks on the HTTP call. A reply without a token (refused card, tokenizer unreachable)
        /// comes back with no token and the reason in status.
        /// </summary>
        public TokenResponse TokenizeCard(string cardNumber, string cardTypeName, DateTime expiration, string cardHolderName)
        {
            var payload = JsonConvert.SerializeObject(new
            {
                type = "FDToken",
                credit_card = new
                {
                    type = cardTypeName,
                    cardholder_name = cardHolderName,
                    card_number = cardNumber,
                    exp_date = expiration.ToString("MMyy")
                }
            });
            // A fresh nonce for each call; it is sent as a header and also signed.
            var nonce = Guid.NewGuid().ToString("N");
            var timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();

            try
            {
                using (var request = new HttpRequestMessage(HttpMethod.Post, _baseUrl + "/v1/transactions/tokens"))
                {
                    request.Content = new StringContent(payload, Encoding.UTF8, "application/json");
                    // The signature covers the key, nonce, timestamp, merchant token and the same
                    // payload string that becomes the body, in that order.
                    foreach (var header in new[] { ("apikey", _apiKey), ("token", _merchantToken), ("nonce", nonce), ("timestamp", timestamp),
                                 ("Authorization", Sign(_apiKey + nonce + timestamp + _merchantToken + payload)) })
                    {
                        request.Headers.TryAddWithoutValidation(header.Item1, header.Item2);
                    }

                    using (var response = Client.SendAsync(request).Result)
                    {
                        var reply = response.Content.ReadAsStringAsync().Result;
                        // An empty body deserializes to null; the numeric HTTP status then becomes
                        // status, for example "500".
                        return JsonConvert.DeserializeObject<TokenResponse>(reply)
                               ?? new TokenResponse { status = ((int)response.StatusCode).ToString() };
                    }
                }
            }
            catch (Exception ex)
            {
                // GetBaseException unwraps the AggregateException thrown by .Result, so status
                // holds the innermost message.
                return new TokenResponse { status = ex.GetBaseException().Message };
            }
        }

        private string Sign(string message)
        {
            // A null secret signs with an empty key instead of throwing.
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(_apiSecret ?? string.Empty)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)));
            }
        }
    }
}
