// Stand-in for the card tokenizer (PayeezyGateway.TokenizeCard): a card it accepts (number passing the
// Luhn check, of the brand named, not expired) gets a token keeping its last four digits, the same
// token each time for the same card; a refused card gets status "failed" and the reason. Any key is accepted.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Services
{
    public static class Tokenizer
    {
        public static void Map(WebApplication app)
        {
            app.MapPost("/v1/transactions/tokens", async (HttpContext context) =>
            {
                var card = (await JsonNode.ParseAsync(context.Request.Body))?["credit_card"];
                var number = card?["card_number"]?.ToString() ?? "";
                var type = card?["type"]?.ToString();
                var expiry = card?["exp_date"]?.ToString() ?? "";
                var refusal = !Regex.IsMatch(number, @"^\d{13,19}$") || !Luhn(number) ? "invalid_card_number"
                    : Brand(number) == null || !string.Equals(Brand(number), type, StringComparison.OrdinalIgnoreCase) ? "invalid_card_type"
                    : !Regex.IsMatch(expiry, @"^(0[1-9]|1[0-2])\d\d$") || new DateTime(2000 + int.Parse(expiry.Substring(2)), int.Parse(expiry.Substring(0, 2)), 1).AddMonths(1) <= DateTime.Today ? "card_expired" : null;
                if (refusal != null)
                {
                    return Results.Json(new { status = "failed", error = refusal }, statusCode: 400);
                }

                var digits = string.Concat(SHA256.HashData(Encoding.UTF8.GetBytes(number)).Select(b => (b % 10).ToString()));
                var token = "9" + digits.Substring(0, number.Length - 5) + number.Substring(number.Length - 4);
                return Results.Json(new { status = "success", token = new { type = Brand(number), cardholder_name = card["cardholder_name"]?.ToString(), exp_date = expiry, value = token } });
            });
        }

        private static string Brand(string number) =>
            Regex.IsMatch(number, @"^4(\d{12}|\d{15})$") ? "Visa"
            : Regex.IsMatch(number, @"^3[47]\d{13}$") ? "American Express"
            : Regex.IsMatch(number, @"^(5[1-5]\d{2}|222[1-9]|22[3-9]\d|2[3-6]\d{2}|27[01]\d|2720)\d{12}$") ? "Mastercard"
            : Regex.IsMatch(number, @"^6(011|5\d{2})\d{12}$") ? "Discover" : null;

        private static bool Luhn(string number) =>
            number.Reverse().Select((c, i) => (c - '0') * (i % 2 == 1 ? 2 : 1)).Sum(d => d > 9 ? d - 9 : d) % 10 == 0;
    }
}
