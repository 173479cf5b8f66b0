using System;
using System.IO;
using System.Threading.Tasks;
using Device;
using syberia.Model;
using VTP.Droid;
using VTP.Droid.Extensions;
using VTP.Droid.Models;
using VTP.Model;
using VTP.ViewModels;
using Xunit;

namespace VTP.Tests
{
    /// <summary>Steps other tests reuse: a customer made on the back end, and signing in on the device.</summary>
    public static class SignInSteps
    {
        /// <summary>
        /// The login, e-mail and short trip number of a customer made by CustomerAsync.
        /// </summary>
        public record Customer(string User, string Password, string Email, int TripId);

        /// <summary>
        /// A new customer reserved through DroidDataAccess (unique username and e-mail); picked up
        /// unless told otherwise. The return date is the back end's Orlando time.
        /// </summary>
        public static async Task<Customer> CustomerAsync(bool pickedUp = true, DateTime? returnDate = null)
        {
            var data = new DroidDataAccess();
            await data.GetStateNamesAsync();
            var customer = DataAccessTests.NewCustomer();
            if (returnDate != null)
            {
                // With a return date given, arrival is set two days before it and the rental
                // company to AV: a return on the 10th gives arrival on the 8th.
                customer.SetTripInfoForCustomer(new TripInfoViewModel { RentalCompany = "AV", ArrivalDate = returnDate.Value.AddDays(-2), ReturnDate = returnDate.Value });
            }
            var reply = await data.CreateTripReservationAccountAsync(customer);
            // If creation fails, the reply's message becomes the failure text.
            Assert.True(reply.IsSuccessful, reply.Message);
            if (pickedUp)
            {
                await EventAsync(reply.ShortTripId, "PickedUp");
            }
            var login = customer.UsernameAndPasswordViewModel;
            return new Customer(login.Username, login.Password, customer.CreateAccountViewModel.Email, reply.ShortTripId);
        }

        /// <summary>Something that happens to the trip outside the app: PickedUp, Toll, CardDeclined, Returned.</summary>
        public static Task EventAsync(int tripId, string kind, decimal amount = 0, string location = null) =>
            ServicesFixture.AdminAsync("/_admin/event", new { ShortTripId = tripId, Kind = kind, Amount = amount, Location = location });

        /// <summary>
        /// Launches a device with its own data folder and signs in through the screens; the
        /// first-run prompts of home are declined. Returns the device, on the screen after sign-in.
        /// </summary>
        public static DeviceHost SignIn(string user, string password, string dataDir = null)
        {
            // Without a given folder the device gets a random one under temp, so it sees nothing
            // saved by an earlier device.
            var device = new DeviceHost(dataDir ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            device.Launch();
            device.Click("signInButton");
            device.Type("usernameEditText", user);
            device.Type("passwordEditText", password);
            var screen = device.Click("signInButton");
            // Each No Thanks prompt is declined in turn until a screen shows none; the loop has no
            // limit.
            while (screen.Contains("[No Thanks]"))
            {
                screen = device.Click("No Thanks");
            }
            return device;
        }
    }

    /// <summary>Sign in, home, activity, alerts, sign out, session expiry and maintenance on the device.</summary>
    [Collection(ServicesFixture.Name)]
    public class SignInTests
    {
        [Fact]
        public async Task SignInChecksTheFieldsThenHomeShowsTheCustomersTripAndTheUserIsRemembered()
        {
            var customer = await SignInSteps.CustomerAsync();
            // A 1.25 toll gives the estimated balance of $1.25 that home must show.
            await SignInSteps.EventAsync(customer.TripId, "Toll", 1.25m, "SR 528 Beachline");
            var dataDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var device = new DeviceHost(dataDir);
            device.Launch();
            device.Click("signInButton");

            // Validation is checked in order: blank fields, then an invalid character ({ appended
            // to the username), then a wrong password, each with its own toast.
            Assert.Contains("toast \"Username or password cannot be blank.\"", device.Click("signInButton"));
            device.Type("usernameEditText", customer.User + "{");
            device.Type("passwordEditText", "Wrong2025");
            Assert.Contains("toast \"Username cannot contain invalid charaters.\"", device.Click("signInButton"));
            device.Type("usernameEditText", customer.User);
            Assert.Contains("toast \"Invalid username or password.\"", device.Click("signInButton"));
            device.Type("passwordEditText", customer.Password);
            // With remember-me checked, a second device on the same data folder must open sign-in
            // with the username filled in.
            device.Check("rememberMeCheckBox");
            var home = device.Click("signInButton");

            Assert.Contains("== BottomNavActivity", home);
            Assert.Contains("customer_name_textview TextView \"ANA LOPEZ\"", home);
            Assert.Contains("EstimatedBalance TextView \"Estimated Balance: $1.25*\"", home);
            var summary = (await new DroidDataAccess().GetCustomerAsync()).VTPCustomer;
            Assert.Contains($"HTP_number_textview TextView \"{summary.TransponderNumber}\"", home);
            Assert.Contains("TripStatus TextView \"Your trip is active\"", home);
            // The session Guid the app holds must equal the one stored through RealmWrapper.
            Assert.Equal(AppSession.SessionGuid, RealmWrapper.GetGuid());
            var again = new DeviceHost(dataDir);
            again.Launch();
            Assert.Contains($"usernameEditText EditText \"{customer.User}\"", again.Click("signInButton"));
        }

        [Fact]
        public async Task AReservationWhoseReturnDateHasPassedAsksForNewDates()
        {
            // The return date is two seconds after now in Eastern time, and the wait is 2.5
            // seconds, so the return date has just passed at sign-in.
            var customer = await SignInSteps.CustomerAsync(false, DateTime.Now.EasternTime().AddSeconds(2));
            await Task.Delay(2500);

            var device = SignInSteps.SignIn(customer.User, customer.Password);

            Assert.Contains("dialog: \"Your trip return date is expired.Please choose a new return date.\"", device.Screen());
            var trip = device.Click("Update trip info");
            Assert.Contains("== TripInfoScreenActivity", trip);
            Assert.Contains("tripInfoContinueButton Button \"UPDATE\"", trip);
            device.Date("arrivalDateEditText", DateTime.Today.AddDays(1));
            device.Time("pickUpTimeEditText", new TimeSpan(9, 0, 0));
            device.Date("returnDateEditText", DateTime.Today.AddDays(4));
            device.Time("returnTimeEditText", new TimeSpan(18, 0, 0));
            // The first update runs during the outage and must show the try-again toast without a
            // crash. The same button then succeeds once the switch is off again.
            trip = await ServicesFixture.WhileOnAsync("outage", () => device.Click("tripInfoContinueButton"));
            Assert.Contains("toast \"Something went wrong. Please try to login again.\"", trip);
            Assert.DoesNotContain("crash", trip);
            Assert.Contains("toast \"Updated successfully\"", device.Click("tripInfoContinueButton"));
        }

        [Fact]
        public async Task ActivityListsTheCustomersOwnTollsAndRefreshes()
        {
            var customer = await SignInSteps.CustomerAsync();
            // The other customer's toll must not appear, so the list shows only the signed-in
            // customer's one row.
            var other = await SignInSteps.CustomerAsync();
            await SignInSteps.EventAsync(customer.TripId, "Toll", 2.10m, "SR 417 Boggy Creek");
            await SignInSteps.EventAsync(other.TripId, "Toll", 9.99m, "Florida Turnpike");
            var device = SignInSteps.SignIn(customer.User, customer.Password);

            var activity = device.Click("activity_page");
            Assert.Contains("transactionList RecyclerView 1 rows", activity);
            Assert.Contains("\"SR 417 Boggy Creek\" | \"$2.10\"", activity);
            await SignInSteps.EventAsync(customer.TripId, "Toll", 1.25m, "SR 528 Beachline");
            var refreshed = device.Click("swipeRefresher");
            // After the refresh, the first row is the new toll, dated today in Eastern time.
            Assert.Contains("#0 \"" + DateTime.Now.EasternTime().ToShortDateString() + "\" | \"SR 528 Beachline\" | \"$1.25\"", refreshed);
            Assert.DoesNotContain("Florida Turnpike", refreshed);
        }

        [Fact]
        public async Task PullingTheActivityListOfflineStopsTheSpinner()
        {
            var customer = await SignInSteps.CustomerAsync();
            await SignInSteps.EventAsync(customer.TripId, "Toll", 2.10m, "SR 417 Boggy Creek");
            var device = SignInSteps.SignIn(customer.User, customer.Password);
            Assert.Contains("transactionList RecyclerView 1 rows", device.Click("activity_page"));
            // The phone goes offline for the pull only, and the finally puts it back online for
            // later tests.
            StandIn.Phone.Online = false;
            try
            {
                // The pull must not leave the refresh spinner running while offline.
                Assert.DoesNotContain("swipeRefresher SwipeRefreshLayout refreshing", device.Click("swipeRefresher"));
            }
            finally
            {
                StandIn.Phone.Online = true;
            }
        }

        [Fact]
        public async Task APushShowsTheBadgeAndAPaymentAlertOpensTheCardUpdate()
        {
            var customer = await SignInSteps.CustomerAsync();
            // The trip is returned before sign-in, and home must show no badge until the
            // declined-card push arrives.
            await SignInSteps.EventAsync(customer.TripId, "Returned");
            var device = SignInSteps.SignIn(customer.User, customer.Password);
            Assert.DoesNotContain("alertbadge", device.Screen());
            await SignInSteps.EventAsync(customer.TripId, "CardDeclined");

            // Run sends a push to the device, after which the badge must count one alert.
            Assert.Contains("alertbadge TextView \"1\"", device.Run("push Your card was declined"));
            var alerts = device.Click("img_notification");
            // The row's day (Today, Yesterday) is the device clock's, which may differ from Orlando's.
            Assert.Contains("#0 image=icon_alert_low | \"There is a problem with your payment information.\" | ", alerts);
            Assert.Contains(" | \"Please update your card.\"", alerts);
            // Tapping the first alert opens the card update, and Up must return to the alert list.
            Assert.Contains("== UpdatePaymentInfoScreenActivity", device.Click("alertsList#0"));
            Assert.Contains("== AlertsActivity", device.Up());
        }

        [Fact]
        public async Task SignOutAsksThenClearsTheSessionAndTheNextCustomerSeesOnlyTheirOwnTrip()
        {
            var customer = await SignInSteps.CustomerAsync();
            var next = await SignInSteps.CustomerAsync();
            var device = SignInSteps.SignIn(customer.User, customer.Password);
            // The first customer's tag is read through the data layer, so the next customer's home
            // can be checked not to show it.
            var tag = (await new DroidDataAccess().GetCustomerAsync()).VTPCustomer.TransponderNumber;
            device.Click("account_page");

            Assert.Contains("dialog \"Log Out\": \"Are you sure you want to log out?\"", device.Click("log_out_button"));
            // Cancel keeps the session and stays on the account page.
            Assert.Contains("account_name_text_view TextView \"ANA LOPEZ\"", device.Click("Cancel"));
            device.Click("log_out_button");
            Assert.Contains("== WelcomeScreenActivity", device.Click("OK"));
            // After OK, the static session Guid and the account summary must both be cleared.
            Assert.Null(AppSession.SessionGuid);
            Assert.Null(VtpApp.Locator.GetCurrentCustomer.AccountSummary);

            device.Click("signInButton");
            device.Type("usernameEditText", next.User);
            device.Type("passwordEditText", next.Password);
            var home = device.Click("signInButton");
            // The tag is read after the next customer signs in, so it is theirs.
            var nextTag = (await new DroidDataAccess().GetCustomerAsync()).VTPCustomer.TransponderNumber;
            Assert.Contains($"HTP_number_textview TextView \"{nextTag}\"", home);
            Assert.DoesNotContain(tag, home);
        }

        [Fact]
        public async Task AnExpiredSessionLeadsBackToSignIn()
        {
            var customer = await SignInSteps.CustomerAsync();
            var device = SignInSteps.SignIn(customer.User, customer.Password);
            await ServicesFixture.AdminAsync("/_admin/expire", new { ShortTripId = customer.TripId });

            Assert.Contains("dialog \"Session Expired\": \"Please login again for system access\"", device.Click("img_notification"));
            Assert.Contains("== SignInScreenActivity", device.Click("OK"));
            // Back from sign-in goes to the welcome screen.
            Assert.Contains("== WelcomeScreenActivity", device.Back());
        }

        [Fact]
        public async Task MaintenanceShowsWhenTheServiceIsBack()
        {
            var customer = await SignInSteps.CustomerAsync();
            // Maintenance is switched on with an end time and switched off in the finally, so
            // later tests are not blocked.
            await ServicesFixture.AdminAsync("/_admin/maintenance", new { On = true, Until = "2030-07-04T06:30:00" });
            try
            {
                var screen = SignInSteps.SignIn(customer.User, customer.Password).Screen();

                Assert.Contains("== MaintenanceModeActivity", screen);
                // The end time 2030-07-04T06:30 must appear as Jul. 04 at 06:30 AM on the screen
                // and as July. 04 at 06:30 AM in the message.
                Assert.Contains("expected_return_text TextView \"Expected Return: Jul. 04 at 06:30 AM\"", screen);
                Assert.Contains("unavailable until: July. 04 at 06:30 AM.", screen);
            }
            finally
            {
                await ServicesFixture.AdminAsync("/_admin/maintenance", new { On = false });
            }
        }
    }
}
