using System;
using System.Net.Http;
using System.Threading.Tasks;
using syberia.Droid.ApiAccessor.Exceptions;
using syberia.Model;
using VTP.Droid;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Model;
using VTP.ViewModels;
using Xunit;

namespace VTP.Tests
{
    /// <summary>What DroidDataAccess itself does to requests and replies, against the back-end stand-in.</summary>
    [Collection(ServicesFixture.Name)]
    public class DataAccessTests
    {
        /// <summary>
        /// Shared by every NewCustomer account, so a test can log in without reading the password
        /// back from the customer.
        /// </summary>
        private const string Password = "Orlando2025";
        private readonly DroidDataAccess _data = new DroidDataAccess();

        /// <summary>A new customer as the sign-up screens leave it, with a unique username and e-mail.</summary>
        internal static CurrentCustomer NewCustomer()
        {
            // Twelve hex characters of a new GUID make a username no other run has used, and the
            // e-mail is built from it, so it is unique too.
            var user = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var email = user + "@mail.example.com";
            var customer = new CurrentCustomer();
            // The names are padded with spaces and not in upper case, so the test can see that the
            // back end ends up holding them trimmed and upper-cased.
            customer.SetCreateAccountDetails(new CreateAccountViewModel { FirstName = " Ana ", LastName = "lopez", Email = email, SignUpType = SignUpType.Manual });
            customer.SetUsernameAndPasswordForAccount(new UsernameAndPasswordViewModel { Username = user, Password = Password });
            customer.SetContactForCustomer(new ContactInfoViewModel { Phone = "(407) 555-0100", PhoneCountryCode = "1", Address = "1 Main St", City = "Orlando", State = "FL", Country = "USA", ZipCode = "32801" });
            customer.SetTripInfoForCustomer(new TripInfoViewModel { RentalCompany = "HZ", ArrivalDate = DateTime.Now.AddDays(1), ReturnDate = DateTime.Now.AddDays(5) });
            customer.SetCreditCardDetails(new CCPaymentDetails { CardNumber = "tok-4242", CardType = "VISA", CardExpirationDate = DateTime.Now.AddYears(2) });
            return customer;
        }

        [Fact]
        public async Task AReservationSendsUpperCasedNamesAndPasswordsAreClearedFromTheRequests()
        {
            await _data.GetStateNamesAsync();
            var reservation = NewCustomer();
            Assert.True((await _data.CreateTripReservationAccountAsync(reservation)).IsSuccessful);
            var request = new LoginRequest { Username = reservation.UsernameAndPasswordViewModel.Username, Password = Password };
            var login = await _data.LoginAuthAsync(request);
            // GetCustomerAsync and ChangePasswordAsync below run under this static session.
            AppSession.SessionGuid = login.Guid;

            Assert.True(login.IsSuccessful, login.Message);
            // LoginAuthAsync leaves the request with its password set to null, as
            // ChangePasswordAsync does for both passwords below.
            Assert.Null(request.Password);
            var customer = (await _data.GetCustomerAsync()).VTPCustomer;
            Assert.Equal(("ANA", "LOPEZ"), (customer.FirstName, customer.LastName));
            var change = new ChangePasswordRequest { Guid = login.Guid, OldPassword = Password, NewPassword = "Tampa2026" };
            Assert.True((await _data.ChangePasswordAsync(change)).IsSuccessful);
            Assert.Equal((null, null), (change.OldPassword, change.NewPassword));
        }

        [Fact]
        public async Task AnUnknownSessionRaisesLoginException()
        {
            // A fresh GUID that no login produced, so the back end does not know this session.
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
                // The synchronous calls throw the same exception as the async one.
                Assert.Throws<MaintenanceException>(() => _data.UpdateVehicle(new UpdateVehicleInfo()));
                Assert.Throws<MaintenanceException>(() => _data.ExtendTrip(new ExtendTrip()));
                Assert.Throws<MaintenanceException>(() => _data.UpdateCardDetails(new CCPaymentDetailsForExistingCustomer()));
            }
            finally
            {
                // Switched off even when an assertion fails, so later tests in the collection do
                // not meet a back end still in maintenance.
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
                // State names are the exception: instead of an empty list, the call lets the
                // HttpRequestException through.
                await Assert.ThrowsAsync<HttpRequestException>(() => _data.GetStateNamesAsync());
            }
            finally
            {
                await ServicesFixture.AdminAsync("/_admin/outage", new { On = false });
            }
        }
    }
}
