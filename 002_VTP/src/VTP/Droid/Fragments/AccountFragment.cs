/*
 * Builds the account screen. OnCreateView inflates the layout, finds its rows through lazily
 * cached view properties, attaches click handlers, and hides rows based on three things: the
 * customer's sign-in type, whether the reservation counts as ended, and whether a payment alert
 * exists. Customer data comes from CurrentCustomerInfo, which is fetched from the app locator once
 * and then reused. Most handlers check connectivity, and the ones for editable rows also check
 * HasTripEnded, before starting a child screen from the host activity. Each child screen has its
 * own request code, so its result goes to that activity. Log out stores a timestamp and then,
 * after confirmation, clears the login data and returns to the welcome screen.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.OS;
using Android.Widget;
using AndroidX.Fragment.App;
using syberia.Helpers;
using VTP.Droid.Activities;
using VTP.Droid.Models;
using VTP.Droid.Utilities;
using VTP.Model;

namespace VTP.Droid.Fragments
{
    public class AccountFragment : Fragment
    {
        #region Private variables

        private LinearLayout _contactInfoLayout, _tripInfoLayout, _paymentInfoLayout, _userAndPassLayout, _pushNotificationsLayout;
        private LinearLayout _userAgreementLinearLayout, _privacyPolicyLinearLayout, _fingerPrintAuthLinearLayout, _clearApplication;
        private LinearLayout _usernameAndPass, _leaveUsFeedBackLinearLayout;
        private TextView _nameTextView, _accountNumberTextView, _versionNumberText;
        private Button _logOutButton;
        /// <summary>
        /// Backing field for CurrentCustomerInfo; it stays null until that property is first read.
        /// </summary>
        private CurrentCustomer _vm;

        #endregion Private variables

        #region Public variables

        /// <summary>
        /// The first read takes the customer from the locator; every later read returns that same
        /// object, even if the locator would now hand out another one.
        /// </summary>
        public CurrentCustomer CurrentCustomerInfo => _vm ?? (_vm = VtpApp.Locator.GetCurrentCustomer);
        /// <summary>
        /// Assigned in OnCreateView. Every lazy view property searches this view, so reading one of
        /// them before OnCreateView runs throws a NullReferenceException.
        /// </summary>
        public View AccountFragmentView { get; set; }

        /// <summary>
        /// Every lazy view property looks up its view once and reuses the cached reference
        /// until OnCreateView makes a new view.
        /// </summary>
        public TextView VersionNumberText => _versionNumberText ?? (_versionNumberText = AccountFragmentView.FindViewById<TextView>(Resource.Id.versionNumberText));

        public TextView NameTextView => _nameTextView ?? (_nameTextView = AccountFragmentView.FindViewById<TextView>(Resource.Id.account_name_text_view));

        public TextView AccountNumberTextView => _accountNumberTextView ?? (_accountNumberTextView = AccountFragmentView.FindViewById<TextView>(Resource.Id.accountNumberLayout));

        public Button LogOutButton => _logOutButton ?? (_logOutButton = AccountFragmentView.FindViewById<Button>(Resource.Id.log_out_button));

        public LinearLayout LeaveUsFeedBackLinearLayout => _leaveUsFeedBackLinearLayout ?? (_leaveUsFeedBackLinearLayout = AccountFragmentView.FindViewById<LinearLayout>(Resource.Id.leave_us_feedback_layout));

        public LinearLayout ContactInfoLayout => _contactInfoLayout ?? (_contactInfoLayout = AccountFragmentView.FindViewById<LinearLayout>(Resource.Id.contactInfoLayout));

        public LinearLayout TripInfoLayout => _tripInfoLayout ?? (_tripInfoLayout = AccountFragmentView.FindViewById<LinearLayout>(Resource.Id.tripInfoLayout));

        public LinearLayout PaymentInfoLayout => _paymentInfoLayout ?? (_paymentInfoLayout = AccountFragmentView.FindViewById<LinearLayout>(Resource.Id.paymentInfoLayout));

        public LinearLayout PushNotificationsLayout => _pushNotificationsLayout ?? (_pushNotificationsLayout = AccountFragmentView.FindViewById<LinearLayout>(Resource.Id.settingsLayout));

        public LinearLayout UserAgreementLinearLayout => _userAgreementLinearLayout ?? (_userAgreementLinearLayout = AccountFragmentView.FindViewById<LinearLayout>(Resource.Id.user_agreement_layout));

        public LinearLayout PrivacyPolicyLinearLayout => _privacyPolicyLinearLayout ?? (_privacyPolicyLinearLayout = AccountFragmentView.FindViewById<LinearLayout>(Resource.Id.privacy_policy_layout));

        public LinearLayout FingerPrintAuthLinearLayout => _fingerPrintAuthLinearLayout ?? (_fingerPrintAuthLinearLayout = AccountFragmentView.FindViewById<LinearLayout>(Resource.Id.finger_print_authentication));

        public LinearLayout UsernameAndPass => _usernameAndPass ?? (_usernameAndPass = AccountFragmentView.FindViewById<LinearLayout>(Resource.Id.username_and_password));

        #endregion Public variables

        #region CalculatedProperties fo the UI

        /// <summary>
        /// Gives "plate, state" when a plate is recorded, for example ABC123 and NY give "ABC123,
        /// NY". A null, empty or blank plate gives the pending-status text instead. AccountSummary
        /// is read without a null check, so a loaded summary is required.
        /// </summary>
        public string LicensePlate
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CurrentCustomerInfo.AccountSummary.LicensePlate))
                {
                    return $"{CurrentCustomerInfo.AccountSummary.LicensePlate}, {CurrentCustomerInfo.AccountSummary.LicenseState}";
                }
                return StringConstants.PendingStatus;
            }
        }

        /// <summary>
        /// Hours from now until the estimated end. The value turns negative once the end has
        /// passed, for example an end 90 minutes ago gives -1.5.
        /// </summary>
        public double TotalTripHoursRemaining => (CurrentCustomerInfo.AccountSummary.EstimatedEndDate - DateTime.Now).TotalHours;

        #endregion

        public override void OnCreate(Bundle savedInstanceState)

        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)

        {
            // Inflated without attaching to the container, because the fragment framework adds the
            // returned view itself.
            View views = inflater.Inflate(Resource.Layout.fragment_account, container, false);

            AccountFragmentView = views;
            // A view made again for this fragment drops the views cached from the last one.
            _contactInfoLayout = _tripInfoLayout = _paymentInfoLayout = _pushNotificationsLayout = null;
            _userAgreementLinearLayout = _privacyPolicyLinearLayout = _fingerPrintAuthLinearLayout = null;
            _usernameAndPass = _leaveUsFeedBackLinearLayout = null;
            _nameTextView = _accountNumberTextView = _versionNumberText = null;
            _logOutButton = null;

            // The cached views were cleared just above, so these handlers attach to the freshly
            // inflated views, and a recreated view does not pile up duplicate subscriptions on old
            // ones.
            PushNotificationsLayout.Click += OnPushNotificationsClick;
            UserAgreementLinearLayout.Click += OnUserAgreementLinearLayoutClick;
            PrivacyPolicyLinearLayout.Click += OnPrivacyLinearLayoutClick;
            LeaveUsFeedBackLinearLayout.Click += OnLeaveUsFeedbackClick;
            LogOutButton.Click += OnLogOutClick;

            // Pre-registered holders never see the login, privacy and fingerprint rows, and the
            // login and fingerprint rows get no click handlers.
            if (CurrentCustomerInfo.SignInType == SignInType.PreAppRegistered)
            {
                UsernameAndPass.Visibility = ViewStates.Gone;
                PrivacyPolicyLinearLayout.Visibility = ViewStates.Gone;
                FingerPrintAuthLinearLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                UsernameAndPass.Click += OnUsernameandPassClick;
                FingerPrintAuthLinearLayout.Click += OnFingerPrintAuthClick;
            }

            // Finds the first payment alert: one whose lower-cased text contains "payment" or
            // whose lower-cased link contains "update_payment". Each alert examined has a null
            // Text or Link replaced with an empty string on the object itself, so the search does
            // not throw. A null response or a null list gives null.
            var paymentErrorAlert = CurrentCustomerInfo.GetAlertsResponse?.AlertList?.FirstOrDefault(x =>
            {
                if (x.Text == null)
                {
                    x.Text = string.Empty;
                }

                if (x.Link == null)
                {
                    x.Link = string.Empty;
                }
                return x.Text.ToLower().Contains("payment") || x.Link.ToLower().Contains("update_payment");
            });

            // Once the trip has ended, the contact and trip rows are hidden and get no handlers.
            // The payment row stays visible only if a payment alert was found, which leaves the
            // payment screen reachable in that case.
            if (HasTripEnded())
            {
                ContactInfoLayout.Visibility = ViewStates.Gone;
                TripInfoLayout.Visibility = ViewStates.Gone;

                if (paymentErrorAlert == null)
                {
                    PaymentInfoLayout.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                ContactInfoLayout.Click += OnContactInfoClick;
                TripInfoLayout.Click += OnTripInfoClick;
            }

            // Attached in every case. A hidden row cannot be clicked, and OnPaymentInfoClick
            // repeats the ended-trip and alert test when it is clicked.
            PaymentInfoLayout.Click += OnPaymentInfoClick;

            //caculated fields
            VersionNumberText.Text = Constants.BASEURL.ToLower().Contains("test") ? $"{Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName}TEST" : Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName;

            // Name and account number are filled only when a summary exists; otherwise these views
            // keep the text from the layout. A null first or last name concatenates as empty.
            if (CurrentCustomerInfo.AccountSummary != null)
            {
                NameTextView.Text = CurrentCustomerInfo.AccountSummary.FirstName + " " + CurrentCustomerInfo.AccountSummary.LastName;
                AccountNumberTextView.Text = $"Account #: {CurrentCustomerInfo.AccountSummary.AccountNumber}";
            }

            return views;
        }

        /// <summary>
        /// Offline, the click does nothing and shows no message. Online, it opens the web view in
        /// feedback mode.
        /// </summary>
        private void OnLeaveUsFeedbackClick(object sender, EventArgs e)
        {
            if (!NetworkConnectivity.IsOnline(Activity))
            {
                return;
            }

            var webView = new Intent(Activity, typeof(VtpWebViewActivity));
            webView.PutExtra("WebViewFor", "Feedback");
            // Started from the host activity, so the result for request code 302 goes to that
            // activity rather than to this fragment.
            Activity.StartActivityForResult(webView, 302);
        }

        /// <summary>
        /// Only customers who are not pre-registered get this handler. It opens the permissions
        /// screen with request code 301 and makes no connectivity or trip check.
        /// </summary>
        private void OnFingerPrintAuthClick(object sender, EventArgs e)
        {
            var intent = new Intent(Activity, typeof(PermissionsActivity));
            Activity.StartActivityForResult(intent, 301);
        }

        /// <summary>
        /// A missing summary or a blank reservation status counts as ended. Any status other than
        /// exactly "S" (case-sensitive) also counts as ended, so "S" returns false while "s" or "C"
        /// return true.
        /// </summary>
        private bool HasTripEnded()
        {
            if (CurrentCustomerInfo.AccountSummary == null || string.IsNullOrWhiteSpace(CurrentCustomerInfo.AccountSummary.ReservationStatus))
            {
                return true;
            }

            return !CurrentCustomerInfo.AccountSummary.ReservationStatus.Equals("S");
        }

        private void OnUsernameandPassClick(object sender, EventArgs e)
        {
            if (!NetworkConnectivity.IsOnline(Activity))
            {
                return;
            }

            // Online but the trip has ended: shows a modal message whose OK does nothing, and
            // opens no screen.
            if (HasTripEnded())
            {
                VtpAlertDialog.ShowModalMessage(Activity, "", StringConstants.UnableToUpdateMessage, "OK", (obj, args) => { });
                return;
            }

            var intent = new Intent(Activity, typeof(UsernamePasswordActivity));
            Activity.StartActivityForResult(intent, 229);
        }

        private void OnLogOutClick(object sender, System.EventArgs e)

        {
            // The log-out time is stored as a tick count before the user answers the dialog, so it
            // stays stored even if the user presses Cancel.
            RealmWrapper.SaveData("LogOutDate", DateTime.Now.Ticks.ToString(), RealmWrapper.DURATION2000DAYS);
            VtpAlertDialog.ShowMessage(Activity, "Log Out", StringConstants.LogOutAppMessage, "OK", (obj, args) =>

            {
                // On OK, clears the stored login details and the session GUID, starts the welcome
                // screen, and then finishes the hosting activity.
                var login = new VtpSignIn();
                login.ClearLoginDetails();
                login.ClearSessionGuid();
                StartActivity(new Intent(Activity, typeof(WelcomeScreenActivity)));
                Activity.Finish();
            }
                        , "Cancel");
        }

        private void OnPrivacyLinearLayoutClick(object sender, EventArgs e)
        {
            if (!NetworkConnectivity.IsOnline(Activity))
            {
                return;
            }

            var webView = new Intent(Activity, typeof(VtpWebViewActivity));
            webView.PutExtra("WebViewFor", "Policies");
            Activity.StartActivityForResult(webView, 228);
        }

        private void OnUserAgreementLinearLayoutClick(object sender, EventArgs e)
        {
            if (!NetworkConnectivity.IsOnline(Activity))
            {
                return;
            }

            // Opens the agreement address with the system view action, so whichever app handles
            // that URI shows it. The ToFragment extra travels on that same intent.
            Android.Net.Uri uri = Android.Net.Uri.Parse(Constants.EPASSUSERAGREEMENT);
            var intent = new Intent(Intent.ActionView, uri);
            intent.PutExtra("ToFragment", Resource.Id.terms_conditions_layout);
            Activity.StartActivityForResult(intent, 300);
        }

        private void OnPushNotificationsClick(object sender, EventArgs e)
        {
            // Here the ended-trip check runs before the connectivity check, so an ended trip shows
            // the message even while offline.
            if (HasTripEnded())
            {
                VtpAlertDialog.ShowModalMessage(Activity, "", StringConstants.UnableToUpdateMessage, "OK", (obj, args) => { });
                return;
            }

            if (!NetworkConnectivity.IsOnline(Activity))
            {
                return;
            }

            var intent = new Intent(Activity, typeof(PushNotificationsActivity));
            Activity.StartActivityForResult(intent, 226);
        }

        private void OnPaymentInfoClick(object sender, EventArgs e)
        {
            if (!NetworkConnectivity.IsOnline(Activity))
            {
                return;
            }

            // Recomputes the payment-alert match at click time from the current alert list.
            var paymentErrorAlert = CurrentCustomerInfo.GetAlertsResponse?.AlertList?.FirstOrDefault(x => x.Text.ToLower().Contains("payment") || x.Link.ToLower().Contains("update_payment"));

            // Blocks only when the trip has ended and no payment alert exists. An active trip, or
            // any payment alert, lets the payment screen open with request code 224.
            if (HasTripEnded() && paymentErrorAlert == null)
            {
                VtpAlertDialog.ShowModalMessage(Activity, "", StringConstants.UnableToUpdateMessage, "OK", (obj, args) => { });
                return;
            }

            var intent = new Intent(Activity, typeof(UpdatePaymentInfoScreenActivity));
            Activity.StartActivityForResult(intent, 224);
        }

        /// <summary>
        /// Checks connectivity first, then whether the trip has ended, and only then opens the trip
        /// screen with request code 223.
        /// </summary>
        private void OnTripInfoClick(object sender, EventArgs e)
        {
            if (!NetworkConnectivity.IsOnline(Activity))
            {
                return;
            }
            if (HasTripEnded())
            {
                VtpAlertDialog.ShowModalMessage(Activity, "", StringConstants.UnableToUpdateMessage, "OK", (obj, args) => { });
                return;
            }

            var intent = new Intent(Activity, typeof(UpdateTripInfoScreenActivity));
            Activity.StartActivityForResult(intent, 223);
        }

        /// <summary>
        /// Same order of checks as OnTripInfoClick, opening the contact screen with request code
        /// 222.
        /// </summary>
        private void OnContactInfoClick(object sender, EventArgs e)

        {
            if (!NetworkConnectivity.IsOnline(Activity))
            {
                return;
            }
            if (HasTripEnded())
            {
                VtpAlertDialog.ShowModalMessage(Activity, "", StringConstants.UnableToUpdateMessage, "OK", (obj, args) => { });
                return;
            }

            var intent = new Intent(Activity, typeof(UpdateContactInfoScreenActivity));
            Activity.StartActivityForResult(intent, 222);
        }

        /// <summary>
        /// Attaches an empty Arguments bundle, so Arguments is never null when read.
        /// </summary>
        public static AccountFragment NewInstance()
        {
            return new AccountFragment { Arguments = new Bundle() };
        }
    }
}
