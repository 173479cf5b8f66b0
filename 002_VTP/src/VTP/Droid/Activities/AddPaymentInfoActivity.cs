/*
 * Collects a credit card number and expiry date, tokenizes the number through PayeezyGateway and
 * sends the result to the backend in one of two modes. Opened without the FromConfirmation flag,
 * the submit button validates the input and stores the card on the shared CurrentCustomer. It then
 * tokenizes the card, creates a trip reservation account for that customer and moves on to
 * LocateVmActivity. Opened with the flag, the screen shows the saved card masked and offers an
 * update menu item, which tokenizes the new card, modifies the reservation's payment info and
 * closes the screen. The expiry pickers write into _ccPaymentDetails, text and picker changes
 * recompute whether the update item is enabled, and IsRequestProcessing stops a second request
 * from starting while one runs.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using CommonServiceLocator;
using syberia.Droid.ApiAccessor;
using syberia.Model;
using syberia.Utility;
using syberia.ViewModel;
using syberia.Helpers;
using VTP.Droid.Extensions;
using VTP.Droid.Fragments;
using VTP.Droid.Models;
using VTP.Droid.Utilities;
using VTP.Droid.ViewModels;
using VTP.Helpers;
using VTP.Model;
using VTP.ViewModels;
using XamarinData.Models.Customer;
using syberia.Model.Request;
using syberia.Model.Response;
using System.Timers;
using VTP.Droid.ApiAccessor.Exceptions;
using VTPTokenization.Gateway;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Locks the screen to portrait; the label is empty because OnCreate sets the toolbar title in
    /// code for each mode.
    /// </summary>
    [Activity(Label = "", MainLauncher = false, Theme = "@style/AppTheme",ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AddPaymentInfoActivity : BaseActivity
    {
        private TextView _ccNumberText;
        private TextView _expMonthText;
        private TextView _expYearText;
        private TextView _paymentInfoText;
        private TextView _enterCCInfoText;
        private TextView _noChargeTillPickUpText;
        private TextView _enterCCInfo;

        private EditText _ccNumberEditText;
        private EditText _expMonthEditText;
        private EditText _expYearEditText;
        private CheckBox _userAgreementCheckBox;
        private ImageView _cardTypeImageView;
        private Button _submitButton;
        private Drawable _iconError;
        /// <summary>
        /// True in update mode. It is read from the intent extra on a first create and from saved
        /// state after recreation, and it decides which title, views and menu appear.
        /// </summary>
        private bool _fromConfirmation;
        private int creditCardTypeResourceId;
        private YearPicker yearPicker;
        private MonthPicker monthPicker;
        /// <summary>
        /// The card being entered. The pickers fill its expiry date, and validation fills its
        /// number and type and hands this same instance to the customer. Tokenization later
        /// replaces its number with the token.
        /// </summary>
        private CCPaymentDetails _ccPaymentDetails = new CCPaymentDetails();
        private CCPaymentDetails _oldCCPaymentDetails = new CCPaymentDetails();
        /// <summary>
        /// Used for both the reservation call in the submit path and the payment update call in
        /// update mode.
        /// </summary>
        private DroidDataAccess dataAccess = new DroidDataAccess();
        /// <summary>
        /// Pipe-separated manufacturer, device name, model, idiom and OS version, appended to the
        /// analytics event sent when tokenization fails.
        /// </summary>
        string UserDeviceInfo => $"{Xamarin.Essentials.DeviceInfo.Manufacturer}|{Xamarin.Essentials.DeviceInfo.Name}|{Xamarin.Essentials.DeviceInfo.Model}|{Xamarin.Essentials.DeviceInfo.Idiom}|{Xamarin.Essentials.DeviceInfo.VersionString}";
        private CurrentCustomer _vm;
        /// <summary>
        /// Read by OnPrepareOptionsMenu to enable the update item. It starts false, so the item
        /// stays disabled until EnableOptionsMenu finds every field filled and the number valid.
        /// </summary>
        private bool _enableUpdateOption = false;
        /// <summary>
        /// Sent as the cardholder name with tokenization and the payment update in update mode, and
        /// logged on tokenization failure. It keeps "UNKNOWN" unless OnResume finds a saved name.
        /// </summary>
        string _nameOnCard = "UNKNOWN";
        /// <summary>
        /// Resolved from the service locator on first use and cached, so every later access sees
        /// the same customer object that the validation and reservation steps change.
        /// </summary>
        public CurrentCustomer CurrentCustomerInfo =>
            _vm ?? (_vm = ServiceLocator.Current.GetInstance<CurrentCustomer>());

        /// <summary>
        /// This and the following view properties look up their view once and cache it.
        /// FindViewById returns null before SetContentView in OnCreate has inflated the layout, so
        /// they must not be read earlier.
        /// </summary>
        public TextView EnterCCInfo => _enterCCInfo ?? (_enterCCInfo = FindViewById<TextView>(Resource.Id.ccInfoEditText));


        public TextView PaymentInfoText => _paymentInfoText ??
                                         (_paymentInfoText = FindViewById<TextView>(Resource.Id.paymentInfoText));

        public TextView EnterCCInfoText => _enterCCInfoText ??
                                         (_enterCCInfoText = FindViewById<TextView>(Resource.Id.enterCCInfoText));

        public TextView NoChargeTillPickUpText => _noChargeTillPickUpText ??
                                          (_noChargeTillPickUpText = FindViewById<TextView>(Resource.Id.noChargeTillPickUpText));

        public TextView CCNumberText => _ccNumberText ??
                                        (_ccNumberText = FindViewById<TextView>(Resource.Id.ccNumberText));

        public TextView ExpMonthText => _expMonthText ??
                                        (_expMonthText = FindViewById<TextView>(Resource.Id.ccMonthText));

        public TextView ExpYearText => _expYearText ??
                                       (_expYearText = FindViewById<TextView>(Resource.Id.ccYearText));

        public EditText ExpMonthEditText => _expMonthEditText ??
                                            (_expMonthEditText = FindViewById<EditText>(Resource.Id.expMonthEditText));

        public EditText ExpYearEditText => _expYearEditText ??
                                           (_expYearEditText = FindViewById<EditText>(Resource.Id.expYearEditText));

        public EditText CCNumberEditText => _ccNumberEditText ??
                                            (_ccNumberEditText = FindViewById<EditText>(Resource.Id.ccNumberEditText));

        public ImageView CardTypeImageView => _cardTypeImageView ??
                                              (_cardTypeImageView = FindViewById<ImageView>(Resource.Id.cardType));

        public Button SubmitButton =>
            _submitButton ?? (_submitButton = FindViewById<Button>(Resource.Id.submitButton));

        public CheckBox UserAgreementCheckBox =>
            _userAgreementCheckBox ??
            (_userAgreementCheckBox = FindViewById<CheckBox>(Resource.Id.agreementCheckbox));        

        /// <summary>
        /// Inflates the layout, sets up the toolbar with back navigation, picks the mode, prefills
        /// a saved card and wires the handlers. The saved card is written into the field before
        /// TextChanged is subscribed, so the masked text does not run card type detection; its icon
        /// comes from the stored type code instead.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(AddPaymentInfoActivity);
            SetContentView(Resource.Layout.AddPaymentInfoLayout);            
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.ToolBarWithBackNavigation);
            var title = toolbar.FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.title);
            SetSupportActionBar(toolbar);
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }            
            // Saved state is used in preference to the intent, so a recreated activity keeps the
            // mode it had.
            if (savedInstanceState != null)
            {
                _fromConfirmation = savedInstanceState.GetBoolean("FromConfirmation");
            }
            else
            {
                _fromConfirmation = Intent.GetBooleanExtra("FromConfirmation", false);
            }

            // Update mode hides the intro texts and the submit button and shows the update hint,
            // so the only way to send from this mode is the update menu item.
            if (_fromConfirmation)
            {
                title.Text = "Update Payment";
                PaymentInfoText.Visibility = ViewStates.Gone;
                SubmitButton.Visibility = ViewStates.Gone;
                EnterCCInfoText.Visibility = ViewStates.Gone;
                NoChargeTillPickUpText.Visibility = ViewStates.Gone;
                EnterCCInfo.Visibility = ViewStates.Visible;
            }
            else
            {
                title.Text = "Payment Information";
                PaymentInfoText.Visibility = ViewStates.Visible;
                SubmitButton.Visibility = ViewStates.Visible;
                EnterCCInfoText.Visibility = ViewStates.Visible;
                NoChargeTillPickUpText.Visibility = ViewStates.Visible;
                EnterCCInfo.Visibility = ViewStates.Gone;
            }
            VtpLogger.LogInformation(ActivityTag, $"{nameof(OnSubmitButtonClick)}: Value of SignInType is {CurrentCustomerInfo.SignInType}");

            if (CurrentCustomerInfo.PaymentDetails != null)
            {
                _oldCCPaymentDetails = CurrentCustomerInfo.PaymentDetails;
                // Shows the saved card masked. When the field later gains focus,
                // CCNumberEditText_FocusChange clears any text containing "*", so the user types
                // the full number again.
                CCNumberEditText.Text = "**** **** " + CurrentCustomerInfo.PaymentDetails.CardNumber;
                var ccType = CardType.None;
                // Maps the stored type code to an icon. For example, "mc" is upper-cased to "MC"
                // and shows the MasterCard image; an unknown code leaves ccType at None and the
                // layout's default image unchanged.
                switch (CurrentCustomerInfo.PaymentDetails.CardType.ToUpper())
                {
                    case "VISA":
                        ccType = CardType.Visa;
                        break;
                    case "MC":
                        ccType = CardType.MasterCard;
                        break;
                    case "DISC":
                        ccType = CardType.Discover;
                        break;
                    case "AMEX":
                        ccType = CardType.AmericanExpress;
                        break;
                }

                if (ccType != CardType.None)
                {
                    SetCreditCardType(ccType);
                }
            }

            CCNumberEditText.FocusChange += CCNumberEditText_FocusChange;
            CCNumberEditText.TextChanged += OnCreditCardTypeChanged;
            // The month and year fields open pickers when focused instead of taking typed text.
            ExpMonthEditText.FocusChange += ExpMonthEditText_FocusChange;
            ExpYearEditText.FocusChange += ExpYearEditText_FocusChange;

            // SetError draws a custom icon only when the icon's bounds are set, so they are fixed
            // here once, at the drawable's own size.
            _iconError = GetDrawable(Resource.Drawable.icon_error);
            _iconError.SetBounds(0, 0, _iconError.IntrinsicWidth, _iconError.IntrinsicHeight);

            SubmitButton.Click += OnSubmitButtonClick;

            yearPicker = new YearPicker(this);
            monthPicker = new MonthPicker(this);
        }

        /// <summary>
        /// Stores the mode so that OnCreate can restore it after the activity is recreated.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean("FromConfirmation", _fromConfirmation);
            base.OnSaveInstanceState(outState);
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (_fromConfirmation)
            {
                // In update mode, uses the saved name on the card when there is one. Otherwise
                // _nameOnCard keeps its current value.
                if (!string.IsNullOrEmpty(CurrentCustomerInfo.PaymentDetails?.NameOnCard))
                {
                    _nameOnCard = CurrentCustomerInfo.PaymentDetails.NameOnCard;
                }                
            }
        }

        /// <summary>
        /// The update menu is inflated only in update mode. OnPrepareOptionsMenu depends on this
        /// when it reads item 0.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);
            if (_fromConfirmation)
            {
                MenuInflater.Inflate(Resource.Menu.UpdatePaymentOption, menu);
            }
            return true;
        }



        /// <summary>
        /// Runs on every edit of the card number: it detects the type again from the current text,
        /// swaps the icon and rechecks the update item. A null text is matched as "".
        /// </summary>
        private void OnCreditCardTypeChanged(object sender, TextChangedEventArgs e)
        {
            var cardType = CheckCardType(CCNumberEditText.Text ?? "");
            SetCreditCardType(cardType);
            EnableOptionsMenu();
        }

        /// <summary>
        /// Shows the icon for the type. None shows the generic cards image, and any value outside
        /// the five listed cases changes nothing.
        /// </summary>
        private void SetCreditCardType(CardType ccType)
        {
            switch (ccType)
            {
                case CardType.Visa:
                    CardTypeImageView.SetBackgroundResource(Resource.Drawable.cardvisa);
                    creditCardTypeResourceId = Resource.Drawable.cardvisa;
                    break;
                case CardType.MasterCard:
                    CardTypeImageView.SetBackgroundResource(Resource.Drawable.cardmasterCard);
                    creditCardTypeResourceId = Resource.Drawable.cardmasterCard;
                    break;
                case CardType.Discover:
                    CardTypeImageView.SetBackgroundResource(Resource.Drawable.carddiscover);
                    creditCardTypeResourceId = Resource.Drawable.carddiscover;
                    break;
                case CardType.AmericanExpress:
                    CardTypeImageView.SetBackgroundResource(Resource.Drawable.cardamex);
                    creditCardTypeResourceId = Resource.Drawable.cardamex;
                    break;
                case CardType.None:
                    CardTypeImageView.SetBackgroundResource(Resource.Drawable.cardsnew);
                    creditCardTypeResourceId = Resource.Drawable.cardsnew;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Tests the patterns in CreditCardRegex in enumeration order and returns the key of the
        /// first pattern that matches. When patterns overlap, the entry order decides the result.
        /// First throws InvalidOperationException when no pattern matches.
        /// </summary>
        private CardType CheckCardType(string CCNumber)
        {
            return syberia.Helpers.Constants.CreditCardRegex.Where(s => Regex.IsMatch(CCNumber, s.Value))
                               .Select(s => s.Key)
                               .First();
        }

        /// <summary>
        /// Validation shared by the submit and update paths. Every failure dismisses the progress
        /// HUD and clears IsRequestProcessing, so callers only need to return on false. Being
        /// offline fails without a message here. On success, the number and type are stored on
        /// _ccPaymentDetails.
        /// </summary>
        private bool ValidateCustomerInfo()
        {
            if (!NetworkConnectivity.IsOnline(this))
            {
                AndHUD.Shared.Dismiss(this);
                IsRequestProcessing = false;
                return false;
            }
            if (!AllDataEntered())
            {
                AndHUD.Shared.Dismiss(this);
                IsRequestProcessing = false;
                return false;
            }
            // int.Parse is reached only after AllDataEntered has accepted both fields. The date
            // built by CreditCardExpiryDate is compared with today's date, and a card whose date
            // is before today is rejected with the expired message.
            if (DateTime.Now.CreditCardExpiryDate(int.Parse(ExpMonthEditText.Text), int.Parse(ExpYearEditText.Text)) < DateTime.Now.Date)
            {
                AndHUD.Shared.Dismiss(this);
                IsRequestProcessing = false;
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this, StringConstants.CCExpired, ToastLength.Long).Show();
                });
                return false;
            }
            // The raw number is stored here; the submit path later replaces it with the token.
            _ccPaymentDetails.CardNumber = CCNumberEditText.Text;
            var cardType = CheckCardType(_ccPaymentDetails.CardNumber);

            if (cardType == CardType.None)
            {
                AndHUD.Shared.Dismiss(this);
                IsRequestProcessing = false;
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this, StringConstants.FailedCardType, ToastLength.Long).Show();
                });
                return false;
            }

            // CardTypeString must hold a key for every CardType except None, because a None
            // type has already returned above.
            _ccPaymentDetails.CardType = syberia.Helpers.Constants.CardTypeString[cardType];

            // The customer gets this same _ccPaymentDetails instance, which is changed again
            // later: the token once the card is tokenized and the expiry date from the pickers.
            CurrentCustomerInfo.SetCreditCardDetails(_ccPaymentDetails);
            return true;
        }

        /// <summary>
        /// Event handler for submit button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void OnSubmitButtonClick(object sender, EventArgs e)
        {
            // The flag is set before the first await, so a second tap while the HUD is showing
            // returns here.
            if (IsRequestProcessing)
            {
                return;
            }

            IsRequestProcessing = true;
            AndHUD.Shared.Show(this, StringConstants.MakePaymentLoadingMessage);
            
            // On failure, ValidateCustomerInfo has already dismissed the HUD and cleared the flag.
            if (!ValidateCustomerInfo())
            {
                return;
            }
            ReserveAndStartTrip response = null;
            try
            {
                // The environment follows the API base address: an address containing "test" or
                // "tst", in any letter case, uses the sandbox credentials, and every other address
                // uses production. Each credential is passed through SimpleDecrypt before the
                // gateway is built.
                PayeezyGateway payeezyGateway;
                //Using Uat Server and sandbox credentials on Uat environement
                if (syberia.Helpers.Constants.BASEURL.Contains("test", StringComparison.OrdinalIgnoreCase) ||
                        syberia.Helpers.Constants.BASEURL.Contains("tst", StringComparison.OrdinalIgnoreCase))
                {
                    //Sandbox: UAT, QA environment
                    payeezyGateway =
                   new PayeezyGateway(syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_SANDBOX_APIKEY),
                   syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_SANDBOX_APISECRET),
                   syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_SANDBOX_TOKEN),
                   PayeezyEnvironment.Sandbox);
                }
                else
                {
                    //Production:Live environment
                    payeezyGateway =
                     new PayeezyGateway(syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_PROD_APIKEY),
                     syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_PROD_APISECRET),
                     syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_PROD_TOKEN),
                   PayeezyEnvironment.Production);
                }
                // Tokenization and the reservation call run on a thread-pool thread, so UI work
                // inside must go through RunOnUiThread. The card is tokenized with the expiry date
                // set by the pickers and the contact's first and last name joined by a space.
                await Task.Run(async () =>
                {
                    var tokenresponse = payeezyGateway.TokenizeCard(CCNumberEditText.Text, UtilityService.GetCreditCardName(CheckCardType(CCNumberEditText.Text ?? "")),this._ccPaymentDetails.CardExpirationDate, CurrentCustomerInfo.ContactInfoViewModel.FirstName + " " + CurrentCustomerInfo.ContactInfoViewModel.LastName);
                    // The token replaces the card number in _ccPaymentDetails. The customer
                    // already holds that instance, so the reservation request carries the token
                    // and not the number.
                    if (!string.IsNullOrWhiteSpace(tokenresponse?.token?.value))
                    {
                        this._ccPaymentDetails.CardNumber = tokenresponse?.token.value;
                    }
                    else
                    {
                        // Returning from the lambda leaves response null, so after this toast the
                        // check below also shows the generic payment failure message, dismisses
                        // the HUD and clears the flag.
                        AndHUD.Shared.Dismiss(this);
                        syberia.Helpers.Helpers.TrackEvent("TokenizeCard", "OnSubmitButtonClick - " + _nameOnCard + "|" + tokenresponse.status + "|" + UserDeviceInfo, AnalyticType.Error);
                        RunOnUiThread(() =>
                        {
                            Toast.MakeText(this, "Payment Tokenization failed. Please try later", ToastLength.Long).Show();
                        });
                        return;
                    }

                    // Awaited inside the lambda, so response is set before the outer await
                    // completes.
                    response = await dataAccess.CreateTripReservationAccountAsync(CurrentCustomerInfo);
                });
            }
            catch (MaintenanceException)
            {
                // There is no return here: the code falls through to the null response check,
                // which dismisses the HUD and clears the flag.
                ShowMaintenanceActivity(true, null);
            }
            catch (syberia.Droid.ApiAccessor.Exceptions.LoginException)
            {
                RunOnUiThread(() =>
                {
                    AndHUD.Shared.Dismiss(this);
                    Toast.MakeText(this, StringConstants.TryAgainLaterMessage, ToastLength.Short).Show();
                });
                IsRequestProcessing = false;
                return;
            }

            // A failed response shows its own message, while a null response (failed tokenization,
            // maintenance or no reply) shows the generic payment message.
            if (response == null || !response.IsSuccessful)
            {
                RunOnUiThread(() =>
                {
                    var toastText = response != null
                        ? response.Message
                        : StringConstants.UnableToMakePayment;
                    Toast.MakeText(this, toastText, ToastLength.Short).Show();
                });

                AndHUD.Shared.Dismiss(this);
                IsRequestProcessing = false;
                return;
            }

            // Only the short trip id and the trip UUID are kept from the response, stored on the
            // customer.
            var reserveTripDetails = new ReserveTripDetails
            {
                TripId = response.ShortTripId,
                TripUuid = response.TripUuid
            };

            CurrentCustomerInfo.SetReserveTripDetails(reserveTripDetails);
            // The user becomes a Customer only after the reservation succeeds. UpdateCustomerInfo
            // refreshes the session only for this user type.
            CurrentCustomerInfo.CurrentUserType = CurrentUserType.Customer;

            AndHUD.Shared.Dismiss(this);
            IsRequestProcessing = false;

            var intent = new Intent(this, typeof(LocateVmActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Method for checing if all data is entered
        /// </summary>
        /// <returns></returns>
        private bool AllDataEntered()
        {
            // The fields are checked in the order number, month, year. Because of the else-if
            // chain, only the first failing field gets a toast. A failing year shows the expired
            // message, not a format message.
            bool result = true;

            if (string.IsNullOrEmpty(CCNumberEditText.Text) || !CommonValidations.IsValidCC(CCNumberEditText.Text))
            {
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this, StringConstants.FailedCCValidation, ToastLength.Short).Show();
                });
                result = false;
            }
            else if (string.IsNullOrEmpty(ExpMonthEditText.Text) || !CommonValidations.IsValidCCMonth(ExpMonthEditText.Text))
            {
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this, StringConstants.FailedCCMonthValidation, ToastLength.Short).Show();
                });
                result = false;
            }
            else if (string.IsNullOrEmpty(ExpYearEditText.Text) || !CommonValidations.IsValidCCYear(ExpYearEditText.Text))
            {
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this, StringConstants.CCExpired, ToastLength.Short).Show();
                });
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Runs on every start, including when the user comes back to this screen from a later one.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            ViewModelLocator.InitializeNewCustomer();
        }
        /// <summary>
        /// Focusing the year field opens a new picker and clears focus at once, so the next tap
        /// focuses the field again and reopens the picker. Losing focus restores the normal
        /// styling.
        /// </summary>
        private void ExpYearEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                var yearPicker = new YearPicker(this);
                yearPicker.YearChanged += OnYearChanged;
                yearPicker.Show(SupportFragmentManager, "yearpicker");
                ExpYearEditText.ClearFocus();
            }
            else
            {
                ExpYearEditText.SetBackgroundResource(Resource.Drawable.edit_box);
                ExpYearText.SetTextColor(Color.Black);
            }
        }

        /// <summary>
        /// Stores the picked year. If it is the current year or earlier and the stored month is not
        /// after the current one, the month text is cleared so the user picks again: with a current
        /// month of 6, picking the current year while month 4 is stored empties the month field.
        /// The date is rebuilt on the last day of its month, so month 2 in a leap year gives day
        /// 29.
        /// </summary>
        private void OnYearChanged(object sender, int e)
        {
            if (e <= DateTime.Now.Year)
            {
                if (_ccPaymentDetails.CardExpirationDate.Month <= DateTime.Now.Month)
                {
                    ExpMonthEditText.Text = string.Empty;
                }
            }
            _ccPaymentDetails.CardExpirationDate = new DateTime(e, _ccPaymentDetails.CardExpirationDate.Month, DateTime.DaysInMonth(e, _ccPaymentDetails.CardExpirationDate.Month));
            ExpYearEditText.Text = e.ToString();
            EnableOptionsMenu();
        }

        /// <summary>
        /// Works like the year field: a new picker opens on every focus, and clearing focus lets
        /// the next tap reopen it.
        /// </summary>
        private void ExpMonthEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                var monthPicker = new MonthPicker(this);
                monthPicker.MonthChanged += OnMonthChanged;
                monthPicker.Show(SupportFragmentManager, "monthpicker");
                ExpMonthEditText.ClearFocus();
            }
        }

        /// <summary>
        /// A month that is not after the current one is refused while the stored year is not after
        /// the current year: the field is cleared, a toast suggests another month and the date
        /// stays unchanged. Otherwise the date moves to the last day of that month in the stored
        /// year, for example day 30 for month 4. With a current month of 6 and the current year
        /// stored, picking 6 is refused and picking 7 is accepted.
        /// </summary>
        private void OnMonthChanged(object sender, int e)
        {
            if (e <= DateTime.Now.Month)
            {
                if (_ccPaymentDetails.CardExpirationDate.Year <= DateTime.Now.Year)
                {
                    ExpMonthEditText.Text = string.Empty;
                    Toast.MakeText(this, StringConstants.SuggestCCMonth,
                        ToastLength.Short).Show();
                    return;
                }
            }
            _ccPaymentDetails.CardExpirationDate = new DateTime(_ccPaymentDetails.CardExpirationDate.Year, e, DateTime.DaysInMonth(_ccPaymentDetails.CardExpirationDate.Year, e));
            ExpMonthEditText.Text = e.ToString();
            EnableOptionsMenu();
        }

        /// <summary>
        /// Validates if the credit card expiry date is correct
        /// </summary>
        /// <returns></returns>
        private bool ValidateCreditCardExpiry()
        {
            if (yearPicker.SelectedYear < (DateTime.Now.Year) ||
                    (monthPicker.SelectedMonth != 0 &&
                    yearPicker.SelectedYear == (DateTime.Now.Year) &&
                    monthPicker.SelectedMonth < (DateTime.Now.Month)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Enables the update item only when the number, month and year are all filled and the
        /// number passes IsValidCC. InvalidateOptionsMenu makes Android call OnPrepareOptionsMenu
        /// again, which applies the flag.
        /// </summary>
        private void EnableOptionsMenu()
        {
            if (!string.IsNullOrEmpty(CCNumberEditText.Text) && !string.IsNullOrEmpty(ExpMonthEditText.Text) && !string.IsNullOrEmpty(ExpYearEditText.Text) && CommonValidations.IsValidCC(CCNumberEditText.Text))
            {
                _enableUpdateOption = true;
            }
            else
            {
                _enableUpdateOption = false;
            }
            InvalidateOptionsMenu();
        }

        /// <summary>
        /// Update-mode counterpart of the submit handler: it validates, refreshes the session if
        /// needed, tokenizes, sends the new payment info and closes the screen on success. Each
        /// early return clears IsRequestProcessing, either here or inside ValidateCustomerInfo.
        /// </summary>
        public async Task UpdateCustomerInfo()
        {
            if (IsRequestProcessing)
            {
                return;
            }

            IsRequestProcessing = true;

            if (!ValidateCustomerInfo())
            {
                return;
            }
            RunOnUiThread(() =>
            {
                AndHUD.Shared.Show(this, StringConstants.MakePaymentLoadingMessage);
            });

            // The session is refreshed only when the stored LoginGuid differs from the current
            // session and the user is a Customer. Any other exception clears the session guid, so
            // the check below ends the update.
            if (LoginGuid != null && LoginGuid != AppSession.SessionGuid)
            {
                try
                {
                    if (CurrentCustomerInfo.CurrentUserType == CurrentUserType.Customer)
                    {
                        await GetLoginGuid();
                        LoginGuid = AppSession.SessionGuid;
                    }
                }
                catch (MaintenanceException)
                {
                    ShowMaintenanceActivity(false, null);
                }
                catch (Exception)
                {
                    AppSession.SessionGuid = null;
                }
            }

            // The request needs the session guid, so the update stops here with a retry message.
            if (AppSession.SessionGuid == null)
            {
                IsRequestProcessing = false;
                RunOnUiThread(() =>
                {
                    AndHUD.Shared.Dismiss(this);
                    Toast.MakeText(this, StringConstants.TryAgainLaterMessage, ToastLength.Long).Show();
                });
                return;
            }

            // The request starts with the raw number, which is replaced by the token before
            // sending. IsToken then marks it as a token. The expiry comes from the pickers, not
            // from the text fields.
            var paymentDetailsForExistingCustomer = new CCPaymentDetailsForExistingCustomer();
            paymentDetailsForExistingCustomer.Guid = AppSession.SessionGuid;
            paymentDetailsForExistingCustomer.CardNumber = CCNumberEditText.Text;
            var cardType = CheckCardType(CCNumberEditText.Text);
            paymentDetailsForExistingCustomer.CardType = syberia.Helpers.Constants.CardTypeString[cardType];
            paymentDetailsForExistingCustomer.CardExpirationDate = _ccPaymentDetails.CardExpirationDate;
            BaseApiResponse updateCardResponse = null;
            paymentDetailsForExistingCustomer.ZipCode = "00000";
            // Holds the saved name taken in OnResume, or "UNKNOWN".
            paymentDetailsForExistingCustomer.NameOnCard = _nameOnCard;
            AndHUD.Shared.Show(this, StringConstants.MakePaymentLoadingMessage);
            try
            {
                PayeezyGateway payeezyGateway;
                //Using Uat Server and sandbox credentials on Uat environement
                if (syberia.Helpers.Constants.BASEURL.Contains("test", StringComparison.OrdinalIgnoreCase) ||
                        syberia.Helpers.Constants.BASEURL.Contains("tst", StringComparison.OrdinalIgnoreCase))
                {
                    //Sandbox: UAT, QA environment
                    payeezyGateway =
                   new PayeezyGateway(syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_SANDBOX_APIKEY),
                   syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_SANDBOX_APISECRET),
                   syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_SANDBOX_TOKEN),
                   PayeezyEnvironment.Sandbox);
                }
                else
                {
                    //Production:Live environment
                    payeezyGateway =
                     new PayeezyGateway(syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_PROD_APIKEY),
                     syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_PROD_APISECRET),
                     syberia.Helpers.SimpleEncryption.SimpleDecrypt(syberia.Helpers.Constants.TOKENIZE_PROD_TOKEN),
                   PayeezyEnvironment.Production);
                }

                // As in the submit path, tokenization runs off the UI thread; the await comes back
                // to the UI thread, so the toast below is shown directly.
                var tokenresponse = await Task.Run(() => payeezyGateway.TokenizeCard(CCNumberEditText.Text, UtilityService.GetCreditCardName(CheckCardType(CCNumberEditText.Text ?? "")), this._ccPaymentDetails.CardExpirationDate,_nameOnCard ));

                // Unlike the submit path, a failed tokenization returns directly from here, so
                // only the tokenization toast is shown.
                if (!string.IsNullOrWhiteSpace(tokenresponse?.token?.value))
                {
                    paymentDetailsForExistingCustomer.CardNumber = tokenresponse?.token.value;
                }
                else
                {
                    syberia.Helpers.Helpers.TrackEvent("TokenizeCard", _nameOnCard + "|" + tokenresponse.status + "|" + UserDeviceInfo, AnalyticType.Error);
                    Toast.MakeText(this, "Payment Tokenization failed. Please try later", ToastLength.Long).Show();
                    AndHUD.Shared.Dismiss(this);
                    IsRequestProcessing = false;
                    return;
                }
                paymentDetailsForExistingCustomer.IsToken = true;
                // The network call runs on a thread-pool thread and is awaited, so
                // updateCardResponse is set before the check below reads it.
                await Task.Run(async () =>
                {
                    updateCardResponse =
                    await
                        dataAccess.ModifyReservationPaymentInfoAsync(
                            paymentDetailsForExistingCustomer);
                });
            }
            catch (Exception ex)
            {
                Android.Util.Log.Debug("Error from Payeezy Method", ex.Message);
                // Nobody awaits this update, so the exception is only logged: updateCardResponse
                // stays null and the check below ends the update with a message.
            }

            RunOnUiThread(() =>
            {
                DismissProgressBar(this);
            });

            // On failure the screen stays open with the server message or the generic one, and the
            // cleared flag lets the user try again.
            if (updateCardResponse == null || !updateCardResponse.IsSuccessful)
            {
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this, updateCardResponse?.Message ?? StringConstants.UnableToMakePayment, ToastLength.Long).Show();
                });
                IsRequestProcessing = false;
                return;
            }

            RunOnUiThread(() =>
            {
                Toast.MakeText(this, StringConstants.UpdatedSuccessfullyText, ToastLength.Long).Show();
            });

            // On success the screen closes, returning to the screen that opened it.
            IsRequestProcessing = false;
            Finish();
        }


        /// <summary>
        /// The Home button closes the screen. The update call is not awaited, so this handler
        /// returns at once while the update keeps running; the user learns its result only through
        /// toasts and Finish.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }
            else if(item.ItemId == Resource.Id.menu_update)
            {
                UpdateCustomerInfo();
            }

            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Applies _enableUpdateOption to the first menu item, which exists only in update mode.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            if (_fromConfirmation)
            {
                menu.GetItem(0).SetEnabled(_enableUpdateOption);
            }
            return base.OnPrepareOptionsMenu(menu);
        }

        /// <summary>
        /// Gaining focus on an empty field highlights it in blue. Losing focus with a number that
        /// fails IsValidCC shows the error icon and red styling. Every other case restores normal
        /// styling and clears text containing "*", which is how the masked saved card is removed
        /// when the field gains focus. Clearing it fires TextChanged, which updates the icon and
        /// the update item.
        /// </summary>
        private void CCNumberEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus && string.IsNullOrEmpty(CCNumberEditText.Text))
            {
                CCNumberEditText.SetBackgroundResource(Resource.Drawable.focused_edit_box);
                CCNumberText.SetTextColor(Color.Blue);
            }
            else if (!e.HasFocus && !CommonValidations.IsValidCC(CCNumberEditText.Text))
            {
                CCNumberEditText.SetError(StringConstants.FailedCCValidation, _iconError);
                CCNumberEditText.SetBackgroundResource(Resource.Drawable.edit_box_red);
                CCNumberText.SetTextColor(Color.Red);
            }
            else
            {
                if (CCNumberEditText.Text.Contains("*"))
                {
                    CCNumberEditText.Text = string.Empty;
                }
                CCNumberEditText.SetBackgroundResource(Resource.Drawable.edit_box);
                CCNumberText.SetTextColor(Color.Black);
            }
        }
    }
}
