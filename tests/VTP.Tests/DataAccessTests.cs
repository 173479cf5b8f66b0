using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using syberia.Droid.ApiAccessor.Exceptions;
using syberia.Model;
using VTP.Droid;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Helpers;
using VTP.Model;
using VTP.ViewModels;
using Xunit;

namespace VTP.Tests
{
    /// <summary>Every DroidDataAccess call against the back-end stand-in.</summary>
    [Collection(ServicesFixture.Name)]
    public class DataAccessTests
    {
        private const string Password = "Orlando2025";
        private readonly DroidDataAccess _data = new DroidDataAccess();

        /// <summary>A new customer as the sign-up screens leave it, with a unique username and e-mail.</summary>
        internal static CurrentCustomer NewCustomer(string socialId = null)
        {
            var user = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var email = user + "@mail.example.com";
            var customer = new CurrentCustomer();
            customer.SetCreateAccountDetails(new CreateAccountViewModel { FirstName = " Ana ", LastName = "lopez", Email = email, SocialUserID = socialId, SignUpType = socialId == null ? SignUpType.Manual : SignUpType.Social });
            customer.SetUsernameAndPasswordForAccount(new UsernameAndPasswordViewModel { Username = user, Password = Password });
            customer.SetContactForCustomer(new ContactInfoViewModel { Phone = "(407) 555-0100", PhoneCountryCode = "1", Address = "1 Main St", City = "Orlando", State = "FL", Country = "USA", ZipCode = "32801" });
            customer.SetTripInfoForCustomer(new TripInfoViewModel { RentalCompany = "HZ", ArrivalDate = DateTime.Now.AddDays(1), ReturnDate = DateTime.Now.AddDays(5) });
            customer.SetCreditCardDetails(new CCPaymentDetails { CardNumber = "tok-4242", CardType = "VISA", CardExpirationDate = DateTime.Now.AddYears(2) });
            return customer;
        }

        /// <summary>Reserves a trip for a new customer; returns its username, e-mail and trip id.</summary>
        private async Task<(string User, string Email, int TripId)> ReserveAsync(string socialId = null)
        {
            await _data.GetStateNamesAsync();
            var customer = NewCustomer(socialId);
            var reply = await _data.CreateTripReservationAccountAsync(customer);
            Assert.True(reply.IsSuccessful, reply.Message);
            return (socialId == null ? customer.UsernameAndPasswordViewModel.Username : null, customer.CreateAccountViewModel.Email, reply.ShortTripId);
        }

        private async Task<LoginResponse> LoginAsync(string user, string password = Password, string email = null, string socialId = null)
        {
            var reply = await _data.LoginAuthAsync(new LoginRequest { Username = user, Password = password, Email = email, SocialID = socialId });
            AppSession.SessionGuid = reply.Guid;
            return reply;
        }

        private static Task TripEventAsync(int tripId, string kind, decimal amount = 0) =>
            ServicesFixture.AdminAsync("/_admin/event", new { ShortTripId = tripId, Kind = kind, Amount = amount, Location = "SR 528 Beachline" });

        /// <summary>Reserves, picks the transponder up and signs in.</summary>
        private async Task<(string User, string Email, int TripId)> ActiveTripAsync()
        {
            var trip = await ReserveAsync();
            await TripEventAsync(trip.TripId, "PickedUp");
            Assert.True((await LoginAsync(trip.User)).IsSuccessful);
            return trip;
        }

        [Fact]
        public async Task LookupsGiveStatesWithANewSessionCountriesAndSortedAgencies()
        {
            var states = await _data.GetStateNamesAsync();
            var session = AppSession.SessionGuid;
            await _data.GetStateNamesAsync();

            Assert.Contains(states, s => s.StateAbbr == "FL" && s.StateName == "Florida");
            Assert.NotNull(session);
            Assert.NotEqual(session, AppSession.SessionGuid);
            var countries = await _data.GetCountriesAsync();
            Assert.Contains(countries, c => c.CountryCode == "USA" && c.CountryName == "United States");
            Assert.Contains(countries, c => c.CountryCode == "CAN" && c.CountryName == "Canada");
            var agencies = (await _data.GetRentalAgencyAsync()).Select(a => a.RentalAgency).ToList();
            Assert.True(agencies.Count > 2);
            Assert.Equal(agencies.OrderBy(a => a, StringComparer.Ordinal), agencies);
        }

        [Fact]
        public async Task AReservationMakesACustomerWhoCanSignIn()
        {
            var trip = await ReserveAsync();

            var wrong = await LoginAsync(trip.User, "Wrong2025");
            Assert.False(wrong.IsSuccessful);
            Assert.Equal("Invalid username or password.", wrong.Message);
            Assert.Null(wrong.Guid);
            var request = new LoginRequest { Username = trip.User.ToUpperInvariant(), Password = Password };
            var login = await _data.LoginAuthAsync(request);
            Assert.True(login.IsSuccessful && login.IsEnrollment == true && login.AccountNumber == null);
            Assert.Null(request.Password);
            AppSession.SessionGuid = login.Guid;
            Assert.False((await _data.IsUsernameAvailableAsync(new UserNameAvailable { Guid = login.Guid, UserName = trip.User })).IsAvailable);
            Assert.True((await _data.IsUsernameAvailableAsync(new UserNameAvailable { Guid = login.Guid, UserName = trip.User + "x" })).IsAvailable);

            var socialId = Guid.NewGuid().ToString("N");
            var social = await ReserveAsync(socialId);
            Assert.False((await _data.SocialIdAvailableCheckAsync(new IsSocialAccountAvailableRequest { Guid = AppSession.SessionGuid, SocialId = socialId })).IsAvailable);
            Assert.True((await LoginAsync(null, null, social.Email.ToUpperInvariant(), socialId)).IsSuccessful);
            Assert.False((await LoginAsync(null, null, trip.Email, socialId)).IsSuccessful);
        }

        [Fact]
        public async Task CustomerInfoShowsThePickupAndEachUpdate()
        {
            var trip = await ReserveAsync();
            await TripEventAsync(trip.TripId, "PickedUp");
            var login = await LoginAsync(trip.User);
            Assert.True(login.IsEnrollment == false && login.AccountNumber != null);

            Assert.True(_data.UpdateVehicleAsync(new UpdateVehicleInfo { Guid = login.Guid, LicensePlate = "abc123", LicenseState = "FL" }).IsSuccessful);
            Assert.False(_data.UpdateVehicleAsync(new UpdateVehicleInfo { Guid = login.Guid, LicensePlate = "OAK12", LicenseState = "FL" }).IsSuccessful);
            Assert.True(_data.UpdateCardDetailsAsync(new CCPaymentDetailsForExistingCustomer { Guid = login.Guid, CardNumber = "tok-9876", CardType = "MC", CardExpirationDate = DateTime.Now.AddYears(3), ZipCode = "32801", NameOnCard = "Ana Lopez", IsToken = true }).IsSuccessful);
            Assert.True((await _data.UpdateContactInfoAsync(new UpdateContactInfo { Guid = login.Guid, City = "Tampa", PostalCode = "33602" })).IsSuccessful);

            var customer = (await _data.GetCustomerAsync()).VTPCustomer;
            Assert.Equal(("ANA", "LOPEZ", login.AccountNumber, "S"), (customer.FirstName, customer.LastName, customer.AccountNumber, customer.ReservationStatus));
            Assert.Equal(("ABC123", "FL"), (customer.LicensePlate, customer.LicenseState));
            Assert.Equal(("************9876", "MC"), (customer.CreditCardNumber, customer.CreditCardType));
            Assert.Equal(("Tampa", "33602", "4075550100"), (customer.City, customer.PostalCode, customer.DayPhone));
        }

        [Fact]
        public async Task TripStatusFollowsTheReservedDatesThenTheExtension()
        {
            var trip = await ReserveAsync();
            var login = await LoginAsync(trip.User);
            var assigned = new IsTransponderAssignedRequest { Guid = login.Guid, ShortTripId = trip.TripId };
            Assert.False((await _data.TransponderAssignedAsync(assigned)).IsAssigned);
            var newEnd = DateTime.Today.AddDays(8).AddHours(10);

            var change = new ModifyTripInfoForReservedCustomer { Guid = login.Guid, RentalAgency = "AV", EstimatedPickupDate = DateTime.Today.AddDays(2), EstimatedEndDate = newEnd };
            Assert.True((await _data.ExtendEndDateForReservationAsync(change)).IsSuccessful);
            var status = await _data.GetTripStatusAsync();
            Assert.Equal((trip.TripId, newEnd), (status.ShortTripId, status.EstimatedEndDate.Value));
            Assert.Equal("AV", (await _data.GetReservationInfoAsync(new EmptyRequestWithGuid { Guid = login.Guid })).RentalAgency);

            await TripEventAsync(trip.TripId, "PickedUp");
            Assert.True((await _data.TransponderAssignedAsync(assigned)).IsAssigned);
            Assert.False((await _data.ExtendEndDateForReservationAsync(change)).IsSuccessful);
            Assert.True(_data.ExtendTripAsync(new ExtendTrip { Guid = login.Guid, EstimatedEndDate = newEnd.AddDays(2) }).IsSuccessful);
            Assert.Equal(newEnd.AddDays(2), (await _data.GetCustomerAsync()).VTPCustomer.EstimatedEndDate);
        }

        [Fact]
        public async Task ActivityAndAlertsFollowTollsPlateAndCard()
        {
            var trip = await ActiveTripAsync();
            var guid = AppSession.SessionGuid;
            Assert.Contains((await _data.GetAlertsAsync(new EmptyRequestWithGuid { Guid = guid })).AlertList, a => a.Link == "UPDATE_VEHICLE");

            await TripEventAsync(trip.TripId, "Toll", 2.50m);
            await TripEventAsync(trip.TripId, "Toll", 1.25m);
            _data.UpdateVehicleAsync(new UpdateVehicleInfo { Guid = guid, LicensePlate = "XYZ987", LicenseState = "GA" });
            await TripEventAsync(trip.TripId, "CardDeclined");

            var tolls = (await _data.TransactionListAsync(new GetTransactionsRequest { Guid = guid })).TollTransDetails;
            Assert.Equal(new[] { 1.25m, 2.50m }, tolls.Select(t => t.Amount));
            Assert.Equal(3.75m, (await _data.GetCustomerAsync()).VTPCustomer.Balance);
            var alerts = await _data.GetAlertsAsync(new EmptyRequestWithGuid { Guid = guid });
            Assert.Equal(new[] { "UPDATE_PAYMENT" }, alerts.AlertList.Select(a => a.Link));
            Assert.Equal(1, alerts.AlertCount);
        }

        [Fact]
        public async Task CredentialsChangeAndForgottenOnesAreMailed()
        {
            var trip = await ActiveTripAsync();
            var guid = AppSession.SessionGuid;
            var renamed = trip.User + "n";

            Assert.True((await _data.ChangeUsernameAsync(new ChangeUsernameRequest { Guid = guid, NewUserName = renamed, Password = Password })).IsSuccessful);
            var change = new ChangePasswordRequest { Guid = guid, OldPassword = Password, NewPassword = "Tampa2026" };
            Assert.True((await _data.ChangePasswordAsync(change)).IsSuccessful);
            Assert.Null(change.NewPassword);
            Assert.False((await LoginAsync(trip.User, "Tampa2026")).IsSuccessful);
            var login = await LoginAsync(renamed, "Tampa2026");
            Assert.True(login.IsSuccessful);

            var device = Guid.NewGuid().ToString("N");
            Assert.True((await _data.EnrollDeviceAsync(new EnrollDeviceRequest { Guid = login.Guid, DeviceId = device, NotificationToken = "t1" })).IsSuccessful);
            Assert.True((await _data.BiometricLoginAsync(HashHelper.CreateBiometricLoginRequest(renamed, device, login.AccountNumber.Value))).IsSuccessful);
            Assert.True((await _data.ChangePasswordAsync(HashHelper.CreateBiometricChangePasswordRequest(renamed, device, "Miami2027"))).IsSuccessful);

            Assert.Contains("{email}", (await _data.ForgotUsernameAsync(new ForgotUsername_PasswordRequest { EmailAddress = trip.Email })).Message);
            Assert.Contains(renamed, await ServicesFixture.OutboxAsync(trip.Email));
            Assert.True((await _data.ForgotPasswordAsync(new ForgotPasswordRequest { EmailAddress = trip.Email.ToUpperInvariant() })).IsSuccessful);
            var temporary = Regex.Match(await ServicesFixture.OutboxAsync(trip.Email), "Vtp[0-9]+x").Value;
            Assert.True((await LoginAsync(renamed, temporary)).IsSuccessful);
            Assert.False((await _data.ForgotPasswordAsync(new ForgotPasswordRequest { EmailAddress = "nobody" + trip.Email })).IsSuccessful);
        }

        [Fact]
        public async Task APreviousTripIsFoundOnceItIsClosed()
        {
            var trip = await ActiveTripAsync();
            var search = new SearchCustomerRequest { Email = trip.Email.ToUpperInvariant(), TripId = trip.TripId };
            Assert.False((await _data.GetClosedAccountsAsync(search)).IsSuccessful);

            await TripEventAsync(trip.TripId, "Returned");
            var prior = (await _data.GetClosedAccountsAsync(search)).VTPPriorCustomer;

            Assert.Equal(("ANA", trip.Email, "4075550100", "1", "Orlando", "FL", "USA", "32801"), (prior.FirstName, prior.Email, prior.PhoneNumber, prior.PhoneCountryCode, prior.City, prior.State, prior.CountryCode, prior.ZipCode));
            Assert.False((await _data.GetClosedAccountsAsync(new SearchCustomerRequest { Email = "X" + search.Email, TripId = trip.TripId })).IsSuccessful);
        }

        [Fact]
        public async Task AnUnknownSessionRaisesLoginException()
        {
            AppSession.SessionGuid = Guid.NewGuid().ToString();

            await Assert.ThrowsAsync<LoginException>(() => _data.GetCustomerAsync());
        }

        [Fact]
        public async Task MaintenanceRaisesMaintenanceException()
        {
            await ServicesFixture.AdminAsync("/_admin/maintenance", new { On = true });
            try
            {
                await Assert.ThrowsAsync<MaintenanceException>(() => _data.GetCountriesAsync());
            }
            finally
            {
                await ServicesFixture.AdminAsync("/_admin/maintenance", new { On = false });
            }
        }

        [Fact]
        public async Task InAnOutageCountriesAndAgenciesAreEmptyAndTheReservationNull()
        {
            await ServicesFixture.AdminAsync("/_admin/outage", new { On = true });
            try
            {
                Assert.Empty(await _data.GetCountriesAsync());
                Assert.Empty(await _data.GetRentalAgencyAsync());
                Assert.Null(await _data.CreateTripReservationAccountAsync(NewCustomer()));
                await Assert.ThrowsAsync<HttpRequestException>(() => _data.GetStateNamesAsync());
            }
            finally
            {
                await ServicesFixture.AdminAsync("/_admin/outage", new { On = false });
            }
        }
    }
}
