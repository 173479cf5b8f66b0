using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Views;
using syberia.Helpers;
using syberia.Model;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Fragments;
using VTP.Droid.Models;
using VTP.Droid.Utilities;
using VTP.Droid.ViewModels;
using VTP.Model;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Where to pick up the hang tag at the vending machine, and pairing it with the reserved
    /// trip: scanning the QR code on the tag, entering its number on the hang-tag screen, or, when
    /// scanning fails, entering the reservation number at the machine. Started after the
    /// reservation, and after sign-in for a trip that is still reserved (Fromlogin when its dates
    /// were just updated).
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LocateVmActivity : BaseActivity
    {
        private const int UpdatePaymentRequest = 401;
        private bool _checkForAssignedTransponder = true;

        private static string ReservationNumber => VtpApp.Locator.GetCurrentCustomer.ReserveTripDetails?.TripId.ToString();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(LocateVmActivity);
            this.ShowWithUp(Resource.Layout.activity_locate_screen);

            FindViewById<TextView>(Resource.Id.reservationNumberText).Text = "Reservation Number: " + ReservationNumber;
            FindViewById<TextView>(Resource.Id.pickupMapText).Click += (s, e) => StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(Constants.VTPPICKUPMAP)));
            FindViewById<Button>(Resource.Id.scanQrCodeButton).Click += OnScanQrCodeButtonClick;
            FindViewById<TextView>(Resource.Id.enterHangTagText).Click += (s, e) => ServiceLocator.Current.GetInstance<INavigationService>().NavigateTo(VtpViewModelLocator.VerifyTransponderPageKey);
            FindViewById<TextView>(Resource.Id.troubleScanningText).Click += (s, e) => new TroubleScanningFragment { ScanCode = ReservationNumber }.Show(SupportFragmentManager, nameof(TroubleScanningFragment));
        }

        /// <summary>
        /// The machine may have paired a tag meanwhile (reservation number entered there). Back
        /// from a payment update the customer has yet to scan, so that return skips the check.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            var check = _checkForAssignedTransponder;
            _checkForAssignedTransponder = true;
            if (check && (await PairTransponderAsync(this, null))?.IsAssigned == true)
            {
                ShowPaired();
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == UpdatePaymentRequest)
            {
                _checkForAssignedTransponder = data?.GetBooleanExtra("CheckForAssaignedTransponder", true) ?? true;
            }
        }

        private async void OnScanQrCodeButtonClick(object sender, EventArgs e)
        {
            var scanner = new ZXing.Mobile.MobileBarcodeScanner { TopText = "Scan the QR code on your hang tag" };
            var options = new ZXing.Mobile.MobileBarcodeScanningOptions();
            options.PossibleFormats.Add(ZXing.BarcodeFormat.QR_CODE);
            options.PossibleFormats.Add(ZXing.BarcodeFormat.CODE_128);
            var result = await scanner.Scan(this, options);
            if (string.IsNullOrEmpty(result?.Text))
            {
                Toast.MakeText(this, "Scanning Canceled!", ToastLength.Short).Show();
                return;
            }

            if ((await PairTransponderAsync(this, result.Text))?.IsAssigned == true)
            {
                ShowPaired();
            }
        }

        private void ShowPaired()
        {
            VtpAlertDialog.ShowModalMessage(this, StringConstants.PairedSuccessfullyText, StringConstants.HangtagPairedSuccessfullyText, StringConstants.OkayText, (o, args) =>
            {
                StartActivity(new Intent(this, typeof(EnableNotificationActivity)));
            });
        }

        /// <summary>
        /// Pairs the hang tag whose number was read (null only asks) with the reserved trip and
        /// gives the back end's answer, or null when the call failed. Why a number did not pair is
        /// told to the customer: not a pass, the back end's reason, or, when the trip has a payment
        /// alert, the payment failure with the way to update the card.
        /// </summary>
        internal static async Task<IsTransponderAssignedResponse> PairTransponderAsync(BaseActivity activity, string transponderNumber)
        {
            var quiet = transponderNumber == null;
            if (!quiet && !NetworkConnectivity.IsOnline(activity))
            {
                return null;
            }

            var trip = VtpApp.Locator.GetCurrentCustomer.ReserveTripDetails;
            var request = new IsTransponderAssignedRequest { Guid = AppSession.SessionGuid, ShortTripId = trip?.TripId ?? 0, TripUuid = trip?.TripUuid, TransponderNumber = transponderNumber?.Trim() };
            IsTransponderAssignedResponse response = null;
            if (!quiet)
            {
                AndHUD.Shared.Show(activity, StringConstants.GenericMessageForLoading, -1, MaskType.Black);
            }
            var paymentFailed = false;
            try
            {
                response = await activity.DroidDataAccess.TransponderAssignedAsync(request);
                paymentFailed = !quiet && !response.IsSuccessful && (await activity.GetAlertsAsync())?.AlertList?.Any(a => a.Link == Constants.ALERTPAYMENT) == true;
            }
            catch (MaintenanceException)
            {
                activity.ShowMaintenanceActivity(true, activity);
                return null;
            }
            catch (syberia.Droid.ApiAccessor.Exceptions.LoginException)
            {
                activity.DismissProgressBar(activity);
                activity.ShowLoginDialog();
                return null;
            }
            catch (Exception)
            {
            }

            activity.DismissProgressBar(activity);
            if (paymentFailed)
            {
                VtpAlertDialog.ShowModalMessage(activity, string.Empty, StringConstants.PaymentFailureErrorText, StringConstants.UpdatePaymentButtonText, (o, args) =>
                {
                    var intent = new Intent(activity, typeof(UpdatePaymentInfoScreenActivity));
                    intent.PutExtra("FromScanQrCode", true);
                    activity.StartActivityForResult(intent, UpdatePaymentRequest);
                });
            }
            else if (!quiet && response?.IsAssigned != true)
            {
                var message = response == null ? StringConstants.TryAgainLaterMessage : response.IsSuccessful ? StringConstants.InvalidTransponder : response.Message;
                Toast.MakeText(activity, message, ToastLength.Long).Show();
            }
            return response;
        }

        /// <summary>
        /// Fromlogin, leaving goes back to the trip dates; otherwise the reservation is done and
        /// leaving goes to the welcome screen, where the customer can sign in later.
        /// </summary>
        public override void OnBackPressed()
        {
            if (!Intent.GetBooleanExtra("Fromlogin", false))
            {
                var intent = new Intent(this, typeof(WelcomeScreenActivity));
                intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                StartActivity(intent);
            }
            Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
