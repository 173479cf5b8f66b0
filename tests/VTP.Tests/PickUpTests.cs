/*
 * Checks pairing a hang tag with a reserved trip on the device, by QR scan, by NFC touch, and
 * after a declined card is updated. Tag turns a trip number into a tag number, and ReservedAsync
 * prepares a signed-in customer on the pick-up screen. AssertActiveAsync then reads the customer
 * back through DroidDataAccess to confirm status S and the paired tag. The tests run in the
 * ServicesFixture collection, one at a time.
 */
using System;
using System.Threading.Tasks;
using Device;
using VTP.Droid;
using Xunit;

namespace VTP.Tests
{
    /// <summary>Picking up the hang tag after reserving and pairing it with the trip.</summary>
    [Collection(ServicesFixture.Name)]
    public class PickUpTests
    {
        /// <summary>A hang tag the vending machines stock, unique to the trip.</summary>
        private static string Tag(int tripId) => (4150000000L + tripId).ToString();

        /// <summary>A customer with a reserved trip, signed in on a new device, at LocateVmActivity.</summary>
        private static async Task<(DeviceHost Device, int TripId)> ReservedAsync()
        {
            // pickedUp: false keeps the trip reserved, so sign-in lands on the pick-up screen that
            // the assertion checks.
            var customer = await SignInSteps.CustomerAsync(pickedUp: false);
            var device = SignInSteps.SignIn(customer.User, customer.Password);
            Assert.Contains("== LocateVmActivity", device.Screen());
            return (device, customer.TripId);
        }

        private static async Task AssertActiveAsync(string tag)
        {
            // Status and tag are compared as one tuple. For trip 42 this is (S, 4150000042), since
            // Tag adds the trip number to 4150000000.
            var customer = (await new DroidDataAccess().GetCustomerAsync()).VTPCustomer;
            Assert.Equal(("S", tag), (customer.ReservationStatus, customer.TransponderNumber));
        }

        [Fact]
        public async Task ScanningTheHangTagAfterSignUpPairsItWithTheTripAndHomeShowsIt()
        {
            var device = SignUpTests.NewDevice();
            SignUpTests.SignUp(device);
            // The trip number comes from the static current customer that the sign-up just filled,
            // so the tag belongs to this trip.
            var tag = Tag(VtpApp.Locator.GetCurrentCustomer.ReserveTripDetails.TripId);

            device.Click("scanQrCodeButton");
            // A URL that is not a tag number gets the invalid-transponder toast. The scan button
            // is tapped again before the next scan.
            Assert.Contains("toast \"Invalid transponder number\"", device.Scan("https://vending.example/machine/7"));
            device.Click("scanQrCodeButton");
            Assert.Contains("\"Paired Successfully\": \"Your hangtag has been paired successfully\"", device.Scan(tag));
            Assert.Contains("== EnableNotificationActivity", device.Click("Okay"));
            // Enabling notifications leads to home. Its text is checked after the back end
            // confirms the pairing.
            var home = device.Click("enableNotificationButton");

            await AssertActiveAsync(tag);
            Assert.Contains("HTP_number_textview TextView \"" + tag + "\"", home);
            Assert.Contains("TripStatus TextView \"Your trip is active\"", home);
            // No first-run No Thanks prompt may be left on home.
            Assert.DoesNotContain("[No Thanks]", home);
        }

        [Fact]
        public async Task TouchingTheHangTagPairsTheNumberItCarries()
        {
            var (device, trip) = await ReservedAsync();

            device.Click("enterHangTagText");
            // Continue turns the NFC reader on. An empty read is refused before the trip's own tag
            // is accepted.
            Assert.Contains("[NFC reader on]", device.Click("continueButton"));
            Assert.Contains("toast \"Invalid transponder number\"", device.Scan(""));
            Assert.Contains("== RegistrationCompleteActivity", device.Scan(Tag(trip)));
            Assert.Contains("== EnableNotificationActivity", device.Click("closeButton"));
            await AssertActiveAsync(Tag(trip));
        }

        [Fact]
        public async Task ADeclinedCardIsUpdatedFromThePickUpThenTheTagPairs()
        {
            var (device, trip) = await ReservedAsync();
            // The declined-card event makes the next scan stop at a payment-failure dialog instead
            // of pairing.
            await SignInSteps.EventAsync(trip, "CardDeclined");

            device.Click("scanQrCodeButton");
            Assert.Contains("\"There was a payment failure. Please update your payment details.\"", device.Scan(Tag(trip)));
            device.Click("Update Payment");
            device.Type("input_cc_number", "5555555555554444");
            // The month field is set from a date in May, and the year field from January two years
            // from now.
            device.Date("input_exp_month", new DateTime(2000, 5, 1));
            device.Date("input_exp_year", new DateTime(DateTime.Today.Year + 2, 1, 1));
            Assert.Contains("\"Information Updated\"", device.Click("action_update"));
            Assert.Contains("== LocateVmActivity", device.Click("Ok"));
            device.Click("scanQrCodeButton");
            // Once the card is updated, the same tag pairs and the customer becomes active.
            Assert.Contains("\"Paired Successfully\"", device.Scan(Tag(trip)));
            await AssertActiveAsync(Tag(trip));
        }
    }
}
