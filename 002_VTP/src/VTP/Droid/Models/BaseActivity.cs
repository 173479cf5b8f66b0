/*
 * Common base for the app's activities. OnCreate initializes the app and loads the country
 * phone-code list into AppData once, and subclasses reuse the helpers for data access, toasts,
 * dialogs, notification setup and login. Login state passes through static members: GetLoginGuid
 * stores the server's session guid in AppSession, and GetAlertsAsync sends it back.
 * ClearAuthValues resets the static auth handles of the sign-in and sign-up screens. The customer
 * info used to log in is fetched from the service locator on first use.
 */
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidHUD;
using AndroidX.AppCompat.App;
using CommonServiceLocator;
using syberia.Helpers;
using syberia.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using VTP.Droid.ApiAccessor;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Model;
using ApplicationContext = Android.Content.Context;
using VTP.Droid.Activities;

namespace VTP.Droid.Models
{
    public class BaseActivity : AppCompatActivity
    {
        /// <summary>
        /// Cache behind CurrentCustomerInfo, filled on first access.
        /// </summary>
        private CurrentCustomer _vm;
        /// <summary>
        /// Static, so one value is shared by every activity; ClearAuthValues nulls it.
        /// </summary>
        public static string LoginGuid;
        public bool IsRequestProcessing { get; set; }
        /// <summary>
        /// Each activity instance gets its own DroidDataAccess.
        /// </summary>
        private DroidDataAccess _droidDataAccess = new DroidDataAccess();
        public DroidDataAccess DroidDataAccess
        {
            get => _droidDataAccess;
        }
        private CurrentCustomer CurrentCustomerInfo
        {
            get
            {
                // The ?? assignment resolves from the service locator only while _vm is null, then
                // returns the cached instance.
                return _vm ??
                       (_vm = ServiceLocator.Current.GetInstance<CurrentCustomer>());
            }
        }
        public string ActivityTag { get; set; }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Runs before GetCountryPhoneCodes, and again each time any activity derived from this
            // class is created.
            VtpApp.Initialize();
            GetCountryPhoneCodes();
        }

        public PhoneCodesResponse[] GetCountryPhoneCodes()
        {
            // The parsed list is kept in static AppData, so the asset file is read once per
            // process; later calls only copy the list into a new array.
            if (AppData.PhoneCodes is null)
            {
                using (var sr = new StreamReader(Assets.Open("country_code.json")))
                {
                    // Sorted by name, so callers get countries in alphabetical order.
                    AppData.PhoneCodes = JsonConvert.DeserializeObject<List<PhoneCodesResponse>>(sr.ReadToEnd()).OrderBy(p => p.name).ToList();
                }
            }
            return AppData.PhoneCodes.ToArray();
        }

        public void ShowLoginDialog()
        {
            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            builder.SetTitle("Session Expired");
            builder.SetMessage("Please login again for system access");
            builder.SetPositiveButton("OK", (c, ev) =>
            {
                Intent intent = new Intent(this, typeof(SignInScreenActivity));
                // ClearTop with NewTask drops activities above an existing sign-in screen, and
                // Finish closes this screen so Back does not return to it.
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                StartActivity(intent);
                Finish();
            });
            builder.Show();
        }

        public async Task<GetAlertsResponse> GetAlertsAsync()
        {
            // Sends the current session guid; it is null if no login has set it.
            return await this._droidDataAccess.GetAlertsAsync(new EmptyRequestWithGuid
            {
                Guid = AppSession.SessionGuid
            });
        }

        public void ShowToastMessageOnUiThread(string message, ToastLength duration = ToastLength.Short)
        {
            // Toasts must be shown on the UI thread, so this can be called from background tasks.
            RunOnUiThread(() =>
            {
                Toast.MakeText(this.ApplicationContext, message, duration).Show();
            });
        }

        /// <summary>
        /// Gets the time in milliseconds for the given date, hour and minute.
        /// </summary>
        /// <param name="yr"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="hr"></param>
        /// <param name="min"></param>
        /// <returns></returns>
        public long GetDateTimeMS(int yr, int month, int day, int hr, int min)
        {
            Java.Util.Calendar c = Java.Util.Calendar.Instance;
            c.Set(Java.Util.CalendarField.DayOfMonth, day);
            c.Set(Java.Util.CalendarField.HourOfDay, hr);
            c.Set(Java.Util.CalendarField.Minute, min);
            // Java months are zero-based, so a month of 3 (March) is stored as 2.
            c.Set(Java.Util.CalendarField.Month, month - 1);
            c.Set(Java.Util.CalendarField.Year, yr);
            return c.TimeInMillis;
        }
        internal void CreateNotificationChannel()
        {
            // Without Play Services, IsPlayServicesAvailable has already shown a toast and no
            // channel is created.
            if (!IsPlayServicesAvailable())
            {
                return;
            }

            // Notification channels exist only from API level 26; older versions need none.
            if ((int)Build.VERSION.SdkInt < 26)
            {
                return;
            }

            var channelName = "vtpAlertChannel";
            var channelDescription = "vtpAlertChannel";
            // The id comes from AlertsActivity.CHANNEL_ID, so notifications posted with that id
            // use this channel.
            var channel = new NotificationChannel(AlertsActivity.CHANNEL_ID, channelName,
                NotificationImportance.Default)
            { Description = channelDescription };
            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }

        internal bool IsPlayServicesAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this.ApplicationContext);
            // Resolvable errors show the library's own message text; others show a generic
            // unsupported-device toast. Both paths return false.
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    Toast.MakeText(this.ApplicationContext, GoogleApiAvailability.Instance.GetErrorString(resultCode), ToastLength.Long).Show();
                else
                {
                    Toast.MakeText(this.ApplicationContext, "This device is not supported", ToastLength.Long).Show();
                }
                return false;
            }
            else
            {

                return true;
            }
        }

        internal async Task CheckForValidSession()
        {
            // Returns at once when a session guid exists; only without one does it load the state
            // names, storing an empty list when the call returns null.
            if (!(AppSession.SessionGuid == null))
            {
                return;
            }
            var stateInfo = await this.DroidDataAccess.GetStateNamesAsync();
            AppData.StateCodes = stateInfo ?? new List<Model.StateNames>();
        }


        public static string GetIPAddress()
        {
            // Takes the first address the host name resolves to, which may be IPv4 or IPv6; if
            // none resolves, a fixed message text is returned instead of an address.
            return Dns.GetHostAddresses(Dns.GetHostName())
              .FirstOrDefault()?.ToString() ?? "Could not locate IP Address";
        }
        public void ShowMaintenanceActivity(bool dismissLoader = false, ApplicationContext context = null)
        {
            if (dismissLoader)
            {
                // When asked, the AndHUD loader on the given context is dismissed first so it does
                // not stay over the next screen.
                AndHUD.Shared.Dismiss(context);
            }

            var intent = new Intent(this, typeof(MaintenanceModeActivity));
            // NoHistory keeps the maintenance screen out of the back stack, and Finish closes the
            // current one.
            intent.SetFlags(ActivityFlags.NoHistory);
            StartActivity(intent);
            this.Finish();
        }
        protected async Task GetLoginGuid()
        {
            var logInData = new LoginRequest();
            try
            {
                // Blank values are sent as null rather than empty strings, and Email is sent only
                // when a social user id exists. Any exception while reading the customer info is
                // ignored, and the request goes out with whatever fields were set.
                logInData.Username = string.IsNullOrWhiteSpace(CurrentCustomerInfo.UsernameAndPasswordViewModel?.Username) ? null : CurrentCustomerInfo.UsernameAndPasswordViewModel?.Username;
                logInData.Password = string.IsNullOrWhiteSpace(CurrentCustomerInfo.UsernameAndPasswordViewModel?.Password) ? null : CurrentCustomerInfo.UsernameAndPasswordViewModel?.Password;
                logInData.BrowserType = StringConstants.AndroidBrowserType;
                logInData.ClientIP = GetIPAddress();
                logInData.Email = string.IsNullOrWhiteSpace(CurrentCustomerInfo.CreateAccountViewModel?.SocialUserID) ? null : CurrentCustomerInfo.CreateAccountViewModel.Email;                
                logInData.SocialID = string.IsNullOrWhiteSpace(CurrentCustomerInfo.CreateAccountViewModel?.SocialUserID) ? null : CurrentCustomerInfo.CreateAccountViewModel?.SocialUserID;
                logInData.MachineName = StringConstants.MachineName;
                logInData.OperatingSystem = StringConstants.AndroidBrowserType;
            }
            catch
            {

            }

            LoginResponse loginResponse = null;
            try
            {
                loginResponse = await this.DroidDataAccess.LoginAuthAsync(logInData);
                // A null or unsuccessful response is turned into an exception, which the general
                // catch below handles by clearing the session guid and rethrowing.
                if (loginResponse == null || (loginResponse != null && !loginResponse.IsSuccessful))
                {
                    throw new Exception("GUID NEEDED TO PROCESS FURTHER");
                }
                AppSession.SessionGuid = loginResponse.Guid;
            }
            catch (MaintenanceException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                AppSession.SessionGuid = null;
                throw ex;
            }
        }

        public void ClearAuthValues()
        {
            // Once the sign-in and sign-up Auth handles are null, GoogleAuthInterceptor no longer
            // forwards redirects to either screen.
            BaseActivity.LoginGuid = null;
            SignInScreenActivity.Auth = null;
            SignUpScreenActivity.Auth = null;
        }
        public void DismissProgressBar(ApplicationContext context)
        {
            try
            {
                // Only a dialog that is showing is dismissed; an IllegalArgumentException from the
                // dismissal is ignored.
                if (AndHUD.Shared.CurrentDialog != null && AndHUD.Shared.CurrentDialog.IsShowing)
                {
                    AndHUD.Shared.Dismiss(context);
                }
            }
            catch (Java.Lang.IllegalArgumentException)
            {

            }
        }
    }
}
