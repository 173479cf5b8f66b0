using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Device;
using syberia.Model;
using VTP.Droid;
using VTP.Droid.Activities;
using VTP.Model;
using VTP.ViewModels;
using Xunit;

namespace VTP.Tests
{
    [Collection(ServicesFixture.Name)]
    public class PickUpTests
    {
        private readonly DroidDataAccess _data = new DroidDataAccess();

        /// <summary>A hang tag the vending machines stock, unique to the trip.</summary>
        private static string Tag(int tripId) => (4150000000L + tripId).ToString();

        private async Task<(DeviceHost Device, int TripId)> ReservedAsync()
        {
            var device = new DeviceHost(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            device.Launch();
            var user = "p" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var customer = VtpApp.Locator.GetCurrentCustomer;
            customer.SetCreateAccountDetails(new CreateAccountViewModel { FirstName = "Ana", LastName = "Lopez", Email = user + "@mail.example.com", SignUpType = SignUpType.Manual });
            customer.SetUsernameAndPasswordForAccount(new UsernameAndPasswordViewModel { Username = user, Password = "Orlando2025" });
            customer.SetContactForCustomer(new ContactInfoViewModel { Phone = "(407) 555-0100", PhoneCountryCode = "1", Address = "1 Main St", City = "Orlando", State = "FL", Country = "USA", ZipCode = "32801" });
            customer.SetTripInfoForCustomer(new TripInfoViewModel { RentalCompany = "HZ", ArrivalDate = DateTime.Now.AddDays(1), ReturnDate = DateTime.Now.AddDays(5) });
            customer.SetCreditCardDetails(new CCPaymentDetails { CardNumber = "tok-4242", CardType = "VISA", CardExpirationDate = DateTime.Now.AddYears(2) });
            await _data.GetStateNamesAsync();
            var reply = await _data.CreateTripReservationAccountAsync(customer);
            customer.SetReserveTripDetails(new ReserveTripDetails { TripId = reply.ShortTripId, TripUuid = reply.TripUuid });
            StandIn.Looper.Invoke(() => device.CurrentActivity.StartActivity(new Intent(device.CurrentActivity, typeof(LocateVmActivity))));
            return (device, reply.ShortTripId);
        }

        private async Task AssertActiveAsync(string tag)
        {
            var customer = (await _data.GetCustomerAsync()).VTPCustomer;
            Assert.Equal(("S", tag), (customer.ReservationStatus, customer.TransponderNumber));
        }

        [Fact]
        public async Task ScanningTheHangTagPairsItWithTheTripAndHomeShowsIt()
        {
            var (device, trip) = await ReservedAsync();

            device.Click("scanQrCodeButton");
            Assert.Contains("toast \"Invalid transponder number\"", device.Scan("https://vending.example/machine/7"));
            device.Click("scanQrCodeButton");
            Assert.Contains("\"Paired Successfully\": \"Your hangtag has been paired successfully\"", device.Scan(Tag(trip)));
            Assert.Contains("== EnableNotificationActivity", device.Click("Okay"));
            var home = device.Click("enableNotificationButton");

            await AssertActiveAsync(Tag(trip));
            Assert.Contains("HTP_number_textview TextView \"" + Tag(trip) + "\"", home);
            Assert.Contains("TripStatus TextView \"Your trip is active\"", home);
        }

        [Fact]
        public async Task AnEnteredTagNumberPairsOnlyWhenTheTagTouchedCarriesIt()
        {
            var (device, trip) = await ReservedAsync();

            device.Click("enterHangTagText");
            device.Type("transponderNumberEditText", Tag(trip));
            Assert.Contains("[NFC reader on]", device.Click("continueButton"));
            Assert.Contains("toast \"Invalid transponder number\"", device.Scan(Tag(trip + 1)));
            Assert.Contains("== RegistrationCompleteActivity", device.Scan(Tag(trip)));
            Assert.Contains("== EnableNotificationActivity", device.Click("closeButton"));
            await AssertActiveAsync(Tag(trip));
        }
    }
}
