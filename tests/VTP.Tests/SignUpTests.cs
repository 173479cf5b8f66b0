/*
 * Drives the Android app through a DeviceHost, whose calls such as Click, Type, Select and Launch
 * return screen text that the asserts search, for markers like "== ActivityName". The static
 * helpers run in a set order. SignUpUpToContact fills the name and credential screens with a fresh
 * username and e-mail, ContactAndTrip fills the contact and trip screens and stops on payment, and
 * Pay submits a card. SignUp chains them. Shared static state (AppData.RentalAgencies,
 * VtpApp.Locator, AppSession.SessionGuid) links the device run to the back-end checks made through
 * DroidDataAccess.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Device;
using syberia.Helpers;
using syberia.Model;
using VTP.Droid;
using VTP.Droid.Helpers;
using VTP.Model;
using Xunit;

namespace VTP.Tests
{
    /// <summary>The how-it-works slides and the manual sign-up that reserves a trip.</summary>
    [Collection(ServicesFixture.Name)]
    public class SignUpTests
    {
        /// <summary>
        /// Holds the credentials and e-mail the helpers generated, so a test can later log in and
        /// look the customer up on the back end.
        /// </summary>
        public record SignedUp(string Username, string Password, string Email);

        /// <summary>
        /// Each device gets its own random path under the temp folder, and Launch runs before
        /// returning, so callers start on the welcome screen that SignUpUpToPayment expects.
        /// </summary>
        public static DeviceHost NewDevice()
        {
            var device = new DeviceHost(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            device.Launch();
            return device;
        }

        /// <summary>
        /// From the welcome screen through the sign-up screens to the payment screen, as a new
        /// customer (unique username and e-mail), with no earlier reservation search pending.
        /// </summary>
        public static SignedUp SignUpUpToPayment(DeviceHost device, string phoneCode = "+1")
        {
            var customer = SignUpUpToContact(device);
            ContactAndTrip(device, phoneCode);
            return customer;
        }

        /// <summary>As SignUpUpToPayment, up to the contact screen.</summary>
        public static SignedUp SignUpUpToContact(DeviceHost device)
        {
            // The current customer lives in shared app state, so a close-account search left by an
            // earlier test is cleared here first.
            VtpApp.Locator.GetCurrentCustomer.SetCloseAccountSearch(null);
            // Format "N" gives 32 hex digits without dashes, and the first 10 follow "su", making
            // a 12-character username such as "su" plus 10 hex digits. The e-mail reuses it, so
            // neither collides with an earlier run on the back end.
            var user = "su" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var customer = new SignedUp(user, "Orlando2030", user + "@mail.example.com");
            device.Click("createReservationButton");
            device.Click("okButton");
            device.Type("FirstNameEditText", "Ann");
            device.Type("LastNameEditText", "Lee");
            device.Type("EmailEditText", customer.Email);
            device.Check("UserAgreementCheckBox", true);
            device.Click("SignUpContinueButton");
            device.Type("usernameEditText", user);
            device.Type("credentailEditText", customer.Password);
            device.Type("confirmCredentialEditText", customer.Password);
            device.Click("credentailsContinueButton");
            return customer;
        }

        /// <summary>The contact and trip screens of a sign-up, on to the payment screen (returned).</summary>
        public static string ContactAndTrip(DeviceHost device, string phoneCode = "+1")
        {
            device.Select("countryPhoneCodeSpinner", phoneCode);
            device.Type("ContInfoPhoneNumberEditText", "4075550123");
            device.Type("ContInfoAddressEditText", "6000 univ");
            // Selects the first entry offered for the typed address. The end-to-end test then
            // expects the full "6000 Universal Blvd", Orlando, FL address stored.
            device.Click("ContInfoAddressEditText#0");
            device.Click("continueContactButton");
            // Arrival is today + 3 days at 10:30, and return is arrival + 7, that is today + 10
            // days at 16:00. This is the EstimatedEndDate the reservation test checks.
            var arrival = DateTime.Today.AddDays(3);
            device.Date("arrivalDateEditText", arrival);
            device.Time("pickUpTimeEditText", new TimeSpan(10, 30, 0));
            device.Date("returnDateEditText", arrival.AddDays(7));
            device.Time("returnTimeEditText", new TimeSpan(16, 0, 0));
            device.Select("rentalSpinner", "Hertz");
            var payment = device.Click("tripInfoContinueButton");
            Assert.Contains("== AddPaymentInfoActivity", payment);
            return payment;
        }

        /// <summary>
        /// Signs a new customer up through the screens, from the welcome screen of a launched
        /// device to LocateVmActivity: the trip is reserved on the back end.
        /// </summary>
        public static SignedUp SignUp(DeviceHost device, string phoneCode = "+1")
        {
            var customer = SignUpUpToPayment(device, phoneCode);
            // This card number is expected to pass validation and be typed as MasterCard. The
            // back-end check sees it masked as "************4444" with type "MC".
            Assert.Contains("== LocateVmActivity", Pay(device, "5555555555554444"));
            return customer;
        }

        public static string Pay(DeviceHost device, string card)
        {
            device.Type("ccNumberEditText", card);
            // The expiry year is set two years past the current year, so it is never in the past.
            // The date on the next line carries month 5.
            device.Date("expYearEditText", new DateTime(DateTime.Today.Year + 2, 1, 1));
            device.Date("expMonthEditText", new DateTime(2000, 5, 1));
            return device.Click("submitButton");
        }

        [Fact]
        public void HowItWorksPagesTheFiveSlidesThenGoesOnToTheReminder()
        {
            var device = NewDevice();

            // The indicator fills one of five dots. Selecting page "4" fills the last one, so
            // pages are numbered from 0.
            Assert.Contains("pageIndicator TextView \"● ○ ○ ○ ○\"", device.Click("howItWorksButton"));
            Assert.Contains("pageIndicator TextView \"○ ○ ○ ○ ●\"", device.Select("viewPager", "4"));
            device.Select("viewPager", "0");
            Assert.Contains("== WelcomeScreenActivity", device.Click("back_button"));
            device.Back();
            Assert.Contains("== RentalAgencyRemainderActivity", device.Click("getStartedButton"));
        }

        [Fact]
        public async Task ASignUpThroughTheScreensReservesTheTripWithTheChosenPhoneCodeAgencyAndCard()
        {
            // The back end may list the agencies in any order.
            AppData.RentalAgencies = (await new DroidDataAccess().GetRentalAgencyAsync()).AsEnumerable().Reverse().ToList();

            var customer = SignUp(NewDevice(), "+44");

            var data = new DroidDataAccess();
            var login = await data.LoginAuthAsync(new LoginRequest { Username = customer.Username, Password = customer.Password });
            Assert.True(login.IsSuccessful, login.Message);
            // The session Guid must be set before GetCustomerAsync, which is passed no request
            // naming the customer.
            AppSession.SessionGuid = login.Guid;
            var held = (await data.GetCustomerAsync()).VTPCustomer;
            // The first name was typed as "Ann" and comes back as "ANN", so the stored name is
            // compared in upper case.
            Assert.Equal(("ANN", "4075550123"), (held.FirstName, held.DayPhone));
            Assert.Equal(("6000 Universal Blvd", "Orlando", "FL", "USA", "32819"), (held.Address1, held.City, held.State, held.CountryCode, held.PostalCode));
            Assert.Equal(("************4444", "MC"), (held.CreditCardNumber, held.CreditCardType));
            var trip = await data.GetReservationInfoAsync(new EmptyRequestWithGuid { Guid = login.Guid });
            Assert.Equal(("R", "HZ", DateTime.Today.AddDays(10).AddHours(16)), (trip.ReservationStatus, trip.RentalAgency, trip.EstimatedEndDate));
            // The trip id is read from the app's shared current-customer state, which the device
            // sign-up above filled in.
            var tripId = VtpApp.Locator.GetCurrentCustomer.ReserveTripDetails.TripId;
            // The trip is moved to "PickedUp" and then to "Returned" before the closed-accounts
            // search. Only after that does the search find this customer as a prior customer.
            await SignInSteps.EventAsync(tripId, "PickedUp");
            await SignInSteps.EventAsync(tripId, "Returned");
            var prior = (await data.GetClosedAccountsAsync(new SearchCustomerRequest { Email = customer.Email, TripId = tripId })).VTPPriorCustomer;
            Assert.Equal((customer.Email, "44"), (prior.Email, prior.PhoneCountryCode));
        }

        [Fact]
        public void TheZipFieldFollowsTheCountry()
        {
            var device = NewDevice();
            SignUpUpToContact(device);
            // Three digits break the five-digit rule for the US. The error shows once input moves
            // on to the city field, in the screen that Type returns.
            device.Type("ContInfoZipCodeditText", "328");
            Assert.Contains("ContInfoZipCodeditText EditText \"328\" error=", device.Type("ContInfoCityEditText", "Orlando"));
            device.Select("countrySpinner", "Canada");

            // After switching to Canada, the six-character code is shown as typed.
            Assert.Contains("ContInfoZipCodeditText EditText \"K1A0B1\"", device.Type("ContInfoZipCodeditText", "K1A0B1"));
        }

        [Fact]
        public void HarmlessMistakesShowTheScreensMessages()
        {
            var device = NewDevice();
            device.Click("createReservationButton");
            device.Click("okButton");
            device.Type("LastNameEditText", "Lee");
            device.Type("EmailEditText", "ann.lee@mail.example.com");
            device.Check("UserAgreementCheckBox", true);
            // The first name was left empty on purpose, so continuing shows InvalidName. Filling
            // it in on the next line lets the flow go on.
            Assert.Contains(StringConstants.InvalidName, device.Click("SignUpContinueButton"));
            device.Type("FirstNameEditText", "Ann");
            device.Click("SignUpContinueButton");
            device.Type("usernameEditText", "ann" + Guid.NewGuid().ToString("N").Substring(0, 8));
            device.Type("credentailEditText", "Orlando2030");
            // The confirmation differs from the password in its last digit. This keeps the app on
            // PasswordDetailsActivity with the confirm-password message.
            device.Type("confirmCredentialEditText", "Orlando2031");
            var screen = device.Click("credentailsContinueButton");
            Assert.Contains("== PasswordDetailsActivity", screen);
            Assert.Contains(StringConstants.ConfirmPasswordValidationMessage, screen);
            // Three Backs return to the welcome screen that SignUpUpToPayment starts from.
            device.Back();
            device.Back();
            device.Back();

            SignUpUpToPayment(device);
            // This card differs from the valid one only in its last digit. The brand image still
            // shows MasterCard, but validation fails and the app stays on payment.
            screen = Pay(device, "5555555555554445");
            Assert.Contains("cardType ImageView bg=cardmasterCard", screen);
            Assert.Contains(StringConstants.FailedCCValidation, screen);
            Assert.Contains("== AddPaymentInfoActivity", screen);
        }

        [Fact]
        public async Task MaintenanceWhileTheTripScreenLoadsTheAgenciesShowsTheMaintenanceScreen()
        {
            var device = NewDevice();
            SignUpUpToContact(device);
            device.Type("ContInfoPhoneNumberEditText", "4075550123");
            device.Type("ContInfoAddressEditText", "6000 univ");
            device.Click("ContInfoAddressEditText#0");
            // Clearing the cached agency list makes the trip screen load the agencies afresh, so
            // that load happens inside the "maintenance" window opened on the next line.
            AppData.RentalAgencies = null;
            var screen = await ServicesFixture.WhileOnAsync("maintenance", () => device.Click("continueContactButton"));

            Assert.Contains("== MaintenanceModeActivity", screen);
            Assert.DoesNotContain("crash", screen);
        }
    }
}
