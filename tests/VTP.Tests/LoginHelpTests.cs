using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Device;
using syberia.Helpers;
using syberia.Model;
using VTP.Droid;
using Xunit;

namespace VTP.Tests
{
    /// <summary>Login help (forgotten username and password, previous trip search) and the Help tab, on the device.</summary>
    [Collection(ServicesFixture.Name)]
    public class LoginHelpTests
    {
        /// <summary>
        /// Opens a fresh device, goes to sign-in and taps the trouble link. The assertion stops a
        /// test at once if the help screen did not open, so later clicks never run against the
        /// wrong activity.
        /// </summary>
        private static DeviceHost LoginHelp()
        {
            var device = SignUpTests.NewDevice();
            device.Click("signInButton");
            Assert.Contains("== LoginHelpActivity", device.Click("troubleLoginText"));
            return device;
        }

        /// <summary>
        /// Logs in through the data layer without the device, so a test can try a credential that a
        /// help flow sent by mail.
        /// </summary>
        private static Task<LoginResponse> LoginAsync(string user, string password) =>
            new DroidDataAccess().LoginAuthAsync(new LoginRequest { Username = user, Password = password });

        [Fact]
        public async Task ForgotUsernameMailsItAfterAMalformedEmail()
        {
            // pickedUp: false skips the PickedUp event; this flow needs only an account with a
            // known e-mail.
            var customer = await SignInSteps.CustomerAsync(pickedUp: false);
            var device = LoginHelp();
            device.Click("forgotUsernameLinearLayout");

            // Stripping .example.com is expected to leave an address the app rejects. The snackbar
            // assertion confirms that the first submit stays on the screen before the real address
            // is tried.
            device.Type("emailEditText", customer.Email.Replace(".example.com", ""));
            Assert.Contains($"snackbar \"{StringConstants.InvalidEmail}\"", device.Click("doneAction"));
            device.Type("emailEditText", customer.Email);
            var screen = device.Click("doneAction");

            Assert.Contains("== LoginHelpActivity", screen);
            Assert.Contains($"toast \"Your username has been sent to {customer.Email}.\"", screen);
            Assert.Contains(customer.User, await ServicesFixture.OutboxAsync(customer.Email));
        }

        [Fact]
        public async Task ForgotPasswordMailsATemporaryOneAfterAnUnknownEmail()
        {
            var customer = await SignInSteps.CustomerAsync(pickedUp: false);
            var device = LoginHelp();
            device.Click("forgotCredentialsLinearLayout");

            // Prefixing x gives an address with no account, which the app reports by snackbar
            // without leaving the screen.
            device.Type("forgotPasswordEmailEditText", "x" + customer.Email);
            Assert.Contains("snackbar \"No account with a username was found for that e-mail address.\"", device.Click("doneAction"));
            device.Type("forgotPasswordEmailEditText", customer.Email);
            var screen = device.Click("doneAction");

            Assert.Contains($"toast \"A temporary password has been sent to {customer.Email}.\"", screen);
            // The temporary password is cut from the mail by the pattern Vtp, digits, x. If
            // nothing matches, Value is an empty string and the login below fails.
            var temporary = Regex.Match(await ServicesFixture.OutboxAsync(customer.Email), "Vtp[0-9]+x").Value;
            // A successful login with the mailed password shows that it works for the account.
            Assert.True((await LoginAsync(customer.User, temporary)).IsSuccessful);
        }

        [Fact]
        public async Task AClosedTripFoundByEmailAndNumberSeedsANewReservation()
        {
            // The trip is picked up by default and then returned, so the search below finds a
            // closed trip.
            var customer = await SignInSteps.CustomerAsync();
            await SignInSteps.EventAsync(customer.TripId, "Returned");
            var device = LoginHelp();
            device.Click("searchPreviousReservationsLinearLayout");
            device.Type("emailField", customer.Email);
            // Opening and closing the search help must keep the typed e-mail in its field.
            device.Click("reservationSearchHelp");
            Assert.Contains($"emailField EditText \"{customer.Email}\"", device.Click("closeButton"));
            // Prefixing 1 to the trip number gives a number that matches no trip: trip 42 becomes
            // 142, so the search shows the no-results toast.
            device.Type("reservationNumberField", "1" + customer.TripId);
            Assert.Contains($"toast \"{Constants.NoSearchResultsError}\"", device.Click("searchButton"));
            device.Type("reservationNumberField", customer.TripId.ToString());
            // With the right number the search shows a Success dialog. Declining it returns to the
            // help screen, and the search is then run again to take the Yes branch.
            Assert.Contains("-- dialog \"Success\"", device.Click("searchButton"));
            Assert.Contains("== LoginHelpActivity", device.Click("No, Thanks"));
            device.Click("searchPreviousReservationsLinearLayout");
            device.Type("emailField", customer.Email);
            device.Type("reservationNumberField", customer.TripId.ToString());
            device.Click("searchButton");

            // Yes opens the contact screen. Its text is kept and checked at the end, once sign-up
            // is done.
            var contact = device.Click("Yes");
            device.Click("continueContactButton");
            // Dates are relative to today so the new trip lies ahead: arrival in two days and
            // return in six.
            device.Date("arrivalDateEditText", DateTime.Today.AddDays(2));
            device.Time("pickUpTimeEditText", new TimeSpan(9, 15, 0));
            device.Date("returnDateEditText", DateTime.Today.AddDays(6));
            device.Time("returnTimeEditText", new TimeSpan(17, 45, 0));
            var signUp = device.Click("tripInfoContinueButton");
            device.Check("UserAgreementCheckBox", true);
            device.Click("SignUpContinueButton");
            // Ten hex characters cut from a new Guid keep the username unique from run to run.
            var user = "rb" + Guid.NewGuid().ToString("N").Substring(0, 10);
            device.Type("usernameEditText", user);
            device.Type("credentailEditText", "Porto2027x");
            device.Type("confirmCredentialEditText", "Porto2027x");
            device.Click("credentailsContinueButton");

            // The contact screen's country code and zip, and the sign-up screen's e-mail, must
            // show values carried over from the closed trip.
            Assert.Contains("countryPhoneCodeSpinner Spinner \"+1\"", contact);
            Assert.Contains("ContInfoZipCodeditText EditText \"32801\"", contact);
            Assert.Contains($"EmailEditText EditText \"{customer.Email}\"", signUp);
            // Paying with the test card must end on LocateVmActivity, the pick-up screen of a new
            // reservation.
            Assert.Contains("== LocateVmActivity", SignUpTests.Pay(device, "4111111111111111"));
            // Clears the found-trip search held by the static current customer before the data
            // layer is used directly.
            VtpApp.Locator.GetCurrentCustomer.SetCloseAccountSearch(null);
            // The new account's session Guid goes into AppSession, so GetCustomerAsync below is
            // expected to read that account.
            AppSession.SessionGuid = (await LoginAsync(user, "Porto2027x")).Guid;
            var held = (await new DroidDataAccess().GetCustomerAsync()).VTPCustomer;
            // City and reservation status are compared as one tuple.
            Assert.Equal(("Orlando", "R"), (held.City, held.ReservationStatus));
        }

        [Fact]
        public async Task AClosedTripFoundDuringMaintenanceOrAnOutageOpensNoBrokenContactScreen()
        {
            var customer = await SignInSteps.CustomerAsync();
            await SignInSteps.EventAsync(customer.TripId, "Returned");
            // State codes are fetched only when the shared AppData does not hold them yet.
            AppData.StateCodes ??= await new DroidDataAccess().GetStateNamesAsync();
            var device = LoginHelp();
            void Search()
            {
                device.Click("searchPreviousReservationsLinearLayout");
                device.Type("emailField", customer.Email);
                device.Type("reservationNumberField", customer.TripId.ToString());
                device.Click("searchButton");
            }

            Search();
            // Clearing Countries leaves the next contact screen without a cached country list
            // while maintenance is on.
            AppData.Countries = null;
            // WhileOnAsync turns maintenance on for the Yes click only, and turns it off again
            // even if the click throws. The screen must be the maintenance activity with no crash.
            var screen = await ServicesFixture.WhileOnAsync("maintenance", () => device.Click("Yes"));
            Assert.Contains("== MaintenanceModeActivity", screen);
            Assert.DoesNotContain("crash", screen);

            // Back leaves the maintenance screen so the search can run again for the outage case.
            device.Back();
            Search();
            // An outage leaves the country lookup empty.
            try
            {
                // Only the Yes click runs during the outage. The zip, city and continue steps run
                // after it, and their screens are appended so one pair of checks covers them all.
                screen = await ServicesFixture.WhileOnAsync("outage", () => device.Click("Yes"));
                screen += device.Type("ContInfoZipCodeditText", "32801");
                screen += device.Type("ContInfoCityEditText", "Orlando");
                screen += device.Click("continueContactButton");
                Assert.DoesNotContain("crash", screen);
                Assert.Contains("== TripInfoScreenActivity", screen);
            }
            finally
            {
                // Countries is static, so the list left by the outage is cleared before other
                // tests share the session.
                AppData.Countries = null;
            }
        }

        [Fact]
        public async Task HelpTabShowsWhereThePassIsTheFaqAndCallsCustomerService()
        {
            var customer = await SignInSteps.CustomerAsync();
            // Signs in through the screens instead of the help link, landing on home with its
            // first-run prompts declined.
            var device = SignInSteps.SignIn(customer.User, customer.Password);
            device.Click("help_page");

            // Each map row must ask to open its own URL. Back then leaves the pass-location view.
            Assert.Contains(StringConstants.CalendarLocation, device.Click("visitors_toll_pass_location"));
            Assert.Contains("open browser " + Constants.VTPPICKUPMAP, device.Click("pickupMapLayout"));
            Assert.Contains("open browser " + Constants.VTPDROPBOXMAP, device.Click("dropBoxMapLayout"));
            device.Back();
            // The FAQ opens a page on the FAQ URL, and Up must come back to a screen showing
            // help_page*.
            Assert.Contains("url=" + Constants.VTPFAQ, device.Click("faq_layout"));
            Assert.Contains("help_page*", device.Up());
            device.Click("contactUsLayout");
            // The call button must hand the customer service number to the dialer.
            Assert.Contains("open dialer tel:" + StringConstants.CallCustomerService, device.Click("callCustomerServiceButton"));
            Assert.Contains("help_page*", device.Up());
        }
    }
}
