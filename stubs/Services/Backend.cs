// Stand-in for the toll back end (Constants.BASEURL): the 26 calls of DroidDataAccess, each a POST
// of JSON, answered from accounts kept in memory. Every reply carries IsSuccessful and Message; a
// call that needs a session and brings an unknown or missing Guid fails with "M004". While the
// maintenance switch is on every call answers HTTP 503 (the maintenance status call tells until
// when), while the outage switch is on HTTP 500.
// Admin paths (/_admin/...) drive what happens outside the app; README lists them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Services
{
    /// <summary>
    /// Something that happened to a trip: Reserved, CardSet, PickedUp, Returned, Toll,
    /// CardDeclined. Time is when it happened, Posted when the back end recorded it.
    /// </summary>
    public record TripEvent(string Kind, DateTime Time, DateTime Posted, string Text = null, decimal Amount = 0);

    /// <summary>
    /// One reservation and the account made for it. The trip's state, its tolls, balance and
    /// alerts are computed from the events.
    /// </summary>
    public class Account
    {
        public int ShortTripId;
        public string TripUuid = Guid.NewGuid().ToString();
        public uint? AccountNumber;
        public string TransponderNumber, Username, Password, SocialId, Email, FirstName, LastName;
        public string DayPhone, PhoneCountryCode, Address1, Address2, City, State, CountryCode, PostalCode;
        public string RentalAgency, LicensePlate, LicenseState;
        public DateTime PickupDate, EndDate;
        public string CardToken, CardType, NameOnCard, CardZip;
        public DateTime CardExpiration;
        public readonly Dictionary<string, string> Devices = new Dictionary<string, string>();
        public readonly List<TripEvent> Events = new List<TripEvent>();

        public DateTime? Last(string kind) => Events.LastOrDefault(e => e.Kind == kind)?.Time;

        public string Status => Last("Returned") != null ? "C" : Last("PickedUp") != null ? "S" : "R";

        public DateTime StartDate => Last("PickedUp") ?? PickupDate;

        public IEnumerable<TripEvent> Tolls => Events.Where(e => e.Kind == "Toll").Reverse();

        public bool CardProblem => CardExpiration < Backend.Now.Date || Last("CardDeclined") > Last("CardSet");

        public string MaskedCard => new string('*', 12) + CardToken.Substring(CardToken.Length - 4);
    }

    public static class Backend
    {
        private class Refused : Exception
        {
            public Refused(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// The fields of a request body, by name (any case); absent and null read as null.
        /// </summary>
        private class Req
        {
            private readonly JsonObject _body;

            public Req(JsonObject body)
            {
                _body = body ?? new JsonObject();
            }

            public string this[string name] => _body[name]?.ToString();

            public Req Part(string name) => new Req(_body[name] as JsonObject);

            public DateTime Date(string name) => this[name] == null ? default : DateTimeOffset.Parse(this[name], CultureInfo.InvariantCulture).DateTime;
        }

        private const string States = "AL Alabama|AK Alaska|AZ Arizona|AR Arkansas|CA California|CO Colorado|CT Connecticut|DE Delaware|DC District of Columbia|FL Florida|GA Georgia|HI Hawaii|ID Idaho|IL Illinois|IN Indiana|IA Iowa|KS Kansas|KY Kentucky|LA Louisiana|ME Maine|MD Maryland|MA Massachusetts|MI Michigan|MN Minnesota|MS Mississippi|MO Missouri|MT Montana|NE Nebraska|NV Nevada|NH New Hampshire|NJ New Jersey|NM New Mexico|NY New York|NC North Carolina|ND North Dakota|OH Ohio|OK Oklahoma|OR Oregon|PA Pennsylvania|RI Rhode Island|SC South Carolina|SD South Dakota|TN Tennessee|TX Texas|UT Utah|VT Vermont|VA Virginia|WA Washington|WV West Virginia|WI Wisconsin|WY Wyoming|AB Alberta|BC British Columbia|MB Manitoba|NB New Brunswick|NL Newfoundland and Labrador|NS Nova Scotia|ON Ontario|PE Prince Edward Island|QC Quebec|SK Saskatchewan";
        private const string Countries = "USA United States|CAN Canada|BRA Brazil|DEU Germany|FRA France|GBR United Kingdom|MEX Mexico";
        private const string Agencies = "HZ Hertz|AV Avis|EN Enterprise|AL Alamo|BU Budget|NA National|DO Dollar|TH Thrifty";
        /// <summary>
        /// The hang tags the vending machines hand out: numbers 4100000000 to 4199999999.
        /// </summary>
        private const string StockedPass = @"^41\d{8}$";
        private const string SessionExpired = "M004: Your session has expired. Please sign in again.";

        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNamingPolicy = null };
        private static readonly JsonNodeOptions NodeOptions = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
        private static readonly TimeZoneInfo Eastern = TimeZoneInfo.FindSystemTimeZoneById("America/New_York");
        private static readonly object Gate = new object();
        private static readonly Dictionary<string, Account> Sessions = new Dictionary<string, Account>();
        private static readonly List<Account> Accounts = new List<Account>();
        private static readonly List<(string To, string Text)> Outbox = new List<(string, string)>();
        private static bool _maintenance = Environment.GetEnvironmentVariable("VTP_MAINTENANCE") == "1", _outage;
        private static DateTime _maintenanceUntil = Now.AddHours(1);
        private static int _lastTripId = 100000;
        private static uint _lastAccountNumber = 5000000;

        /// <summary>
        /// Orlando wall-clock time: the back end keeps and sends every date this way, without offset.
        /// </summary>
        public static DateTime Now => TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, Eastern);

        public static void Map(WebApplication app)
        {
            Post(app, "/ApplicationData/GetData/98", r => new { IsSuccessful = true, Guid = NewSession(null), StateCodes = Pairs(States, "StateAbbr", "StateName") });
            Post(app, "/ApplicationData/GetData/97", r => new { IsSuccessful = true, CountryCodes = Pairs(Countries, "CountryCode", "CountryName") });
            Post(app, "/ApplicationData/GetData/99", r => new { IsSuccessful = true, RentalAgencies = Pairs(Agencies, "RentalAgencyCode", "RentalAgency").OrderBy(p => p["RentalAgency"]) });
            Post(app, "/CustomerProfile/ModifyProfile/88", Reserve);
            Post(app, "/Authentication/Authenticate/91", Login);
            Post(app, "/CustomerSecurity/Authorize/106", BiometricLogin);
            Post(app, "/Authentication/Authenticate/90", PairTransponder);
            Post(app, "/Activity/GetActivity/93", r => new { IsSuccessful = true, VTPCustomer = Summary(Session(r)) });
            Post(app, "/Activity/GetActivity/92", r => new
            {
                IsSuccessful = true,
                TollTransDetails = Session(r).Tolls.Select(t => new { TransactionDate = t.Time, PostedDate = t.Posted, Location = t.Text, t.Amount })
            });
            Post(app, "/Activity/GetActivity/101", r =>
            {
                var alerts = Alerts(Session(r)).ToList();
                return new { IsSuccessful = true, AlertList = alerts, AlertCount = alerts.Count };
            });
            Post(app, "/Activity/GetActivity/109", r =>
            {
                var a = Session(r);
                return new { IsSuccessful = true, a.ShortTripId, EstimatedEndDate = a.EndDate };
            });
            Post(app, "/Activity/GetActivity/117", r =>
            {
                var a = Session(r);
                return new
                {
                    IsSuccessful = true, a.ShortTripId, a.TripUuid, ReservationStatus = a.Status, a.RentalAgency, EstimatedPickupDate = a.PickupDate,
                    EstimatedEndDate = a.EndDate, CardNumber = a.MaskedCard, a.CardType, CardExpirationDate = a.CardExpiration, a.NameOnCard
                };
            });
            Post(app, "/Activity/GetActivity/116", SearchClosedTrip);
            Post(app, "/Activity/GetActivity/100", r =>
            {
                Session(r, anonymous: true);
                return new { IsSuccessful = true, IsAvailable = ValidUsername(r["UserName"]) && !UsernameTaken(r["UserName"], null) };
            });
            Post(app, "/CustomerSecurity/Authorize/108", r =>
            {
                Session(r, anonymous: true);
                Check(!string.IsNullOrWhiteSpace(r["SocialId"]), "A Google sign-in is required.");
                return new { IsSuccessful = true, IsAvailable = !Accounts.Any(a => a.SocialId == r["SocialId"]) };
            });
            Post(app, "/CustomerSecurity/Authorize/105", r =>
            {
                var a = Session(r);
                Check(!string.IsNullOrWhiteSpace(r["DeviceId"]), "The device is not known.");
                a.Devices[r["DeviceId"]] = r["NotificationToken"];
                return Done("This device is enrolled.");
            });
            Post(app, "/CustomerProfile/ModifyProfile/104", UpdateVehicle);
            Post(app, "/CustomerProfile/ModifyProfile/96", r =>
            {
                var a = Session(r);
                Check(a.Status == "S", "Only an active trip can be extended.");
                var end = r.Date("EstimatedEndDate");
                Check(end > Now && end > a.StartDate, "Please choose valid return date");
                Check(r["RentalAgency"] == null || Agencies.Split('|').Any(p => p.StartsWith(r["RentalAgency"] + " ")), "Please choose your rental agency.");
                a.EndDate = end;
                a.RentalAgency = r["RentalAgency"] ?? a.RentalAgency;
                return Done("Your trip has been extended.");
            });
            Post(app, "/CustomerProfile/ModifyProfile/115", r =>
            {
                var a = Session(r);
                Check(a.Status == "R", "Only a reserved trip can change its dates.");
                SetTrip(a, r);
                return Done("Trip information Updated");
            });
            Post(app, "/CustomerProfile/ModifyProfile/94", r =>
            {
                var a = Session(r);
                Check(a.Status == "S" || a.Status == "C" && a.CardProblem, "The payment information of this trip can no longer be changed.");
                SetCard(a, r);
                return Done("Payment Info Updated.");
            });
            Post(app, "/CustomerProfile/ModifyProfile/114", r =>
            {
                var a = Session(r);
                Check(a.Status != "C", "The payment information of this trip can no longer be changed.");
                SetCard(a, r);
                return Done("Payment Info Updated.");
            });
            Post(app, "/CustomerProfile/ModifyProfile/95", r =>
            {
                var a = Session(r);
                Check(a.Status == "S", "Contact information can be changed only during an active trip.");
                SetContact(a, r);
                return Done("Contact Information Updated");
            });
            Post(app, "/CustomerSecurity/Authorize/110", ChangeUsername);
            Post(app, "/CustomerSecurity/Authorize/111", ChangePassword);
            Post(app, "/CustomerSecurity/Authorize/112", ForgotUsername);
            Post(app, "/CustomerSecurity/Authorize/113", ForgotPassword);

            Post(app, "/_admin/maintenance", r =>
            {
                _maintenanceUntil = r["Until"] == null ? Now.AddHours(1) : r.Date("Until");
                return Switch(ref _maintenance, r);
            }, admin: true);
            Post(app, "/portal.webapi/api/maintenance/VTPAPP", r => new { IsSuccessful = true, IsInMaintenance = _maintenance, MaintenanceEndDate = _maintenance ? _maintenanceUntil : (DateTime?)null }, admin: true);
            Post(app, "/_admin/expire", r =>
            {
                foreach (var guid in Sessions.Where(s => s.Value?.ShortTripId.ToString() == r["ShortTripId"]).Select(s => s.Key).ToList())
                {
                    Sessions.Remove(guid);
                }
                return Done("Signed out.");
            }, admin: true);
            Post(app, "/_admin/outage", r => Switch(ref _outage, r), admin: true);
            Post(app, "/_admin/event", TripHappened, admin: true);
            app.MapGet("/_admin/outbox", (string to) =>
            {
                lock (Gate)
                {
                    return Results.Json(Outbox.Where(m => to == null || Same(m.To, to)).Select(m => new { m.To, m.Text }).ToList(), Json);
                }
            });
        }

        private static void Post(WebApplication app, string path, Func<Req, object> handle, bool admin = false)
        {
            app.MapPost(path, async (HttpContext context) =>
            {
                if (!admin && _maintenance)
                {
                    return Results.Json(new { IsSuccessful = false, Message = "Visitor Toll Pass is down for maintenance." }, Json, statusCode: 503);
                }

                if (!admin && _outage)
                {
                    return Results.StatusCode(500);
                }

                var text = await new StreamReader(context.Request.Body).ReadToEndAsync();
                var request = new Req(string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text, NodeOptions) as JsonObject);
                lock (Gate)
                {
                    try
                    {
                        return Results.Json(handle(request), Json);
                    }
                    catch (Refused refused)
                    {
                        return Results.Json(new { IsSuccessful = false, refused.Message }, Json);
                    }
                }
            });
        }

        private static object Done(string message) => new { IsSuccessful = true, Message = message };

        private static void Check(bool condition, string message)
        {
            if (!condition)
            {
                throw new Refused(message);
            }
        }

        private static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        private static IEnumerable<Dictionary<string, string>> Pairs(string list, string codeName, string textName) =>
            list.Split('|').Select(p => new Dictionary<string, string> { [textName] = p.Substring(p.IndexOf(' ') + 1), [codeName] = p.Substring(0, p.IndexOf(' ')) });

        private static string NewSession(Account account)
        {
            var guid = Guid.NewGuid().ToString();
            Sessions[guid] = account;
            return guid;
        }

        /// <summary>
        /// The account of the request's session Guid; an anonymous session (from the state list)
        /// is enough only where the caller allows it, and then gives null.
        /// </summary>
        private static Account Session(Req r, bool anonymous = false)
        {
            var guid = r["Guid"];
            Check(guid != null && Sessions.TryGetValue(guid, out var account) && (account != null || anonymous), SessionExpired);
            return Sessions[guid];
        }

        private static object Switch(ref bool setting, Req r)
        {
            setting = r["On"] == "true";
            return Done(setting ? "On." : "Off.");
        }

        private static object Reserve(Req r)
        {
            Session(r, anonymous: true);
            var a = new Account { FirstName = r["FirstName"]?.Trim(), LastName = r["LastName"]?.Trim() };
            Check(!string.IsNullOrEmpty(a.FirstName) && !string.IsNullOrEmpty(a.LastName), "First and last name are required.");
            if (r["Username"] != null)
            {
                Check(ValidUsername(r["Username"]), "Username must be more than three characters, of letters, digits, '.', '@', '-' or '_'.");
                Check(!UsernameTaken(r["Username"], null), "Username not available. Please choose a different username.");
                Check(ValidPassword(r["Password"]), "Password format is invalid.");
                a.Username = r["Username"].Trim();
                a.Password = r["Password"];
            }
            else
            {
                Check(!string.IsNullOrWhiteSpace(r["SocialUserID"]), "A username and password, or a Google sign-in, is required.");
                Check(!Accounts.Any(x => x.SocialId == r["SocialUserID"]), "An account already exists for this Google sign-in.");
                a.SocialId = r["SocialUserID"];
            }

            SetContact(a, r);
            SetTrip(a, r.Part("TripInfo"));
            SetCard(a, r.Part("CardDetails"));
            a.ShortTripId = ++_lastTripId;
            a.Events.Insert(0, new TripEvent("Reserved", Now, Now));
            Accounts.Add(a);
            Sessions[r["Guid"]] = a;
            return new { IsSuccessful = true, Message = "Your trip is reserved.", a.ShortTripId, a.TripUuid };
        }

        private static void SetContact(Account a, Req r)
        {
            var email = r["Email"] ?? a.Email;
            Check(email != null && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[A-Za-z]{2,}$"), "Email address is invalid.");
            var country = r["CountryCode"] ?? a.CountryCode ?? "USA";
            var northAmerica = country == "USA" || country == "CAN";
            var phone = r["DayPhone"] ?? a.DayPhone ?? "";
            var phoneCode = r["PhoneCountryCode"] ?? a.PhoneCountryCode ?? "1";
            Check(phoneCode == "1" ? Regex.IsMatch(phone, @"^\d{10}$") : Regex.IsMatch(phone, @"^\d{4,13}$"), phoneCode == "1" ? "Please enter a 10-digit phone number." : "Phone number cannot be less than 5 and more than 13 digits.");
            var zip = r["PostalCode"] ?? a.PostalCode ?? "";
            Check(country == "USA" ? Regex.IsMatch(zip, @"^\d{5}$") : Regex.IsMatch(zip, @"^[A-Za-z0-9 ]{3,10}$"), country == "USA" ? "Please enter a 5-digit zip code." : "Please enter valid postal code.");
            var address = r["Address1"] ?? a.Address1;
            var city = r["City"] ?? a.City;
            Check(!string.IsNullOrWhiteSpace(address) && !string.IsNullOrWhiteSpace(city), "Address and city are required.");
            var state = northAmerica ? r["State"] ?? a.State : "FL";
            Check(States.Split('|').Any(s => s.StartsWith(state + " ")), "Invalid State.");
            a.Email = email.Trim();
            a.CountryCode = country;
            a.DayPhone = phone;
            a.PhoneCountryCode = phoneCode;
            a.PostalCode = zip;
            a.Address1 = address;
            a.Address2 = r["Address2"] ?? a.Address2;
            a.City = city;
            a.State = state;
        }

        private static void SetTrip(Account a, Req r)
        {
            Check(Agencies.Split('|').Any(p => p.StartsWith(r["RentalAgency"] + " ")), "Please choose your rental agency.");
            var pickup = r.Date("EstimatedPickupDate");
            var end = r.Date("EstimatedEndDate");
            Check(pickup != default && end != default, "Please choose arrival date");
            Check(pickup < end, "Return date is behind Arrival date");
            Check(end > Now, "Please choose valid return date");
            a.RentalAgency = r["RentalAgency"];
            a.PickupDate = pickup;
            a.EndDate = end;
        }

        private static void SetCard(Account a, Req r)
        {
            var token = r["CardNumber"];
            Check(token != null && token.Length >= 4, "Please check your card number");
            Check(new[] { "VISA", "MC", "DISC", "AMEX" }.Contains(r["CardType"]?.ToUpperInvariant()), "Unsupported credit card type. Please try again using one of the following supported card types: Visa, Mastercard, Discover, or American Express.");
            var expiration = r.Date("CardExpirationDate");
            Check(expiration >= Now.Date, "This card appears to be expired");
            a.CardToken = token;
            a.CardType = r["CardType"].ToUpperInvariant();
            a.CardExpiration = expiration;
            a.NameOnCard = r["NameOnCard"] == null || r["NameOnCard"] == "UNKNOWN" ? a.NameOnCard ?? $"{a.FirstName} {a.LastName}" : r["NameOnCard"];
            a.CardZip = r["ZipCode"] == null || r["ZipCode"] == "00000" ? a.CardZip ?? a.PostalCode : r["ZipCode"];
            a.Events.Add(new TripEvent("CardSet", Now, Now));
        }

        private static bool ValidUsername(string name) => name != null && Regex.IsMatch(name.Trim(), @"^[A-Za-z0-9.@_-]{4,32}$");

        private static bool ValidPassword(string password) => password != null && Regex.IsMatch(password, @"^(?=\S{8,32}$)(?=.*[0-9])(?=.*[a-zA-Z])");

        private static bool UsernameTaken(string name, Account except) => Accounts.Any(a => a != except && Same(a.Username, name));

        private static object LoginReply(Account a) => new
        {
            IsSuccessful = true,
            Message = "Signed in.",
            Guid = NewSession(a),
            IsEnrollment = a.Status == "R",
            AccountNumber = a.Status == "R" ? null : a.AccountNumber
        };

        /// <summary>
        /// Username (any case) and password, or the Google sign-in's SocialID and its e-mail.
        /// </summary>
        private static object Login(Req r)
        {
            if (r["Username"] != null)
            {
                var account = Accounts.LastOrDefault(a => Same(a.Username, r["Username"]) && a.Password == r["Password"]);
                Check(account != null, "Invalid username or password.");
                return LoginReply(account);
            }

            var social = Accounts.LastOrDefault(a => a.SocialId != null && a.SocialId == r["SocialID"] && Same(a.Email, r["Email"]));
            Check(social != null, "No account was found for this sign-in.");
            return LoginReply(social);
        }

        /// <summary>
        /// The app's biometric proof: a value hashed n times (upper-case hex MD5 of the previous
        /// round's text), with n after the first two characters of the qualifier.
        /// </summary>
        private static string Hash(string value, int rounds)
        {
            for (var i = 0; i < rounds; i++)
            {
                value = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(value)));
            }

            return value;
        }

        private static bool DeviceProves(Account a, string deviceHash, string qualifier, out int rounds)
        {
            rounds = 0;
            if (deviceHash == null || qualifier == null || qualifier.Length < 3 || !int.TryParse(qualifier.Substring(2), out rounds))
            {
                return false;
            }

            var n = rounds;
            return a.Devices.Keys.Any(d => d.StartsWith(qualifier.Substring(0, 2)) && Hash(d, n) == deviceHash);
        }

        private static object BiometricLogin(Req r)
        {
            var a = Accounts.LastOrDefault(x => x.AccountNumber?.ToString() == r["AccountNumber"]);
            Check(a != null && DeviceProves(a, r["DeviceId"], r["Figure"], out var rounds) && Hash(a.Username ?? a.Email, rounds) == r["UserName"],
                "In order to use Touch / Face ID next time, please login manually");
            return LoginReply(a);
        }

        private static object ChangeUsername(Req r)
        {
            var a = Session(r);
            Check(r["Password"] != null && r["Password"] == a.Password || DeviceProves(a, r["DeviceId"], r["Qualifier"], out _), "Your password is incorrect.");
            Check(ValidUsername(r["NewUserName"]), "Username must be more than three characters, of letters, digits, '.', '@', '-' or '_'.");
            Check(!UsernameTaken(r["NewUserName"], a), "Username not available. Please choose a different username.");
            a.Username = r["NewUserName"].Trim();
            return Done("Username Updated Successfully");
        }

        private static object ChangePassword(Req r)
        {
            var a = Session(r);
            Check(r["OldPassword"] != null && r["OldPassword"] == a.Password || DeviceProves(a, r["DeviceId"], r["Qualifier"], out _), "Your old password is incorrect.");
            Check(ValidPassword(r["NewPassword"]), "Password format is invalid.");
            a.Password = r["NewPassword"];
            return Done("Password Updated Successfully");
        }

        private static void Mail(string to, string text)
        {
            Outbox.Add((to, text));
            Console.WriteLine($"mail to {to}: {text}");
        }

        private static object ForgotUsername(Req r)
        {
            var names = Accounts.Where(a => a.Username != null && Same(a.Email, r["EmailAddress"])).Select(a => a.Username).ToList();
            Check(names.Count > 0, "No account with a username was found for that e-mail address.");
            Mail(r["EmailAddress"], "Your Visitor Toll Pass username: " + string.Join(", ", names));
            return Done("Your username has been sent to {email}.");
        }

        private static object ForgotPassword(Req r)
        {
            var a = Accounts.LastOrDefault(x => x.Username != null && Same(x.Email, r["EmailAddress"]));
            Check(a != null, "No account with a username was found for that e-mail address.");
            a.Password = "Vtp" + RandomNumberGenerator.GetInt32(100000, 1000000) + "x";
            Mail(r["EmailAddress"], $"Your Visitor Toll Pass temporary password for {a.Username}: {a.Password}");
            return Done("A temporary password has been sent to {email}.");
        }

        private static object Summary(Account a) => new
        {
            a.FirstName, a.LastName, a.AccountNumber, Balance = a.Tolls.Sum(t => t.Amount), a.StartDate, EstimatedEndDate = a.EndDate,
            a.TransponderNumber, a.LicensePlate, a.LicenseState, a.RentalAgency, ReservationStatus = a.Status, CreditCardNumber = a.MaskedCard,
            CreditCardType = a.CardType, CreditCardExpiration = a.CardExpiration, BillingPostalCode = a.CardZip, a.Email, a.DayPhone,
            a.PhoneCountryCode, a.Address1, a.Address2, a.City, a.State, a.CountryCode, a.PostalCode
        };

        private static IEnumerable<object> Alerts(Account a)
        {
            if (a.CardProblem)
            {
                yield return new { AlertType = "critical", Text = "There is a problem with your payment information.", Detail = "Please update your card.", Link = "UPDATE_PAYMENT", AlertDate = a.Last("CardDeclined") ?? a.CardExpiration };
            }

            if (a.Status == "S" && a.LicensePlate == null)
            {
                yield return new { AlertType = "high", Text = "Please add your license plate.", Detail = "Tolls are matched to your trip by the plate of your rental car.", Link = "UPDATE_VEHICLE", AlertDate = a.StartDate };
            }

            if (a.Status == "S" && a.EndDate - Now < TimeSpan.FromHours(24))
            {
                yield return new { AlertType = "notification", Text = "Your trip ends soon.", Detail = $"Please return the hang tag by {a.EndDate:g}.", Link = "EXTEND_TRIP", AlertDate = a.EndDate.AddDays(-1) };
            }
        }

        private static object UpdateVehicle(Req r)
        {
            var a = Session(r);
            Check(a.Status == "S", "A license plate can be added only during an active trip.");
            var plate = r["LicensePlate"]?.Trim().ToUpperInvariant() ?? "";
            var state = r["LicenseState"]?.Trim().ToUpperInvariant();
            Check(Regex.IsMatch(plate, "^[A-Z0-9]{1,10}$"), "Vehicle Plate should not be greater than 10 characters. Only letters and numbers are allowed. Can't be empty");
            Check(state != null && States.Split('|').Any(s => s.StartsWith(state + " ")), "Invalid State. Please choose your License plate state");
            Check(state != "FL" || !plate.Contains('O'), "Florida plates cannot contain the letter O");
            Check(!Accounts.Any(x => x != a && x.Status == "S" && x.LicensePlate == plate && x.LicenseState == state), "The license plate you are trying to use is already in use. Please try again.");
            a.LicensePlate = plate;
            a.LicenseState = state;
            return Done("Vehicle information updated.");
        }

        /// <summary>
        /// A closed trip found by its reservation number and the e-mail of its account; its
        /// contact data seeds a new reservation.
        /// </summary>
        private static object SearchClosedTrip(Req r)
        {
            var a = Accounts.FirstOrDefault(x => x.ShortTripId.ToString() == r["TripId"] && Same(x.Email, r["Email"]));
            Check(a != null, "Please ensure full criteria entered, Criteria includes: Full phone number, email address, previous Trip ID, First Name, Last Name. Cannot search by part of criteria. I.E. for email address, Must type jsmith@example.com; Not jsmith or example.com");
            Check(a.Status == "C", "This trip is still open.");
            return new
            {
                IsSuccessful = true,
                VTPPriorCustomer = new
                {
                    a.FirstName, a.LastName, a.Email, PhoneNumber = a.DayPhone, a.PhoneCountryCode, a.Address1, a.Address2, a.City, a.State,
                    a.CountryCode, ZipCode = a.PostalCode
                }
            };
        }

        /// <summary>
        /// Whether the session's trip has its hang tag. A TransponderNumber scanned at the pick-up
        /// point pairs that pass to the reserved trip, which makes it active; a number the vending
        /// machines do not stock is no pass and leaves the trip unpaired. The card is charged at
        /// the pickup, so a card problem refuses it.
        /// </summary>
        private static object PairTransponder(Req r)
        {
            var a = Session(r);
            var number = r["TransponderNumber"]?.Trim();
            if (a.Status == "R" && number != null && Regex.IsMatch(number, StockedPass))
            {
                Check(!Accounts.Any(x => x.Status == "S" && x.TransponderNumber == number), "This hang tag is already paired with another trip.");
                Check(!a.CardProblem, "There was a payment failure. Please update your payment details.");
                PickUp(a, number);
                a.Events.Add(new TripEvent("PickedUp", Now, Now));
            }

            return new { IsSuccessful = true, IsAssigned = a.Status != "R", a.TransponderNumber, a.AccountNumber };
        }

        private static void PickUp(Account a, string transponderNumber)
        {
            a.AccountNumber = ++_lastAccountNumber;
            a.TransponderNumber = transponderNumber;
        }

        /// <summary>
        /// What happens to a trip outside the app: PickedUp (the vending machine hands out the
        /// transponder), Returned, Toll (Amount, Location), CardDeclined.
        /// </summary>
        private static object TripHappened(Req r)
        {
            var a = Accounts.FirstOrDefault(x => x.ShortTripId.ToString() == r["ShortTripId"]);
            Check(a != null, "No such trip.");
            var kind = r["Kind"];
            var time = r["Date"] == null ? Now : r.Date("Date");
            switch (kind)
            {
                case "PickedUp":
                    Check(a.Status == "R", "The trip is not reserved.");
                    PickUp(a, (4100000000L + a.ShortTripId).ToString());
                    break;
                case "Returned":
                    Check(a.Status == "S", "The trip is not active.");
                    break;
                case "Toll":
                    Check(a.Status == "S", "The trip is not active.");
                    Check(decimal.TryParse(r["Amount"], NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) && amount > 0, "A toll needs an amount.");
                    a.Events.Add(new TripEvent(kind, time, Now, r["Location"] ?? "Toll plaza", amount));
                    return new { IsSuccessful = true, Message = "Toll posted." };
                case "CardDeclined":
                    break;
                default:
                    throw new Refused("Kind is PickedUp, Returned, Toll or CardDeclined.");
            }

            a.Events.Add(new TripEvent(kind, time, Now));
            return new { IsSuccessful = true, Message = kind + ".", a.AccountNumber, a.TransponderNumber, ReservationStatus = a.Status };
        }
    }
}
