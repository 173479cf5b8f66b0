/*
 * Builds the home screen for the current customer. OnCreateView picks the active layout when the
 * account summary shows an active reservation and the non-active layout otherwise. It fills the
 * customer text and, for active trips, derives a trip status from whether a plate is on file and
 * how many hours the trip has spent and has left. OnStart refreshes the alert badge and asks for
 * fingerprint and push opt-in when no answer is stored, saving "1" or "0". A static push-alert
 * event, subscribed in OnCreateView and removed in OnDestroyView, shows the badge when an alert
 * arrives.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using syberia.Helpers;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Activities;
using VTP.Droid.Extensions;
using VTP.Droid.Models;
using VTP.Droid.Utilities;
using VTP.Model;
using static Android.App.TimePickerDialog;
using Android.Net;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using AndroidX.Core.Hardware.Fingerprint;
using System;
using Xamarin.Auth;

namespace VTP.Droid.Fragments
{
    public class HomeFragment : BaseFragment
    {
        internal static readonly string CHANNEL_ID = "my_notification_channel";
        internal static readonly int NOTIFICATION_ID = 100;

        private Button _updateTripButton;
        private ImageView _imageNotification;
        private TextView _customerNameTextView;
        private TextView _returnDateTextView;
        private TextView _hangTagNumberTextView;
        private TextView _licensePlateTextView;
        private TextView _tripStatusTextView;
        private TextView _tripStatusDescTextView;
        private TextView _estimatedBalance;
        private TextView _alertbadge;
        private TextView _headerTextView;
        private ImageView _dropBoxLocationImageView;
        private VTP.Model.CurrentCustomer _vm;
        private string _tripStatus;
        
        /// <summary>
        /// Fetched from VtpApp.Locator on first read and kept for the fragment's life; OnCreateView
        /// does not clear it, so a rebuilt view shows the same customer object.
        /// </summary>
        public CurrentCustomer CurrentCustomerInfo
        {
            get
            {
                return _vm ?? (_vm = VtpApp.Locator.GetCurrentCustomer);
            }
        }
        
        /// <summary>
        /// Set by OnCreateView to whichever layout it inflated.
        /// </summary>
        public View HomeFragmentView { get; set; }
        
        /// <summary>
        /// The view getters below look up their view once and cache it until OnCreateView makes a
        /// new view; they require HomeFragmentView to be set, and the lookup returns null if the
        /// current layout lacks that id.
        /// </summary>
        public TextView HeaderTextView
        {
            get
            {
                return _headerTextView ?? (_headerTextView = HomeFragmentView.FindViewById<TextView>(Resource.Id.header_textview));
            }
        }
        
        public TextView Alertbadge
        {
            get
            {
                return _alertbadge ?? (_alertbadge = HomeFragmentView.FindViewById<TextView>(Resource.Id.alertbadge));
            }
        }
        
        public Button UpdateTripButton
        {
            get
            {
                return _updateTripButton ?? (_updateTripButton = HomeFragmentView.FindViewById<Button>(Resource.Id.UpdateTripButton));
            }
        }
        
        public TextView EstimatedBalance
        {
            get
            {
                return _estimatedBalance ?? (_estimatedBalance = HomeFragmentView.FindViewById<TextView>(Resource.Id.EstimatedBalance));
            }
        }
        
        public TextView TripStatusTextView
        {
            get
            {
                return _tripStatusTextView ?? (_tripStatusTextView = HomeFragmentView.FindViewById<TextView>(Resource.Id.TripStatus));
            }
        }
        
        public TextView TripStatusDescTextView
        {
            get
            {
                return _tripStatusDescTextView ?? (_tripStatusDescTextView = HomeFragmentView.FindViewById<TextView>(Resource.Id.TripStatusDesc));
            }
        }

        public TextView CustomerNameTextView
        {
            get
            {
                return _customerNameTextView ?? (_customerNameTextView = HomeFragmentView.FindViewById<TextView>(Resource.Id.customer_name_textview));
            }
        }

        public TextView ReturnDateTextView
        {
            get
            {
                return _returnDateTextView ?? (_returnDateTextView = HomeFragmentView.FindViewById<TextView>(Resource.Id.Return_date_textview));
            }
        }

        public TextView HangTagNumberTextView
        {
            get
            {
                return _hangTagNumberTextView ?? (_hangTagNumberTextView = HomeFragmentView.FindViewById<TextView>(Resource.Id.HTP_number_textview));
            }
        }

        public TextView LicensePlateTextView
        {
            get
            {
                return _licensePlateTextView ?? (_licensePlateTextView = HomeFragmentView.FindViewById<TextView>(Resource.Id.regPlate_textview));
            }
        }

        public ImageView ImageNotification
        {
            get
            {
                return _imageNotification ?? (_imageNotification = HomeFragmentView.FindViewById<ImageView>(Resource.Id.img_notification));
            }
        }

        public ImageView DropBoxLocationImageView
        {
            get
            {
                return _dropBoxLocationImageView ?? (_dropBoxLocationImageView = HomeFragmentView.FindViewById<ImageView>(Resource.Id.imageDropBoxLocationView));
            }
        }

        /// <summary>
        /// Yields NoLicensePlateText when the plate is null or whitespace, else "plate, state"; for
        /// example ABC123 and XX give "ABC123, XX". Unlike the text set in OnCreateView, only the
        /// plate is tested, and AccountSummary must not be null.
        /// </summary>
        public string LicensePlate
        {
            get
            {
                return string.IsNullOrWhiteSpace(CurrentCustomerInfo.AccountSummary.LicensePlate) ? StringConstants.NoLicensePlateText :
                    CurrentCustomerInfo.AccountSummary.LicensePlate + ", " + CurrentCustomerInfo.AccountSummary.LicenseState;
            }
        }

        /// <summary>
        /// Holds the status chosen by InitializeTripStatus, which then writes it to
        /// TripStatusTextView.
        /// </summary>
        public string TripStatus
        {
            get
            {
                return _tripStatus;
            }
            set
            {
                _tripStatus = value;
            }
        }

        /// <summary>
        /// Hours from now, taken through the EasternTime extension, to the estimated end; negative
        /// once the end has passed. An end 30 hours away gives 30, which is above the 24-hour
        /// ending-soon limit.
        /// </summary>
        public double TotalTripHoursRemaining
        {
            get
            {
                return (CurrentCustomerInfo.AccountSummary.EstimatedEndDate - DateTime.Now.EasternTime()).TotalHours;
            }
        }

        /// <summary>
        /// Hours from the trip start to now on the same EasternTime clock; InitializeTripStatus
        /// compares this with 1 hour.
        /// </summary>
        public double TotalTripHoursSpent
        {
            get
            {
                return (DateTime.Now.EasternTime() - CurrentCustomerInfo.AccountSummary.StartDate).TotalHours;
            }
        }

        #region ctors

        /// <summary>
        /// Creates the fragment with an empty Bundle as its arguments.
        /// </summary>
        public static HomeFragment NewInstance()
        {
            return new HomeFragment { Arguments = new Bundle() };
        }
        #endregion

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = null;
            // A view made again for this fragment drops the views cached from the last one.
            _headerTextView = _alertbadge = _customerNameTextView = _returnDateTextView = _hangTagNumberTextView = null;
            _licensePlateTextView = _tripStatusTextView = _tripStatusDescTextView = _estimatedBalance = null;
            _imageNotification = _dropBoxLocationImageView = null;
            _updateTripButton = null;

            // A null summary skips the active branch and shows the non-active layout.
            var customerSummary = CurrentCustomerInfo.AccountSummary;

            if (customerSummary != null && customerSummary.ReservationStatus == Constants.ActiveReservationStatus)
            {
                view = inflater.Inflate(Resource.Layout.ActionHomeFragment, container, false);

                HomeFragmentView = view;

                // Handlers attach only to the widgets of the new view, so each inflated view gets
                // one subscription.
                UpdateTripButton.Click += OnUpdateTripButtonClick;

                CustomerNameTextView.Text = customerSummary.FirstName + " " + customerSummary.LastName;
                // The C format uses the current culture, so a balance of 12.5 shows as "Estimated
                // Balance: $12.50*" under a US English culture.
                EstimatedBalance.Text = string.Format("Estimated Balance: {0:C}*", customerSummary.Balance);
                ReturnDateTextView.Text = customerSummary.EstimatedEndDate.ToString();
                HangTagNumberTextView.Text = customerSummary.TransponderNumber.ToString();

                // Falls back to NoLicensePlateText unless both plate and state are non-null;
                // InitializeTripStatus may then replace this text.
                var licensePlate = StringConstants.NoLicensePlateText;
                if (customerSummary.LicensePlate != null && customerSummary.LicenseState != null)
                {
                    licensePlate = customerSummary.LicensePlate + ", " + customerSummary.LicenseState;
                }
                LicensePlateTextView.Text = licensePlate;

                // In this branch the status is already active, so this picks TripIsNowActive;
                // InitializeTripStatus then writes its own result over it.
                TripStatusTextView.Text = customerSummary.ReservationStatus == Constants.ActiveReservationStatus ?
                   StringConstants.TripIsNowActive : StringConstants.TripIsInActiveMode;

                InitializeTripStatus();
            }
            else
            {
                view = inflater.Inflate(Resource.Layout.NonActionHomeFragment, container, false);
                HomeFragmentView = view;
                // Only the non-active layout wires the drop-box map image.
                DropBoxLocationImageView.Click += OnDropBoxLocationClick;
            }

            // Looked up in whichever layout was inflated, so both layouts need the
            // img_notification id or the subscription throws.
            ImageNotification.Click += OnNotificationClick;
            // A static event holds a reference to this fragment until OnDestroyView unsubscribes
            // it.
            VtpFirebaseMessagingService.OnAlertNotificationReceived += OnPushNotificationReceived;

            return view;
        }

        public override void OnDestroyView()
        {
            // Removes the handler added in OnCreateView, so once the view is destroyed the
            // fragment no longer gets alert events.
            VtpFirebaseMessagingService.OnAlertNotificationReceived -= OnPushNotificationReceived;
            base.OnDestroyView();
        }

        void OnDropBoxLocationClick(object sender, EventArgs e)
        {
            // Offline taps are ignored without a message.
            if (!NetworkConnectivity.IsOnline(Activity))
            {
                return;
            }
            Android.Net.Uri uri = Android.Net.Uri.Parse(Constants.VTPDROPBOXMAP);
            // An ACTION_VIEW intent on the map address lets the system pick the app that opens it.
            Intent intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }
        public override void OnStart()
        {
            base.OnStart();
            // Uses the same no-alerts rule as the hide check below, so a hidden badge keeps its
            // old text.
            SetAlertText();
            // No response, no list, an empty list or a first alert whose Link is "NONE" hides the
            // badge; nothing in OnStart makes it visible again.
            if (CurrentCustomerInfo.GetAlertsResponse == null ||
            CurrentCustomerInfo.GetAlertsResponse.AlertList == null ||
            CurrentCustomerInfo.GetAlertsResponse.AlertList.Count == 0 ||
            CurrentCustomerInfo.GetAlertsResponse.AlertList[0].Link == "NONE")
            {
                Alertbadge.Visibility = ViewStates.Gone;
            }
            // Only PIN-code sign-ins get the fingerprint prompt, and only while no answer is
            // stored; a null preference means never answered.
            if (CurrentCustomerInfo.SignInType == SignInType.Pincode)
            {
                var isFingerprintInAppEnabled = RealmWrapper.AllowFingerPrintAuthentication();
                if (isFingerprintInAppEnabled == null)
                {
                    //Show dialog
                    AlertFingerprint(Activity, StringConstants.FingerPrintTitle, StringConstants.FingerPrintDesc, "Enable", "No Thanks");
                }
            }
            try
            {
                // A NullReferenceException in this check is swallowed, so start-up goes on without
                // the push prompt.
                var isPushNotificationEnabled = RealmWrapper.AllowPushNotification();
                if (isPushNotificationEnabled == null)
                {
                    //Show dialog
                    AlertPushNotification(Activity, StringConstants.PushNotificationsTitle, StringConstants.PushNotificationsDesc, "Enable", "No Thanks");
                }
            }
            catch (NullReferenceException)
            {

            }
        }

        private void OnPushNotificationReceived(object sender, VtpFirebaseMessagingService.BackgroundNotificationEventArgs e)
        {
            // Activity is null once the fragment is detached; RunOnUiThread moves the widget
            // updates onto the UI thread, where view changes must happen.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    // The badge is shown first; SetAlertText then updates the count unless the
                    // alerts data says there are none, in which case the old text stays.
                    Alertbadge.Visibility = ViewStates.Visible;
                    SetAlertText();
                });
            }
        }

        /// <summary>
        /// Branches run in order and the first match wins. Traces: no plate with 10 h left gives
        /// ending soon with the update-required header; no plate, 50 h left, 3 h spent gives unable
        /// to pair; no plate, 50 h left, 0.5 h spent gives active with the plate notice; plate on
        /// file with 10 h left gives ending soon; plate on file with 50 h left gives now active
        /// with the description hidden.
        /// </summary>
        private void InitializeTripStatus()
        {
            // Returns without touching the views when there is no summary, leaving the status text
            // set earlier.
            if (CurrentCustomerInfo.AccountSummary == null)
                return;

            var sNoLicencePlate = StringConstants.NoLicensePlateText;

            TripStatus = CurrentCustomerInfo.AccountSummary.ReservationStatus == Constants.ActiveReservationStatus ?
                StringConstants.TripIsNowActive : StringConstants.TripIsInActiveMode;

            // LicensePlate is compared with the no-plate text, so a whitespace plate counts as
            // missing.
            if (TotalTripHoursRemaining < 24 && LicensePlate == sNoLicencePlate)
            {
                TripStatus = StringConstants.TripIsEndingSoon;
                TripStatusDescTextView.Text = StringConstants.HomePageStatusLicensePlateNoticeTwo + " " +
                                  StringConstants.HomePageStatusEndDateReminder;
                HeaderTextView.Text = StringConstants.UpdateRequiredText;
                LicensePlateTextView.Text = StringConstants.NoLicensePlateText;
                // Colors the no-plate text pink-red, as in each of the three no-plate branches.
                LicensePlateTextView.SetTextColor(Resources.GetColor(Resource.Color.colorPinkishRedHotPink));
            }
            else if (LicensePlate == sNoLicencePlate && TotalTripHoursSpent > 1)
            {
                TripStatus = StringConstants.UnableToPairLicensePlateText;
                TripStatusDescTextView.Text = StringConstants.ManuallyEnterLicensePlateText;
                HeaderTextView.Text = StringConstants.UpdateRequiredText;
                LicensePlateTextView.Text = StringConstants.NoLicensePlateText;
                LicensePlateTextView.SetTextColor(Resources.GetColor(Resource.Color.colorPinkishRedHotPink));
            }
            else if (LicensePlate == sNoLicencePlate)
            {
                TripStatus = StringConstants.TripIsActive;
                TripStatusDescTextView.Text = StringConstants.HomePageStatusLicensePlateNoticeOne;
                LicensePlateTextView.Text = StringConstants.NoLicensePlateText;
                LicensePlateTextView.SetTextColor(Resources.GetColor(Resource.Color.colorPinkishRedHotPink));
            }
            else if (LicensePlate != sNoLicencePlate && TotalTripHoursRemaining < 24)
            {
                TripStatus = StringConstants.TripIsEndingSoon;
                TripStatusDescTextView.Text = StringConstants.HomePageStatusEndDateReminder;
            }
            else
            {
                TripStatus = StringConstants.TripIsNowActive;
                TripStatusDescTextView.Visibility = ViewStates.Gone;
            }

            // Every branch sets TripStatus, so the text always reflects this call's result.
            TripStatusTextView.Text = TripStatus;
        }

        private void OnNotificationClick(object sender, EventArgs e)
        {
            var intent = new Intent(Activity, typeof(AlertsActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Offline taps do nothing. Otherwise the update screen starts with request code 306
        /// through the host activity, so the result goes to the activity's OnActivityResult rather
        /// than this fragment's.
        /// </summary>
        private void OnUpdateTripButtonClick(object sender, EventArgs e)
        {
            if (!NetworkConnectivity.IsOnline(Activity))
            {
                return;
            }

            var intent = new Intent(Activity, typeof(UpdateTripInfoScreenActivity));
            Activity.StartActivityForResult(intent, 306);
        }

        /// <summary>
        /// Shows a non-cancelable fingerprint opt-in. Enabling on a device with fingerprint
        /// hardware but no enrolled fingerprints shows an error and stores nothing, so the prompt
        /// returns on the next OnStart; otherwise "1" is stored. Both stored answers last
        /// DURATION2000DAYS.
        /// </summary>
        public void AlertFingerprint(Context context, string title, string message, string positiveButton, string negativeButton)
        {
            using (AlertDialog.Builder builder = new AlertDialog.Builder(context))
            {
                builder.SetTitle(title);
                builder.SetMessage(message);
                builder.SetCancelable(false);
                builder.SetPositiveButton(positiveButton, delegate
                {
                    FingerprintManagerCompat fMgrCompat = FingerprintManagerCompat.From(Activity);
                    if(fMgrCompat.IsHardwareDetected && !fMgrCompat.HasEnrolledFingerprints && !Activity.IsFinishing)
                    {
                        VtpAlertDialog.ShowModalMessage(Activity, "Authentication Error", "please register fingerprint in device settings", "OK", delegate {});
                    }
                    else
                    {
                        // Saves "1" for enabled or "0" for declined.
                        RealmWrapper.SaveData("AllowFingerPrintAuthentication", "1", RealmWrapper.DURATION2000DAYS);
                    }
                });

                builder.SetNegativeButton(negativeButton, delegate
                {
                    RealmWrapper.SaveData("AllowFingerPrintAuthentication", "0", RealmWrapper.DURATION2000DAYS);
                });

                builder.Show();
            }
        }

        /// <summary>
        /// Non-cancelable push opt-in: enabling stores "1" and creates the notification channel
        /// through BottomNavActivity, and declining stores "0". Either stored answer stops OnStart
        /// from asking again.
        /// </summary>
        public void AlertPushNotification(Context context, string title, string message, string positiveButton, string negativeButton)
        {
            using (AlertDialog.Builder builder = new AlertDialog.Builder(context))
            {
                builder.SetTitle(title);
                builder.SetMessage(message);
                builder.SetCancelable(false);
                builder.SetPositiveButton(positiveButton, delegate
                {
                    RealmWrapper.SaveData("AllowPushNotification", "1", RealmWrapper.DURATION2000DAYS);
                    BottomNavActivity.CreateNotificationChannel();
                });

                builder.SetNegativeButton(negativeButton, delegate
                {
                    RealmWrapper.SaveData("AllowPushNotification", "0", RealmWrapper.DURATION2000DAYS);
                });

                builder.Show();
            }
        }

        /// <summary>
        /// Shows the response's AlertCount, not the list length, and leaves the badge text
        /// unchanged when there are no alerts or the first alert's Link is "NONE".
        /// </summary>
        private void SetAlertText()
        {
            if (CurrentCustomerInfo.GetAlertsResponse == null ||
               CurrentCustomerInfo.GetAlertsResponse.AlertList == null ||
               CurrentCustomerInfo.GetAlertsResponse.AlertList.Count == 0 ||
               CurrentCustomerInfo.GetAlertsResponse.AlertList[0].Link == "NONE")
            {
                return;
            }
            Alertbadge.Text = CurrentCustomerInfo.GetAlertsResponse.AlertCount.ToString();
        }
    }
}
