using System;
using System.Threading.Tasks;
using Device;
using syberia.Helpers;
using syberia.Model;
using VTP.Droid;
using VTP.Droid.Extensions;
using VTP.Model;
using Xunit;

namespace VTP.Tests
{
    /// <summary>Sign-up and sign-in with a Google account, fingerprint sign-in and a password change confirmed by fingerprint.</summary>
    [Collection(ServicesFixture.Name)]
    public class GoogleAndFingerprintTests
    {
        /// <summary>
        /// A fresh address on each call, so every Google sign-up makes a new account.
        /// </summary>
        private static string NewEmail() => "g" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@mail.example.com";

        private static string OpenGoogleSignUp(DeviceHost device)
        {
            // The current customer comes from the app-wide VtpApp.Locator, so its close-account
            // search is cleared before the sign-up screens start.
            VtpApp.Locator.GetCurrentCustomer.SetCloseAccountSearch(null);
            device.Click("createReservationButton");
            device.Click("okButton");
            // The agreement box is checked before the Google button is tapped, and the Google page
            // then opens in the browser.
            device.Check("UserAgreementCheckBox", true);
            return device.Click("GoogleSignInButton");
        }

        /// <summary>
        /// Signs a new Google account up through the screens to the vending machine screen and signs
        /// in as it through DroidDataAccess; returns its reserved trip.
        /// </summary>
        private static async Task<int> GoogleSignUpAsync(string email)
        {
            var device = SignUpTests.NewDevice();
            Assert.Contains("== Browser \"Sign in with Google\"", OpenGoogleSignUp(device));
            // The Google answer supplies the e-mail and name, and the app moves on to the contact
            // screen.
            Assert.Contains("== ContactInfoScreenActivity", device.Google(email + " Gina Park"));
            SignUpTests.ContactAndTrip(device);
            Assert.Contains("== LocateVmActivity", SignUpTests.Pay(device, "4111111111111111"));
            var data = new DroidDataAccess();
            // No password is sent: the account is found by its e-mail and the social id the
            // sign-up stored on the app-wide current customer.
            var login = await data.LoginAuthAsync(new LoginRequest { Email = email, SocialID = VtpApp.Locator.GetCurrentCustomer.CreateAccountViewModel.SocialUserID });
            Assert.True(login.IsSuccessful, login.Message);
            AppSession.SessionGuid = login.Guid;
            // Under that session, the trip status gives the short trip id, which a caller passes
            // to SignInSteps.EventAsync.
            return (await data.GetTripStatusAsync()).ShortTripId;
        }

        /// <summary>
        /// A new customer signs in with the password on a new device, turns fingerprint sign-on on
        /// when home asks and opens the account tab.
        /// </summary>
        private static async Task<(SignInSteps.Customer, DeviceHost)> FingerprintCustomerAsync()
        {
            var customer = await SignInSteps.CustomerAsync();
            var device = SignUpTests.NewDevice();
            device.Click("signInButton");
            device.Type("usernameEditText", customer.User);
            device.Type("passwordEditText", customer.Password);
            device.Click("signInButton");
            // Right after sign-in, home shows a prompt; declining it brings up the fingerprint
            // sign-on offer, and Enable turns fingerprint sign-on on.
            Assert.Contains("dialog \"VTP Fingerprint Sign On\"", device.Click("No Thanks"));
            device.Click("Enable");
            device.Click("account_page");
            return (customer, device);
        }

        [Fact]
        public async Task AGoogleSignUpReservesTheTripAndSignUpThenFindsTheAccountWhoseTripEndsLaterToday()
        {
            var email = NewEmail();
            await GoogleSignUpAsync(email);

            var data = new DroidDataAccess();
            var held = (await data.GetCustomerAsync()).VTPCustomer;
            // Names from Google are held upper-cased, and R is the held reservation status after
            // sign-up.
            Assert.Equal(("GINA", "PARK", "R"), (held.FirstName, held.LastName, held.ReservationStatus));
            // Two hours from now in Orlando, which a device clock on UTC has already passed.
            var end = DateTime.Now.EasternTime().AddHours(2);
            // Pickup is one hour from now and return two hours from now, both in Orlando time,
            // with the agency changed to AV.
            var change = new ModifyTripInfoForReservedCustomer { Guid = AppSession.SessionGuid, RentalAgency = "AV", EstimatedPickupDate = end.AddHours(-1), EstimatedEndDate = end };
            Assert.True((await data.ExtendEndDateForReservationAsync(change)).IsSuccessful);
            var device = SignUpTests.NewDevice();
            OpenGoogleSignUp(device);
            device.Google(email + " Gina Park");
            // Signing up again with the same Google account brings up the found-account dialog.
            // Its OK under outage gives the login-trouble toast with no lingering progress
            // indicator, and the test then starts the Google sign-up over.
            var failed = await ServicesFixture.WhileOnAsync("outage", () => device.Click("OK"));
            Assert.Contains($"toast \"{StringConstants.LoginTrouble}\"", failed);
            Assert.DoesNotContain("-- progress", failed);
            device.Check("UserAgreementCheckBox", true);
            device.Click("GoogleSignInButton");
            // This time the dialog offers to log in to the existing account, and accepting goes to
            // the vending machine screen.
            Assert.Contains("dialog \"We found existing account\": \"Do you want to login ?\"", device.Google(email + " Gina Park"));
            Assert.Contains("== LocateVmActivity", device.Click("OK"));
        }

        [Fact]
        public async Task TheGoogleAccountSignsInWithGoogleAndACancelledSignInStaysOut()
        {
            var email = NewEmail();
            // Marking the reserved trip picked up lets the Google sign-in below reach home with an
            // active trip.
            await SignInSteps.EventAsync(await GoogleSignUpAsync(email), "PickedUp");
            var device = SignUpTests.NewDevice();
            device.Click("signInButton");

            device.Click("GoogleSignInButton");
            // A cancelled Google page gives an error dialog; after OK, the button opens the Google
            // page again.
            Assert.Contains("dialog \"Authentication canceled\"", device.Google("cancel"));
            device.Click("OK");
            Assert.Contains("== Browser \"Sign in with Google\"", device.Click("GoogleSignInButton"));
            var home = device.Google(email + " Gina Park");
            Assert.Contains("customer_name_textview TextView \"GINA PARK\"", home);
            Assert.Contains("TripStatus TextView \"Your trip is active\"", home);
        }

        [Fact]
        public async Task AfterSignOutTheFingerprintSignsInAndAFailedOneDoesNot()
        {
            var (_, device) = await FingerprintCustomerAsync();
            device.Click("log_out_button");
            device.Click("OK");
            device.Click("signInButton");

            // Without an enrolled finger, the fingerprint button only gives a toast; the flag is
            // set back in finally.
            device.FingerEnrolled = false;
            try
            {
                Assert.Contains("toast \"Biometric not enrolled\"", device.Click("fingerprintSignInButton"));
            }
            finally
            {
                device.FingerEnrolled = true;
            }
            device.Click("fingerprintSignInButton");
            // A failing finger leaves the fingerprint prompt up, and Cancel returns to the sign-in
            // screen.
            Assert.Contains("[fingerprint \"VTP Fingerprint Sign On\"", device.Finger(false));
            Assert.Contains("== SignInScreenActivity", device.Click("Cancel"));
            device.Click("fingerprintSignInButton");
            // A matching finger signs the customer in and reaches home.
            var home = device.Finger(true);
            Assert.Contains("customer_name_textview TextView \"ANA LOPEZ\"", home);
        }

        [Fact]
        public async Task TheFingerprintConfirmsANewPassword()
        {
            var (customer, device) = await FingerprintCustomerAsync();
            device.Click("username_and_password");
            device.Click("changePasswordLayout");
            device.Type("newCredentialsEditText", "Kissimmee2031");

            // With fingerprint sign-on on, saving a new password asks for a fingerprint instead of
            // the old-password dialog that the account tests go through.
            Assert.Contains("[fingerprint \"Fingerprint Auth\"", device.Click("menu_save_home"));
            Assert.Contains("toast \"Password Updated Successfully\"", device.Finger(true));
            // The new password is confirmed by logging in through DroidDataAccess.
            var login = await new DroidDataAccess().LoginAuthAsync(new LoginRequest { Username = customer.User, Password = "Kissimmee2031" });
            Assert.True(login.IsSuccessful, login.Message);
        }
    }
}
