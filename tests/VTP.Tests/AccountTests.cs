using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Device;
using syberia.Model;
using VTP.Droid;
using VTP.Droid.Models;
using VTP.Model;
using Xunit;

namespace VTP.Tests
{
    /// <summary>The Account tab on the device: trip, contact, card, username, password, settings and documents.</summary>
    [Collection(ServicesFixture.Name)]
    public class AccountTests
    {
        /// <summary>The summary the back end holds for the session the device signed in with.</summary>
        private static async Task<CustomerSummary> HeldAsync() => (await new DroidDataAccess().GetCustomerAsync()).VTPCustomer;

        /// <summary>A new customer with an active trip, signed in on a new device that then taps the given views.</summary>
        private static async Task<(DeviceHost Device, SignInSteps.Customer Customer)> SignedInAsync(params string[] taps)
        {
            // Each call makes a fresh customer, so a test's changes never land on another test's
            // records.
            var customer = await SignInSteps.CustomerAsync();
            var device = SignInSteps.SignIn(customer.User, customer.Password);
            foreach (var tap in taps)
            {
                // Taps run in order, each on the screen the previous one left, so callers list the
                // path from home down to the screen under test.
                device.Click(tap);
            }
            return (device, customer);
        }

        /// <summary>
        /// Tries a real login through DroidDataAccess rather than the device, which lets a test
        /// prove an old credential is no longer accepted.
        /// </summary>
        private static async Task<bool> SignsInAsync(string user, string password) =>
            (await new DroidDataAccess().LoginAuthAsync(new LoginRequest { Username = user, Password = password })).IsSuccessful;

        [Fact]
        public async Task UpdateMyTripMovesTheReturnChangesTheAgencyAndSetsAPlateTheFloridaRuleAllows()
        {
            var (device, _) = await SignedInAsync();
            // Midnight today plus nine days and 11:15 puts the return on a whole minute. The date
            // picker takes the day and the time picker 11:15, so the comparisons below can be
            // exact.
            var end = DateTime.Today.AddDays(9).AddHours(11).AddMinutes(15);

            device.Click("UpdateTripButton");
            device.Date("returnDateEditText", end);
            device.Time("returnTimeEditText", end.TimeOfDay);
            device.Select("rentalSpinner", "Avis");
            device.Type("licensePlateEditText", "abo123");
            // The update is refused while the plate state is Florida, since the plate holds an O;
            // with Georgia chosen, the same plate goes through.
            Assert.Contains("toast \"Florida plates cannot contain the letter O\"", device.Click("action_update"));
            device.Select("licenseStateSpinner", "Georgia");
            var home = device.Click("action_update");

            // A successful update lands back on the home tab.
            Assert.Contains("bottom_navigation BottomNavigationView [home_page*", home);
            // The return date is shown in the en-US general format (month/day/year with seconds
            // and AM/PM), so its text matches end.ToString under that culture.
            Assert.Contains($"Return_date_textview TextView \"{end.ToString(CultureInfo.GetCultureInfo("en-US"))}\"", home);
            Assert.Contains("regPlate_textview TextView \"ABO123, GA\"", home);
            var held = await HeldAsync();
            // The back end holds the agency as its code (Avis as AV), the plate upper-cased from
            // the typed abo123, and the state as GA.
            Assert.Equal((end, "AV", "ABO123", "GA"), (held.EstimatedEndDate, held.RentalAgency, held.LicensePlate, held.LicenseState));
        }

        [Fact]
        public async Task ContactInfoRefusesAShortZipThenTakesAPlacesAddress()
        {
            var (device, _) = await SignedInAsync("account_page", "contactInfoLayout");

            // Four digits, one short of the five the app requires, so the first update is refused.
            device.Type("ContInfoZipCodeditText", "3280");
            Assert.Contains("toast \"Please enter a 5-digit zip code.\"", device.Click("action_update"));
            device.Type("ContInfoAddressEditText", "350 5th");
            // Choosing the first suggestion fetches its details, which replace the refused 3280
            // with 10118 and fill in street, city and state.
            device.Click("ContInfoAddressEditText#0");
            device.Type("ContInfoAddress2EditText", "Suite 12");
            var account = device.Click("action_update");

            Assert.Contains("account_page*", account);
            Assert.Contains("toast \"Contact Information Updated\"", account);
            var held = await HeldAsync();
            // The street is the street number plus the route from the details, and the state is
            // the short name NY. The phone is never typed here, so it is the one the customer
            // already had, held as digits only.
            Assert.Equal(("4075550100", "350 5th Ave", "Suite 12", "New York", "NY", "USA", "10118"),
                (held.DayPhone, held.Address1, held.Address2, held.City, held.State, held.CountryCode, held.PostalCode));
        }

        [Fact]
        public async Task PaymentRefusesABadCardNumberThenTokenizesAndStoresTheNewCard()
        {
            var (device, _) = await SignedInAsync("account_page", "paymentInfoLayout");
            // The last day of March, three years on. The month and year pickers are both set from
            // this one date, and the back end is expected to hold exactly it.
            var expiry = new DateTime(DateTime.Today.Year + 3, 3, 31);

            // This number differs from the valid Mastercard number typed next only in its
            // unweighted last digit. Dropping that digit from 4 to 0 lowers the Luhn sum by 4, so
            // the sum is no longer a multiple of ten and the update is refused.
            device.Type("input_cc_number", "5555555555554440");
            Assert.Contains("toast \"Please check your card number\"", device.Click("action_update"));
            device.Type("input_cc_number", "5555555555554444");
            device.Date("input_exp_month", expiry);
            device.Date("input_exp_year", expiry);
            var failed = await ServicesFixture.WhileOnAsync("outage", () => device.Click("action_update"));
            Assert.Contains("toast \"Update failed\"", failed);
            Assert.DoesNotContain("-- progress", failed);
            var account = device.Click("action_update");

            Assert.Contains("account_page*", account);
            Assert.Contains("toast \"Updated Successfully\"", account);
            var held = await HeldAsync();
            // Only the last four digits survive, behind twelve asterisks, and MC is the held type
            // code for the Mastercard number.
            Assert.Equal(("************4444", "MC", expiry), (held.CreditCardNumber, held.CreditCardType, held.CreditCardExpiration));

            // Opening the card form again and saving while the back end is in maintenance sends
            // the device to the maintenance screen.
            device.Click("paymentInfoLayout");
            device.Type("input_cc_number", "5555555555554444");
            Assert.Contains("== MaintenanceModeActivity", await ServicesFixture.WhileOnAsync("maintenance", () => device.Click("action_update")));
        }

        [Fact]
        public async Task ChangePasswordNeedsAStrongOneAndTheRightOldOne()
        {
            var (device, customer) = await SignedInAsync("account_page", "username_and_password", "changePasswordLayout");

            // Seven lowercase letters fall under the eight-character minimum, so saving is refused
            // with a snackbar.
            device.Type("newCredentialsEditText", "orlando");
            Assert.Contains("snackbar \"Must contain atleast 8 characters, include atleast 1 letter.\"", device.Click("menu_save_home"));
            device.Type("newCredentialsEditText", "Kissimmee2026");
            // With a strong password, save asks for the old password in a dialog. A wrong old
            // password is refused, and save must be tapped again to reopen the dialog.
            device.Click("menu_save_home");
            device.Type("idCredentialEditText", "Orlando2024");
            Assert.Contains("toast \"Your old password is incorrect.\"", device.Click("OK"));
            device.Click("menu_save_home");
            device.Type("idCredentialEditText", customer.Password);
            var done = device.Click("OK");

            Assert.Contains("== UsernamePasswordActivity", done);
            Assert.Contains("toast \"Password Updated Successfully\"", done);
            // The new password signs in and the old one no longer does.
            Assert.True(await SignsInAsync(customer.User, "Kissimmee2026"));
            Assert.False(await SignsInAsync(customer.User, customer.Password));
        }

        [Fact]
        public async Task ChangeUsernameRefusesATakenNameThenSignsInUnderTheNewOne()
        {
            // A second customer whose username counts as taken; only its username matters here.
            var other = await SignInSteps.CustomerAsync(pickedUp: false);
            var (device, customer) = await SignedInAsync("account_page", "username_and_password", "changeUsernameLayout");
            var name = "new" + customer.User;

            // The taken name upper-cased is still refused, so the test expects usernames to
            // compare without regard to case.
            device.Type("usernameEditText", other.User.ToUpper());
            device.Click("action_update");
            device.Type("idCredentialEditText", customer.Password);
            Assert.Contains("toast \"Username not available. Please choose a different username.\"", device.Click("OK"));
            device.Type("usernameEditText", name);
            device.Click("action_update");
            device.Type("idCredentialEditText", customer.Password);
            var done = device.Click("OK");

            // After the change, the username screen shows the new name.
            Assert.Contains($"usernameText TextView \"{name}\"", done);
            Assert.Contains("toast \"Username Updated Successfully\"", done);
            Assert.True(await SignsInAsync(name, customer.Password));
            Assert.False(await SignsInAsync(customer.User, customer.Password));
        }

        [Fact]
        public async Task SettingsAreKeptOnTheDeviceAndFingerprintNeedsARegisteredFinger()
        {
            var (device, _) = await SignedInAsync("account_page");
            // With no finger enrolled, turning fingerprint sign-in on must fail; the flag is set
            // back in finally before the remaining steps.
            device.FingerEnrolled = false;
            try
            {
                device.Click("finger_print_authentication");
                // Checking the switch raises an error dialog instead of turning it on; OK
                // dismisses the dialog and the switch shows unchecked.
                Assert.Contains("\"Authentication Error\": \"please register fingerprint in device settings\"", device.Check("settingSwitch"));
                Assert.Contains("settingSwitch Switch [ ]", device.Click("OK"));
            }
            finally
            {
                device.FingerEnrolled = true;
            }
            // Up leaves the fingerprint screen. The settings screen is then opened and its switch
            // checked, and leaving with Up saves with a toast.
            device.Up();
            device.Click("settingsLayout");
            device.Check("settingSwitch");
            var account = device.Up();

            Assert.Contains("toast \"Updated successfully\"", account);
            Assert.Contains("settingSwitch Switch [x]", device.Click("settingsLayout"));
            // Both settings are read from the device's Realm store, not the back end: push
            // notifications is on from the settings switch, and fingerprint stayed off after the
            // failed attempt.
            Assert.Equal((true, false), (RealmWrapper.AllowPushNotification(), RealmWrapper.AllowFingerPrintAuthentication()));
        }

        [Fact]
        public async Task PrivacyPolicyAndFeedbackOpenInTheAppAndTheUserAgreementInTheBrowser()
        {
            var (device, _) = await SignedInAsync("account_page");

            // The user agreement opens in the external browser, and the device stays on the
            // account tab.
            var agreement = device.Click("user_agreement_layout");
            Assert.Contains("open browser https://portal.tollservice.example/SyberiaWeb/docs/SYBERIAUserAgreement.pdf", agreement);
            Assert.Contains("account_page*", agreement);
            // The privacy policy opens in an in-app web view at a fixed address.
            var privacy = device.Click("privacy_policy_layout");
            Assert.Contains("toolbar_title AppCompatTextView \"Privacy Policy\"", privacy);
            Assert.Contains("url=https://www.tollservice.example/agency-information/legal/policies/privacy-policy/", privacy);
            // Up returns to the account page, with its name view appearing exactly once.
            Assert.Single(Regex.Matches(device.Up(), "account_name_text_view"));

            Assert.Contains($"url={ServicesFixture.BaseUrl}/SyberiaWeb/feedback/index/TRIP", device.Click("leave_us_feedback_layout"));
        }
    }
}
