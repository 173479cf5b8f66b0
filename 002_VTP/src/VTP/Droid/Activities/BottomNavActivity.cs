/*
 * Hosts the signed-in area as one activity with a bottom navigation bar that swaps four tab
 * fragments (home, activity, account, help) into a single container. Every tab change goes through
 * the bar: SelectFragment sets the selected item, the NavigationItemSelected handler calls
 * LoadFragmentAsync, and that method builds and commits the fragment. The home tab first runs
 * RefreshHomeScreenAsync, which refetches customer info and alerts on a background task when the
 * last requery is over three minutes old or no alerts are held. Screens started from here return a
 * request code, and OnActivityResult maps it back to a tab, with an optional toast message.
 */
using System;
using Android.App;
using Android.OS;

using Android.Content;
using VTP.Model;
using VTP.Droid.Helpers;
using VTP.Droid.Utilities;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomNavigation;
using AndroidX.AppCompat.Widget;
using syberia.Helpers;
using Xamarin.Essentials;
using Android.Widget;
using VTP.Droid.ApiAccessor.Exceptions;
using Android.Content.PM;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    [Activity(
        Label = "",
        ScreenOrientation = ScreenOrientation.Portrait
        )]
    public class BottomNavActivity : BaseActivity
    {
        #region Constants
        /// <summary>
        /// Request codes for screens launched from the tabs; OnActivityResult switches on them to
        /// pick the tab to show when each screen returns.
        /// </summary>
        public const int UPDATECONTACTINFO_RESULTCODE = 222;
        public const int UPDATETRIPINFO_RESULTCODE = 223;
        public const int UPDATEPAYMENTINFO_RESULTCODE = 224;
        public const int UPDATEUSERNAMEANDPASSWORD = 225;
        public const int PUSHNOTIFICATIONS_RESULTCODE = 226;
        public const int ABOUT_RESULTCODE = 227;
        public const int PRIVACY_RESULTCODE = 228;
        public const int USERNAMEPASSINFO_RESULTCODE = 229;
        public const int USERAGREEMENT_RESULTCODE = 300;
        public const int FINGERPRINT_RESULTCODE = 301;
        public const int LEAVEUS_RESULTCODE = 302;
        public const int LOCATEVISITORTOLLPASS_RESULTCODE = 303;
        public const int FREQUENTLYASKED_RESULTCODE = 304;
        public const int CONTACTUS_RESULTCODE = 305;
        /// <summary>
        /// Unlike the other codes, this one always returns to the home tab, whatever tab the result
        /// intent names.
        /// </summary>
        public const int UPDATETRIPINFOFROMHOME_RESULTCODE = 306;
        #endregion

        #region Intent Constants
        /// <summary>
        /// Extra key for the tab's menu item id, read both from the launching intent and from
        /// result intents.
        /// </summary>
        public const string TOFRAGMENT = "ToFragment";
        public const string TOFRAGMENTID = "ToFragmentId";
        /// <summary>
        /// Extra key for an optional message that SelectFragment shows as a short toast.
        /// </summary>
        public const string TOFRAGMENTMESSAGE = "ToFragmentmessage";
        #endregion

        #region Fields
        BottomNavigationView _bottomNavigation;
        DroidDataAccess _dataAccess = new DroidDataAccess();
        private bool _hasActiveTrip;
        private bool _fromLoginScreen;
        /// <summary>
        /// Negative, so DateTime.Now.AddMinutes(updateMinutes) gives the moment three minutes ago;
        /// a requery older than that is stale.
        /// </summary>
        private readonly double updateMinutes = -3;
        private CurrentCustomer _vm;
        #endregion

        #region Properties
        public CurrentCustomer CurrentCustomerInfo
        {
            get
            {
                // Resolved from VtpApp.Locator on first read and cached for the life of the
                // activity.
                return _vm ?? (_vm = VtpApp.Locator.GetCurrentCustomer);
            }
        }
        public BottomNavigationView BottomNavigation
        {
            get
            {
                // Looked up lazily, so it is only valid after SetContentView has run in OnCreate.
                return _bottomNavigation ?? (_bottomNavigation = FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation));
            }
        }
        #endregion

        #region Life Cycle Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Xamarin.Essentials is set up with this activity before any other start-up work.
            Platform.Init(this, savedInstanceState);
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LayoutBottomNav);

            _hasActiveTrip = Intent.GetBooleanExtra("HasActiveTrip", false);
            _fromLoginScreen = Intent.GetBooleanExtra("FromLoginScreen", false);
            // With no extra, the home tab is opened.
            int toFragmentId = Intent.GetIntExtra(TOFRAGMENT, Resource.Id.home_page);
            string toFragmentMessage = Intent.GetStringExtra(TOFRAGMENTMESSAGE);
            
            // Must be attached before SelectFragment below, because selecting the item is what
            // makes this handler load the fragment.
            BottomNavigation.NavigationItemSelected += OnNavigationItemSelected;

            // The extras are read into fields and then cleared, so a restarted intent does not
            // repeat the login flag.
            Intent.ReplaceExtras(new Bundle());

            //create notif channel only in case of valid push notification permission
            var allowPushNotifications = RealmWrapper.AllowPushNotification();
            // A stored value of null counts as not allowed, so the channel is created only on an
            // explicit true.
            if (allowPushNotifications.HasValue && allowPushNotifications.Value)
            {
                CreateNotificationChannel();
            }

            SelectFragment(toFragmentId, toFragmentMessage);
        }

        protected override async void OnStart()
        {
            base.OnStart();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
        #endregion

        /// <summary>
        /// Returns at once when offline or when no refresh is due, leaving the HUD unshown.
        /// Example: after a login, with the last requery five minutes ago, that time is earlier
        /// than the three-minute cutoff, so a refresh runs. If it was one minute ago, or no requery
        /// date is stored, it is skipped. When neither the login flag is set nor alerts are held, a
        /// refresh always runs.
        /// </summary>
        public async System.Threading.Tasks.Task RefreshHomeScreenAsync()
        {
            if (!NetworkConnectivity.IsOnline(this))
            {
                return;
            }

            var lastRequeryDate = RealmWrapper.GetLastRequeryDate();
            bool isRefreshRequired = false;

            if (_fromLoginScreen || CurrentCustomerInfo.GetAlertsResponse != null)
            {
                if (lastRequeryDate.HasValue && lastRequeryDate < DateTime.Now.AddMinutes(updateMinutes))
                {
                    isRefreshRequired = true;
                }
            }
            else
            {
                isRefreshRequired = true;
            }

            if (!isRefreshRequired)
            {
                return;
            }

            // The HUD stays up until DismissProgressBar runs at the end of the background task,
            // which every path through the try block reaches.
            AndroidHUD.AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1,
                        AndroidHUD.MaskType.Black);

            var vtpSignIn = new VtpSignIn();

            GetAlertsResponse alertsResponse = null;

            // Customer info and alerts are fetched off the UI thread, and the toast is marshalled
            // back to it with RunOnUiThread.
            await System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    await vtpSignIn.GetCustomerInfoAsync();
                    alertsResponse = await GetAlertsAsync();
                    // On success a null alerts reply is replaced by an empty response, so
                    // SetAccountAlerts still runs below.
                    alertsResponse = alertsResponse ?? new GetAlertsResponse();

                }
                catch (MaintenanceException ex)
                {
                    ShowMaintenanceActivity(true);
                }
                catch
                {
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, StringConstants.TryAgainLaterMessage, ToastLength.Long).Show();
                    });
                }

                // Runs after either catch as well; on failure nothing was fetched, so the alerts
                // already held are kept.
                if (alertsResponse != null)
                {
                    CurrentCustomerInfo.SetAccountAlerts(alertsResponse);
                }
                DismissProgressBar(this);
            });

        }

        #region Event Handlers
        /// <summary>
        /// Fires both on a user tap and when SelectFragment sets SelectedItemId.
        /// </summary>
        private async void OnNavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            Android.Util.Log.Info("On OnNavigationItemSelected", "NavigationItemSelected");
            await LoadFragmentAsync(e.Item.ItemId);
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            if (resultCode == Result.Ok)
            {
                // Defaults to -1 when the returning screen names no tab; LoadFragmentAsync has no
                // fragment for an id like that, so nothing is loaded.
                var toFragment = data.GetIntExtra(TOFRAGMENT, -1);
                var toFragmentMessage = data.GetStringExtra(TOFRAGMENTMESSAGE);

                switch (requestCode)
                {
                    case UPDATECONTACTINFO_RESULTCODE:
                    case UPDATETRIPINFO_RESULTCODE:
                    case UPDATEPAYMENTINFO_RESULTCODE:
                    case UPDATEUSERNAMEANDPASSWORD:
                    case PUSHNOTIFICATIONS_RESULTCODE:
                    case ABOUT_RESULTCODE:
                    case PRIVACY_RESULTCODE:
                    case USERNAMEPASSINFO_RESULTCODE:
                    case USERAGREEMENT_RESULTCODE:
                    case FINGERPRINT_RESULTCODE:
                    case LEAVEUS_RESULTCODE:
                    case LOCATEVISITORTOLLPASS_RESULTCODE:
                    case FREQUENTLYASKED_RESULTCODE:
                    case CONTACTUS_RESULTCODE:
                        {
                            SelectFragment(toFragment, toFragmentMessage);
                            break;
                        }
                    case UPDATETRIPINFOFROMHOME_RESULTCODE:
                        {
                            SelectFragment(Resource.Id.home_page, toFragmentMessage);
                            break;
                        }
                    default:
                        break;
                }
            }
            else if (resultCode == Result.Canceled)
            {
                switch (requestCode)
                {
                    // Backing out of the user agreement lands on the account tab, with no toast.
                    case USERAGREEMENT_RESULTCODE:
                        {
                            SelectFragment(Resource.Id.account_page, string.Empty);
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Selects the tab and lets the selection handler do the loading.
        /// </summary>
        private void SelectFragment(int menuId, string message)
        {
            Android.Util.Log.Info("On SelectFragmentAsync", "SelectFragmentAsync");

            BottomNavigation.SelectedItemId = menuId;

            if (!string.IsNullOrEmpty(message))
            {
                Toast.MakeText(this, message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// The home case awaits the refresh before creating HomeFragment, so the fragment is built
        /// after new alerts have been stored. Any id outside the four tabs leaves fragment null and
        /// returns without a transaction.
        /// </summary>
        private async System.Threading.Tasks.Task LoadFragmentAsync(int id)
        {
            AndroidX.Fragment.App.Fragment fragment = null;

            switch (id)
            {
                case Resource.Id.home_page:
                    await RefreshHomeScreenAsync();

                    fragment = Fragments.HomeFragment.NewInstance();
                    break;

                case Resource.Id.activity_page:
                    fragment = Fragments.ActivityFragment.NewInstance();
                    break;

                case Resource.Id.account_page:
                    fragment = Fragments.AccountFragment.NewInstance();
                    break;

                case Resource.Id.help_page:
                    fragment = Fragments.HelpFragment.NewInstance();
                    break;
            }

            if (fragment == null)
            {
                return;
            }

            RunOnUiThread(() =>
            {
                // Each switch replaces the content container and is pushed on the back stack.
                // CommitAllowingStateLoss lets the commit go through even if the activity state
                // has already been saved by the time the awaited refresh finishes.
                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.main_content, fragment)
                .AddToBackStack(null)
                .CommitAllowingStateLoss();
            });
        }


        //after binding with xamarin.forms.ui, screen is recreating when there is a change orientation or lang
        protected override void OnSaveInstanceState(Bundle outState)
        {
        }

        /// <summary>
        /// Left empty, so the back key does nothing here, and fragments pushed on the back stack
        /// are never popped by it.
        /// </summary>
        public override void OnBackPressed()
        {

        }
        #endregion


    }
}
