// Stand-in for Google's sign-in (OpenID Connect) provider: discovery, its signing keys, the sign-in
// page, the code-for-token exchange (PKCE checked when asked for) with an RS256-signed id_token, and
// the profile (userinfo) of the account the person signed in with on the page. Any client id is
// accepted; the redirect goes to the address the request names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace Services
{
    public static class GoogleSignIn
    {
        private record Person(string Sub, string Email, string GivenName, string FamilyName);

        private record Grant(Person Person, string ClientId, string RedirectUri, string Nonce, string Challenge, string Method, DateTime Until);

        private static readonly RSA Key = RSA.Create(2048);
        private static readonly string KeyId = Base64Url(SHA256.HashData(Key.ExportParameters(false).Modulus)).Substring(0, 16);
        private static readonly Dictionary<string, Grant> Codes = new Dictionary<string, Grant>();
        private static readonly Dictionary<string, Person> Tokens = new Dictionary<string, Person>();

        public static void Map(WebApplication app)
        {
            app.MapGet("/.well-known/openid-configuration", (HttpContext c) =>
            {
                // The issuer and every endpoint are built from the request's own scheme and host,
                // unlike Google, whose issuer is one fixed address and whose token, userinfo and
                // key endpoints sit on separate hosts.
                var issuer = Issuer(c);
                return Results.Json(new Dictionary<string, object>
                {
                    ["issuer"] = issuer, ["authorization_endpoint"] = issuer + "/o/oauth2/v2/auth", ["token_endpoint"] = issuer + "/token",
                    ["userinfo_endpoint"] = issuer + "/v1/userinfo", ["jwks_uri"] = issuer + "/oauth2/v3/certs",
                    ["response_types_supported"] = new[] { "code" }, ["subject_types_supported"] = new[] { "public" },
                    ["id_token_signing_alg_values_supported"] = new[] { "RS256" }, ["scopes_supported"] = new[] { "openid", "email", "profile" },
                    ["code_challenge_methods_supported"] = new[] { "plain", "S256" },
                });
            });
            app.MapGet("/oauth2/v3/certs", () =>
            {
                var p = Key.ExportParameters(false);
                return Results.Json(new { keys = new[] { new { kty = "RSA", alg = "RS256", use = "sig", kid = KeyId, n = Base64Url(p.Modulus), e = Base64Url(p.Exponent) } } });
            });
            app.MapGet("/o/oauth2/v2/auth", (HttpContext c) =>
            {
                var q = c.Request.Query;
                if (string.IsNullOrEmpty(q["client_id"]) || string.IsNullOrEmpty(q["redirect_uri"]) || q["response_type"] != "code")
                {
                    return Results.Content("<html><head><title>400. That's an error.</title></head><body>Error 400: invalid_request</body></html>", "text/html", statusCode: 400);
                }

                return Results.Content("<html><head><title>Sign in with Google</title></head><body><form method=\"post\">" +
                    "<input name=\"email\" placeholder=\"Email\"><input name=\"given_name\" placeholder=\"First name\"><input name=\"family_name\" placeholder=\"Last name\">" +
                    "<button>Next</button><button name=\"cancel\" value=\"1\">Cancel</button></form></body></html>", "text/html");
            });
            // Anyone who types an e-mail containing '@' and a first name is signed in, with no
            // password or account check, unlike Google, which authenticates an existing account.
            app.MapPost("/o/oauth2/v2/auth", async (HttpContext c) =>
            {
                var q = c.Request.Query;
                var form = await c.Request.ReadFormAsync();
                var state = string.IsNullOrEmpty(q["state"]) ? "" : "&state=" + Uri.EscapeDataString(q["state"]);
                var back = q["redirect_uri"] + (q["redirect_uri"].ToString().Contains('?') ? "&" : "?");
                if (form["cancel"] == "1")
                {
                    return Results.Redirect(back + "error=access_denied" + state);
                }

                string email = form["email"], given = form["given_name"], family = form["family_name"];
                if (email == null || !email.Contains('@') || string.IsNullOrWhiteSpace(given))
                {
                    return Results.Content("<html><head><title>Couldn't find your Google Account</title></head><body>Enter an e-mail and a name.</body></html>", "text/html", statusCode: 400);
                }

                var person = new Person(Subject(email), email.Trim(), given.Trim(), family?.Trim() ?? "");
                var code = "4/" + Base64Url(RandomNumberGenerator.GetBytes(24));
                lock (Codes)
                {
                    Codes[code] = new Grant(person, q["client_id"], q["redirect_uri"], q["nonce"], q["code_challenge"], q["code_challenge_method"], DateTime.UtcNow.AddMinutes(5));
                }

                return Results.Redirect(back + "code=" + Uri.EscapeDataString(code) + state);
            });
            app.MapPost("/token", async (HttpContext c) =>
            {
                var form = await c.Request.ReadFormAsync();
                Grant grant;
                lock (Codes)
                {
                    Codes.Remove(form["code"].ToString() ?? "", out grant);
                }

                // The token request is checked only for code, expiry, redirect address, client id
                // and PKCE; a client_secret sent with it is ignored, whereas Google requires the
                // secret from web-application clients.
                if (grant == null || grant.Until < DateTime.UtcNow || grant.RedirectUri != form["redirect_uri"] || grant.ClientId != form["client_id"] || !Verifies(grant, form["code_verifier"]))
                {
                    return Results.Json(new { error = "invalid_grant", error_description = "Bad Request" }, statusCode: 400);
                }

                var token = "ya29." + Base64Url(RandomNumberGenerator.GetBytes(32));
                lock (Codes)
                {
                    // Access tokens are stored with no expiry, so they keep working past the
                    // advertised 3599 seconds, unlike Google's, which stop being accepted once
                    // they expire.
                    Tokens[token] = grant.Person;
                }

                return Results.Json(new { access_token = token, token_type = "Bearer", expires_in = 3599, scope = "openid email profile", id_token = IdToken(Issuer(c), grant) });
            });
            app.MapGet("/v1/userinfo", (HttpContext c) =>
            {
                var header = c.Request.Headers.Authorization.ToString();
                Person p = null;
                lock (Codes)
                {
                    if (header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                    {
                        Tokens.TryGetValue(header.Substring(7), out p);
                    }
                }

                // email_verified is always true here, whereas Google reports whether the account's
                // address has actually been verified.
                return p == null
                    ? Results.Json(new { error = "invalid_request", error_description = "Invalid Credentials" }, statusCode: 401)
                    : Results.Json(new { sub = p.Sub, name = $"{p.GivenName} {p.FamilyName}".Trim(), given_name = p.GivenName, family_name = p.FamilyName, email = p.Email, email_verified = true });
            });
        }

        private static string Issuer(HttpContext c) => $"{c.Request.Scheme}://{c.Request.Host}";

        /// <summary>
        /// The account's subject id: 21 digits, the same for the same e-mail address each time.
        /// </summary>
        private static string Subject(string email) =>
            "1" + string.Concat(SHA256.HashData(Encoding.UTF8.GetBytes(email.Trim().ToLowerInvariant())).Take(10).Select(b => (b % 100).ToString("D2")));

        private static bool Verifies(Grant grant, string verifier)
        {
            if (string.IsNullOrEmpty(grant.Challenge))
            {
                return true;
            }

            return verifier != null && grant.Challenge == (grant.Method == "S256" ? Base64Url(SHA256.HashData(Encoding.ASCII.GetBytes(verifier))) : verifier);
        }

        private static string IdToken(string issuer, Grant grant)
        {
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var claims = new Dictionary<string, object>
            {
                ["iss"] = issuer, ["azp"] = grant.ClientId, ["aud"] = grant.ClientId, ["sub"] = grant.Person.Sub, ["email"] = grant.Person.Email,
                ["email_verified"] = true, ["name"] = $"{grant.Person.GivenName} {grant.Person.FamilyName}".Trim(), ["given_name"] = grant.Person.GivenName,
                ["family_name"] = grant.Person.FamilyName, ["iat"] = now, ["exp"] = now + 3599,
            };
            if (!string.IsNullOrEmpty(grant.Nonce))
            {
                claims["nonce"] = grant.Nonce;
            }

            var signed = Base64Url(JsonSerializer.SerializeToUtf8Bytes(new { alg = "RS256", kid = KeyId, typ = "JWT" })) + "." + Base64Url(JsonSerializer.SerializeToUtf8Bytes(claims));
            return signed + "." + Base64Url(Key.SignData(Encoding.ASCII.GetBytes(signed), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }

        private static string Base64Url(byte[] bytes) => WebEncoders.Base64UrlEncode(bytes);
    }
}
