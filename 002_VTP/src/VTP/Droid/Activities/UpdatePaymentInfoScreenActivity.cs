/*
 * Lets a signed-in customer replace the card on file, or the card for a reservation when opened
 * from a QR scan. OnCreate wires lazily found views and the month and year pickers, and OnResume
 * fills a masked number and expiry from the cached account summary. The text, focus and picker
 * handlers keep _ccPaymentDetails.CardExpirationDate current and call IsDataChanged, which enables
 * the Update menu item. Choosing Update shows a loading overlay and runs OnUpdate on a background
 * task. OnUpdate validates the input, swaps the card number for a gateway token, sends it to one
 * of two data-access calls and finishes with a result intent.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

using AndroidHUD;

using syberia.Helpers;
using Newtonsoft.Json;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Extensions;
using VTP.Droid.Fragments;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using VTP.Model;
using syberia.Model;
using VTP.Droid.Models;
using VTP.Droid.Utilities;
using VTPTokenization.Gateway;
using VTPTokenization.Gateway.Payeezy;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// The label is empty because OnCreate writes the title into the toolbar's own text view.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class UpdatePaymentInfoScreenActivity : BaseActivity
    {
        /// <summary>
        /// Holds the expiry that OnUpdate sends, set by OnResume and the two picker handlers rather
        /// than re-read from the text fields. Until one of them runs it keeps the default DateTime.
        /// SetCreditCardImage also writes a display card name into it.
        /// </summary>
        private CCPaymentDetails _ccPaymentDetails = new syberia.Model.CCPaymentDetails();
        private TextView _ccNumberText;
        private TextView _expMonthText;
        private TextView _expYearText;
        private EditText _ccNumberEditText;
        private EditText _expMonthEditText;
        private EditText _expYearEditText;
        private bool _enableUpdate;
        private string ccType;
        private ImageView _cardTypeImageView;
        private Drawable _iconError;
        /// <summary>
        /// Drawable id last applied to the card image by SetCreditCardImage.
        /// </summary>
        private int creditCardTypeResourceId;
        private VTP.Droid.Fragments.YearPicker yearPicker;
        private VTP.Droid.Fragments.MonthPicker monthPicker;
        /// <summary>
        /// Null until OnCreateOptionsMenu inflates the menu; EnableUpdate ignores calls made before
        /// then.
        /// </summary>
        private IMenuItem _updateMenuItem;
        private CurrentCustomer _vm;
        /// <summary>
        /// Launch flags from the intent or the saved bundle; they choose the update call, the ZIP
        /// and name values, and the result returned on finish.
        /// </summary>
        private bool _fromScanQrCode;
        private bool _fromAlert;
        /// <summary>
        /// Pipe-joined device description, added to the analytics event logged when tokenization
        /// fails.
        /// </summary>
        private string UserDeviceInfo => $"{Xamarin.Essentials.DeviceInfo.Manufacturer}|{Xamarin.Essentials.DeviceInfo.Name}|{Xamarin.Essentials.DeviceInfo.Model}|{Xamarin.Essentials.DeviceInfo.Idiom}|{Xamarin.Essentials.DeviceInfo.VersionString}";

        /// <summary>
        /// Resolved from the app locator on first access and cached in _vm for the life of the
        /// activity.
        /// </summary>
        public CurrentCustomer CurrentCustomerInfo => _vm ?? (_vm = VtpApp.Locator.GetCurrentCustomer);

        /// <summary>
        /// These view properties look up their control on first use and cache it, so they only work
        /// after SetContentView has run in OnCreate.
        /// </summary>
        public TextView CCNumberText
        {
            get
            {
                return _ccNumberText ?? (_ccNumberText = FindViewById<TextView>(Resource.Id.txt_cc_number));
            }
        }

        public TextView ExpMonthText
        {
            get
            {
                return _expMonthText ?? (_expMonthText = FindViewById<TextView>(Resource.Id.txt_exp_month));
            }
        }

        public TextView ExpYearText
        {
            get
            {
                return _expYearText ?? (_expYearText = FindViewById<TextView>(Resource.Id.txt_exp_year));
            }
        }

        public EditText ExpMonthEditText
        {
            get { return _expMonthEditText ?? (_expMonthEditText = FindViewById<EditText>(Resource.Id.input_exp_month)); }
        }

        public EditText ExpYearEditText
        {
            get { return _expYearEditText ?? (_expYearEditText = FindViewById<EditText>(Resource.Id.input_exp_year)); }
        }

        public EditText CCNumberEditText
        {
            get { return _ccNumberEditText ?? (_ccNumberEditText = FindViewById<EditText>(Resource.Id.input_cc_number)); }
        }

        public ImageView CardTypeImageView
        {
            get { return _cardTypeImageView ?? (_cardTypeImageView = FindViewById<ImageView>(Resource.Id.img_card)); }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_update_payment_info_screen);
            // A restored instance takes its flags from the saved bundle, so they survive
            // recreation even though the intent extras are read only on a fresh start.
            if (savedInstanceState != null)
            {
                _fromScanQrCode = savedInstanceState.GetBoolean("FromScanQrCode", false);
                _fromAlert = savedInstanceState.GetBoolean("FromAlert", false);
            }
            else
            {
                _fromScanQrCode = Intent.GetBooleanExtra("FromScanQrCode", false);
                _fromAlert = Intent.GetBooleanExtra("FromAlert", false);
            }
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            toolbar.FindViewById<AppCompatTextView>(Resource.Id.toolbar_title).Text = "Update Payment";
            SetSupportActionBar(toolbar);
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            // Android's SetError with an icon needs the drawable's bounds set, so they are fixed
            // here to its intrinsic size.
            _iconError = GetDrawable(Resource.Drawable.exclamation);
            _iconError.SetBounds(0, 0, _iconError.IntrinsicWidth, _iconError.IntrinsicHeight);
            // One instance of each picker is made and reused; their MonthChanged and YearChanged
            // events feed OnMonthChanged and OnYearChanged.
            yearPicker = new VTP.Droid.Fragments.YearPicker(this);
            monthPicker = new VTP.Droid.Fragments.MonthPicker(this);
            this.CCNumberEditText.FocusChange += OnCcNumberFocusChange;
            // Setting the text in code also raises TextChanged, so the masked number written by
            // OnResume runs the card-type and change checks as well.
            this.CCNumberEditText.TextChanged += OnCcNumberTextChange;
            this.ExpMonthEditText.FocusChange += OnExpMonthFocusChange;
            this.ExpYearEditText.FocusChange += OnExpYearFocusChange;
            monthPicker.MonthChanged += OnMonthChanged;
            yearPicker.YearChanged += OnYearChanged;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, so any unsaved edits are replaced by the stored card details.
            var accountSummary = CurrentCustomerInfo.AccountSummary;
            if (accountSummary != null)
            {
                // Shows twelve asterisks plus the last four digits, e.g. "4111111111111111"
                // becomes "************1111".
                CCNumberEditText.Text = "************" + accountSummary.CreditCardNumber.Substring(accountSummary.CreditCardNumber.Length - 4);
                ExpMonthEditText.Text = accountSummary.CreditCardExpiration.ToString("MM");
                ExpYearEditText.Text = accountSummary.CreditCardExpiration.ToString("yyyy");
                SetCreditCardImage(GetCreditCardType(accountSummary.CreditCardType));
                // Expiry is stored as the last day of its month: year "2027" and month "02" give
                // 28 Feb 2027.
                _ccPaymentDetails.CardExpirationDate = new DateTime(int.Parse(ExpYearEditText.Text), int.Parse(ExpMonthEditText.Text), DateTime.DaysInMonth(int.Parse(ExpYearEditText.Text), int.Parse(ExpMonthEditText.Text)));
            }
        }

        //trigger onCreate when rotate the device
        //View visibility setting wont retain, so we need to save the bundle before screen rotation and apply on orientation change
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Writes the same keys that OnCreate reads back on recreation.
            outState.PutBoolean("FromScanQrCode", _fromScanQrCode);
            outState.PutBoolean("FromAlert", _fromAlert);
        }

        /// <summary>
        /// Called from a Task.Run in OnOptionsItemSelected, so it runs off the UI thread and sends
        /// every toast and dialog through RunOnUiThread. It returns false when it stops before the
        /// service call, or when no response comes back.
        /// </summary>
        async Task<bool> OnUpdate()
        {
            if (!NetworkConnectivity.IsOnline(this))
            {
                return false;
            }

            bool isValidData;
            string errorMsg;
            (isValidData, errorMsg) = AllDataEntered();
            if (!isValidData)
            {
                RunOnUiThread(() =>
                {
                    AndHUD.Shared.Dismiss(this);
                    Toast.MakeText(this, errorMsg, ToastLength.Short).Show();
                });
                return false;
            }

            DateTime date = DateTime.Now;
            // Built from the typed month and year by the CreditCardExpiryDate extension; a date
            // before today means the card has expired.
            DateTime CCDate = date.CreditCardExpiryDate(int.Parse(ExpMonthEditText.Text), int.Parse(ExpYearEditText.Text));
    

            if (CCDate < DateTime.Now.Date)
            {
                RunOnUiThread(() => Toast.MakeText(this, StringConstants.CCExpired, ToastLength.Long).Show());
                AndHUD.Shared.Dismiss(this);
                return false;
            }

            DroidDataAccess access = new DroidDataAccess();
            VTP.Model.CCPaymentDetailsForExistingCustomer cCPaymentDetailsForExistingCustomer = new VTP.Model.CCPaymentDetailsForExistingCustomer();
           
            cCPaymentDetailsForExistingCustomer.Guid = AppSession.SessionGuid;

            // Rejects any text with a non-digit, including the masked number that OnResume fills
            // in, so the card number must be retyped before an update can go through.
            if (!Regex.IsMatch(CCNumberEditText.Text, @"^\d+$"))
            {
                RunOnUiThread(() => Toast.MakeText(this, StringConstants.EnterValidCCNumber, ToastLength.Long).Show());
                AndHUD.Shared.Dismiss(this);
                return false;
            }

            cCPaymentDetailsForExistingCustomer.CardNumber = this.CCNumberEditText.Text;
            // The same regex table picks the type here and again for the card name passed to the
            // gateway below.
            var cardType = CheckCardType(this.CCNumberEditText.Text);
            if (cardType == CardType.None)
            {
                AndHUD.Shared.Dismiss(this);
                IsRequestProcessing = false;
                RunOnUiThread(() => Toast.MakeText(this, StringConstants.FailedCardType, ToastLength.Long).Show());
                return false;
            }

            // The service receives the string from Constants.CardTypeString, not the display name
            // SetCreditCardImage keeps.
            cCPaymentDetailsForExistingCustomer.CardType = Constants.CardTypeString[cardType];
            cCPaymentDetailsForExistingCustomer.CardExpirationDate = _ccPaymentDetails.CardExpirationDate;
            // The QR-scan path sends fixed ZIP and name values, while the normal path uses the
            // billing ZIP and the first and last name from the account summary.
            if (_fromScanQrCode)
            {
                cCPaymentDetailsForExistingCustomer.ZipCode = "00000";
                cCPaymentDetailsForExistingCustomer.NameOnCard = "UNKNOWN";
            }
            else
            {
                cCPaymentDetailsForExistingCustomer.ZipCode = CurrentCustomerInfo.AccountSummary.BillingPostalCode;
                cCPaymentDetailsForExistingCustomer.NameOnCard = CurrentCustomerInfo.AccountSummary.FirstName + " " + CurrentCustomerInfo.AccountSummary.LastName;
            }

            BaseApiResponse _baseApiResponse = null;

            #region Tokenize Card
            PayeezyGateway payeezyGateway;
            // Uses the sandbox gateway when BASEURL contains "test" or "tst" in any letter case,
            // and production otherwise; each credential is decrypted just before use.
            if (Constants.BASEURL.Contains("test", StringComparison.InvariantCultureIgnoreCase) || Constants.BASEURL.Contains("tst", StringComparison.InvariantCultureIgnoreCase))
            {
                payeezyGateway = new PayeezyGateway(
                    SimpleEncryption.SimpleDecrypt(Constants.TOKENIZE_SANDBOX_APIKEY),
                    SimpleEncryption.SimpleDecrypt(Constants.TOKENIZE_SANDBOX_APISECRET),
                    SimpleEncryption.SimpleDecrypt(Constants.TOKENIZE_SANDBOX_TOKEN),
                    PayeezyEnvironment.DevelopmentSandbox);
            }
            else
            {
                payeezyGateway = new PayeezyGateway(
                   SimpleEncryption.SimpleDecrypt(Constants.TOKENIZE_PROD_APIKEY),
                   SimpleEncryption.SimpleDecrypt(Constants.TOKENIZE_PROD_APISECRET),
                   SimpleEncryption.SimpleDecrypt(Constants.TOKENIZE_PROD_TOKEN),
                   PayeezyEnvironment.Production);
            }

            // Tokenization is a synchronous call, made on this background thread.
            TokenResponse payeezyResponse = payeezyGateway.TokenizeCard(cCPaymentDetailsForExistingCustomer.CardNumber,
                                                UtilityService.GetCreditCardName(CheckCardType(cCPaymentDetailsForExistingCustomer.CardNumber?? "")),
                                                cCPaymentDetailsForExistingCustomer.CardExpirationDate,
                                                cCPaymentDetailsForExistingCustomer.NameOnCard);
            
            // Only a non-blank token value replaces the card number. From here on CardNumber holds
            // the token, which is why IsToken is set below.
            if(!String.IsNullOrWhiteSpace(payeezyResponse?.token?.value))
            {
                cCPaymentDetailsForExistingCustomer.CardNumber = payeezyResponse?.token.value;
            }
            else
            {
                // The event records the name on card, the gateway status and the device
                // description.
                syberia.Helpers.Helpers.TrackEvent("TokenizeCard", "OnUpdate - " + cCPaymentDetailsForExistingCustomer.NameOnCard + "|" + payeezyResponse.status + "|" + UserDeviceInfo, syberia.Model.AnalyticType.Event);
                RunOnUiThread(() => Toast.MakeText(this, "Payment Tokenization failed. Please try later", ToastLength.Long).Show());
                AndHUD.Shared.Dismiss(this);
                return false;
            }

            cCPaymentDetailsForExistingCustomer.IsToken = true;
            #endregion


            // On success in the QR path a modal dialog is shown, and its OK button
            // (OnSuccessResponseClicked) sets the result and finishes. The shared success block
            // below does nothing for this path unless FromAlert is also set.
            if (_fromScanQrCode)
            {
                try
                {
                    _baseApiResponse = await access.ModifyReservationPaymentInfoAsync(cCPaymentDetailsForExistingCustomer);
                }
                catch
                {
                    // The rethrown exception reaches the Task.Run handler in
                    // OnOptionsItemSelected: MaintenanceException opens the maintenance screen,
                    // and any other error shows "Update failed".
                    throw;
                }
                if (_baseApiResponse != null)
                {
                    if (_baseApiResponse.IsSuccessful)
                    {
                        RunOnUiThread(() =>
                        {
                            VtpAlertDialog.ShowModalMessage(this, StringConstants.UpdateInfo, StringConstants.GoToVmToScan, "Ok", OnSuccessResponseClicked);
                        });
                    }
                }
            }
            else
            {
                try
                {
                    // This call is synchronous, unlike the reservation call above.
                    _baseApiResponse = access.UpdateCardDetails(cCPaymentDetailsForExistingCustomer);
                }
                catch
                {
                    throw;
                }
            }

            // The overlay is dismissed before the result is handled, so the success dialog and
            // failure toasts show without it.
            AndHUD.Shared.Dismiss(this);
            if (_baseApiResponse != null && _baseApiResponse.IsSuccessful)
            {
                    // An alert-launched screen returns Ok to the alerts flow and finishes without
                    // touching the cached account summary.
                    if (_fromAlert)
                    {
                        var data = new Intent(this, typeof(AlertsActivity));
                        SetResult(Result.Ok, data);
                        Finish();
                        return true;
                    }
                    // Updates the cached summary so the account page shows the new card, then
                    // saves it as JSON under "CurrentCustomerSummary".
                    if (!_fromScanQrCode)
                    {
                        var enteredCardNumber = CCNumberEditText.Text;
                        // The last four digits come from the typed number, because CardNumber in
                        // the request now holds the token.
                        CurrentCustomerInfo.AccountSummary.CreditCardNumber = "************" + enteredCardNumber.Substring(enteredCardNumber.Length - 4);
                        CurrentCustomerInfo.AccountSummary.CreditCardType = cCPaymentDetailsForExistingCustomer.CardType;
                        int month = Convert.ToInt32(ExpMonthEditText.Text);
                        int year = Convert.ToInt32(ExpYearEditText.Text);
                        // Same last-day-of-month rule as OnResume: month 2 and year 2026 give 28
                        // Feb 2026.
                        CurrentCustomerInfo.AccountSummary.CreditCardExpiration = new DateTime(year, month, DateTime.DaysInMonth(year, month));
                        RealmWrapper.SaveData("CurrentCustomerSummary", JsonConvert.SerializeObject(CurrentCustomerInfo.AccountSummary));
                        var data = new Intent(this, typeof(BottomNavActivity));

                        // return ok and carry data.
                        data.PutExtra("ToFragment", Resource.Id.account_page);
                        data.PutExtra("ToFragmentmessage", "Updated Successfully");
                        SetResult(Result.Ok, data);
                        Finish();
                        
                    }
                
            }
            else
            {
                // A null response gets a generic toast and returns false.
                if (_baseApiResponse == null)
                {
                    RunOnUiThread(() => Toast.MakeText(this, "Update failed", ToastLength.Short).Show());
                    return false;
                }
                // A failed response shows the server's message, or a default one, yet the method
                // still returns true.
                RunOnUiThread(() => Toast.MakeText(this, _baseApiResponse.Message ?? $"Failed to update", ToastLength.Short).Show());
            }

            return true;

        }

        (bool, string) AllDataEntered()
        {
            // Returns (true, "") when all three checks pass.
            var isValidData = true;
            var errorMsg = string.Empty;

            // Checks are exclusive, so only one message is returned; a bad year is reported with
            // the expired-card message.
            if (string.IsNullOrEmpty(CCNumberEditText.Text) || !CCNumberEditText.Text.IsValidCC())
            {
                errorMsg = StringConstants.FailedCCValidation;
                isValidData = false;
            }
            else if (string.IsNullOrEmpty(ExpMonthEditText.Text) || !ExpMonthEditText.Text.IsValidCCMonth())
            {
                errorMsg = StringConstants.FailedCCMonthValidation;
                isValidData = false;
            }
            else if (string.IsNullOrEmpty(ExpYearEditText.Text) || !ExpYearEditText.Text.IsValidCCYear())
            {
                errorMsg = StringConstants.CCExpired;
                isValidData = false;
            }

            return (isValidData, errorMsg);
        }

        void OnSuccessResponseClicked(object sender, DialogClickEventArgs e)
        {
            var data = new Intent();
            // The caller receives Ok with this flag set to false.
            data.PutExtra("CheckForAssaignedTransponder", false);
            SetResult(Result.Ok, data);
            AndHUD.Shared.Dismiss(this);
            Finish();
        }

        private void OnExpYearFocusChange(object sender, View.FocusChangeEventArgs e)
        {

            // Focus opens the year picker instead of the keyboard. Clearing focus at once lets the
            // next tap raise focus again and reopen the picker.
            if (e.HasFocus)
            {
                yearPicker.Show(SupportFragmentManager, "yearpicker");
                ExpYearEditText.ClearFocus();
            }
            else
            {
                // Losing focus resets the field to its normal background and label colour.
                ExpYearEditText.SetBackgroundResource(Resource.Drawable.et_bg);
                ExpYearText.SetTextColor(Color.Black);
            }
        }

        private void OnYearChanged(object sender, int e)
        {
            // The field shows the chosen year even when the month is cleared below.
            ExpYearEditText.Text = e.ToString();
            if (string.IsNullOrEmpty(ExpMonthEditText.Text))
                return;

            // The check uses the month stored in _ccPaymentDetails, not the text. For example, if
            // it is now March 2025, the stored month is 2 and 2025 is picked, the month field is
            // cleared and the date and button are left unchanged.
            if (e <= DateTime.Now.Year)
            {
                if (_ccPaymentDetails.CardExpirationDate.Month <= DateTime.Now.Month)
                {
                    ExpMonthEditText.Text = String.Empty;
                    return;
                }
            }
            // Sets the last day of the chosen month, e.g. year 2026 with month "11" gives 30 Nov
            // 2026.
            _ccPaymentDetails.CardExpirationDate = new DateTime(e, int.Parse(ExpMonthEditText.Text), DateTime.DaysInMonth(e, int.Parse(ExpMonthEditText.Text)));
            this.IsDataChanged();
        }

        private void OnExpMonthFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Opens the month picker in the same way as the year field, clearing focus so the next
            // tap reopens it.
            if (e.HasFocus)
            {
                monthPicker.Show(SupportFragmentManager, "monthpicker");
                ExpMonthEditText.ClearFocus();
            }
        }

        private void OnMonthChanged(object sender, int e)
        {
            ExpMonthEditText.Text = e.ToString();
            // With no year chosen yet the month is only shown, and the stored expiry and button
            // state stay as they are.
            if (string.IsNullOrEmpty(ExpYearEditText.Text))
                return;

            // A month that is not after the current month is refused, with a hint, when the chosen
            // expiry year is not after the current year.
            if (e <= DateTime.Now.Month)
            {
                if(int.Parse(ExpYearEditText.Text) <= DateTime.Now.Year)
                {
                    ExpMonthEditText.Text = String.Empty;
                    Toast.MakeText(this, StringConstants.SuggestCCMonth, ToastLength.Short).Show();
                    return;
                }
            }
            // Same last-day rule: year "2026" with month 2 gives 28 Feb 2026.
            _ccPaymentDetails.CardExpirationDate = new DateTime(int.Parse(ExpYearEditText.Text), e, DateTime.DaysInMonth(int.Parse(ExpYearEditText.Text), e));

            this.IsDataChanged();

        }

        private void OnCcNumberTextChange(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Runs on every keystroke, so the card icon and the Update button follow the text as
            // it is typed.
            var ccType = CheckCardType(CCNumberEditText.Text ?? "");
            SetCreditCardImage(ccType);
            this.IsDataChanged();
        }

        /// <summary>
        /// This maps the service's card codes to CardType. Any other code, including null, gives
        /// None.
        /// </summary>
        private CardType GetCreditCardType(string creditCardType)
        {
            // No case matches null, so a null code leaves None.
            CardType type = CardType.None;
            switch (creditCardType)
            {
                case "DISC":
                    type = CardType.Discover;
                    break;
                case "VISA":
                    type = CardType.Visa;
                    break;
                case "AMEX":
                    type = CardType.AmericanExpress;
                    break;
                case "MC":
                    type = CardType.MasterCard;
                    break;
            }
            return type;
        }

        private void SetCreditCardImage(CardType cardType)
        {
            // Each case sets the icon, records its drawable id and stores a display name; None
            // falls back to the generic card icon.
            switch (cardType)
            {
                case CardType.Visa:
                    this.CardTypeImageView.SetBackgroundResource(Resource.Drawable.visa_icon1);
                    creditCardTypeResourceId = Resource.Drawable.visa_icon1;
                    _ccPaymentDetails.CardType = "Visa";
                    break;
                case CardType.MasterCard:
                    this.CardTypeImageView.SetBackgroundResource(Resource.Drawable.mastercard1);
                    creditCardTypeResourceId = Resource.Drawable.mastercard1;
                    _ccPaymentDetails.CardType = "MasterCard";
                    break;
                case CardType.Discover:
                    this.CardTypeImageView.SetBackgroundResource(Resource.Drawable.discover1);
                    creditCardTypeResourceId = Resource.Drawable.discover1;
                    _ccPaymentDetails.CardType = "Discover";
                    break;
                case CardType.AmericanExpress:
                    this.CardTypeImageView.SetBackgroundResource(Resource.Drawable.amex_icon);
                    creditCardTypeResourceId = Resource.Drawable.amex_icon;
                    _ccPaymentDetails.CardType = "AmercanExpress";
                    break;
                case CardType.None:
                    this.CardTypeImageView.SetBackgroundResource(Resource.Drawable.cc);
                    creditCardTypeResourceId = Resource.Drawable.cc;
                    _ccPaymentDetails.CardType = "None";
                    break;
                default:
                    break;
            }
        }

        private CardType CheckCardType(string CCNumber)
        {
            // Returns the key of the first entry in Constants.CreditCardRegex whose pattern
            // matches, so entry order decides ties; First throws InvalidOperationException if none
            // match.
            return Constants.CreditCardRegex
            .Where(s => Regex.IsMatch(CCNumber, s.Value))
            .Select(s => s.Key)
            .First();
        }

        private void OnCcNumberFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // An empty field gets the focused style when it gains focus. A field that gains focus
            // while holding text falls through to the normal style.
            if (e.HasFocus && String.IsNullOrEmpty(this.CCNumberEditText.Text))
            {
                this.CCNumberEditText.SetBackgroundResource(Resource.Drawable.et_focused_bg);
                this.CCNumberText.SetTextColor(Color.Blue);
                return;
            }

            // On losing focus an invalid number shows the error icon, the error background and a
            // red label.
            if (!e.HasFocus && !CCNumberEditText.Text.IsValidCC())
            {
                this.CCNumberEditText.SetError(StringConstants.FailedCCValidation, _iconError);
                this.CCNumberEditText.SetBackgroundResource(Resource.Drawable.et_error_bg);
                this.CCNumberText.SetTextColor(Color.Red);
            }
            else
            {
                this.CCNumberEditText.SetBackgroundResource(Resource.Drawable.et_bg);
                this.CCNumberText.SetTextColor(Color.Black);
            }


        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Up navigation asks the caller to show the account page, with Canceled for alert
                // launches and Ok otherwise.
                case Android.Resource.Id.Home:
                    var data = new Intent();
                    data.PutExtra("ToFragment", Resource.Id.account_page);

                    if (_fromAlert)
                        SetResult(Result.Canceled, data);
                    else
                        SetResult(Result.Ok, data);
                    Finish();
                    break;
                case Resource.Id.action_update:
                    // When offline it returns false before the overlay is shown.
                    if (!NetworkConnectivity.IsOnline(this))
                    {
                        return false;
                    }
                    // The loading overlay stays up until OnUpdate, the success dialog or a failure
                    // below dismisses it.
                    AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, MaskType.Black, null, null, true);
                    // Nobody awaits the task, so a failure of the update is handled inside it.
                    Task.Run(async () =>
                    {
                        try
                        {
                            // The returned bool is ignored; outcomes reach the user only through
                            // toasts, the dialog or the activity finishing.
                            await OnUpdate();
                        }
                        catch (MaintenanceException)
                        {
                            // Shown on the UI thread because this handler runs on a background
                            // thread.
                            RunOnUiThread(() => ShowMaintenanceActivity(true));
                        }
                        catch
                        {
                            RunOnUiThread(() =>
                            {
                                // Dismisses the overlay that OnUpdate had no chance to dismiss
                                // before the exception.
                                AndHUD.Shared.Dismiss(this);
                                Toast.MakeText(this, "Update failed", ToastLength.Short).Show();
                            });
                        }
                    });
                    break;
                default:
                    return base.OnOptionsItemSelected(item);
            }
            return true;
        }

        public bool IsDataChanged()
        {
            bool enableUpdate;
            if (CurrentCustomerInfo.AccountSummary != null)
            {
                string expMonth = CurrentCustomerInfo.AccountSummary.CreditCardExpiration.ToString("MM");
                string expYear = CurrentCustomerInfo.AccountSummary.CreditCardExpiration.ToString("yyyy");
                // Typing a new number only counts as a change at 15 (Amex) or 16 digits with no
                // asterisk, which rules out the masked text filled in by OnResume. Any change to
                // the month or year text also enables the update.
                enableUpdate = ((CCNumberEditText.Text.Length >= 15 && CurrentCustomerInfo.AccountSummary.CreditCardNumber != CCNumberEditText.Text && !CCNumberEditText.Text.Contains("*")) ||
                                 expMonth != ExpMonthEditText.Text ||
                                 expYear != ExpYearEditText.Text);
            }
            else if (CCNumberEditText.Text.IsValidCC() && !string.IsNullOrEmpty(ExpMonthEditText.Text) && !string.IsNullOrEmpty(ExpYearEditText.Text))
            {
                enableUpdate = true;
            }
            else
            {
                enableUpdate = false;
            }
            EnableUpdate(enableUpdate);
            return true;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.appbar_save_menu, menu);
            // The first menu item is taken as the Update action and starts disabled until
            // IsDataChanged enables it.
            _updateMenuItem = menu.GetItem(0);
            EnableUpdate(false);
            return true;
        }

        private void EnableUpdate(bool enable)
        {
            // Calls made before the menu exists change nothing.
            if (_updateMenuItem != null)
                _updateMenuItem.SetEnabled(enable);
        }
    }
}
