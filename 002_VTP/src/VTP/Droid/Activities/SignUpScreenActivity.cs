/*
 * Runs a sign-up screen where a new customer enters first name, last name and email, either by
 * typing or by taking them from a Google OpenID Connect login, then accepts a user agreement and
 * continues. The Google login goes through OidcClient in a Chrome Custom Tab. Its result is kept
 * in a static field, and the activity relaunches itself so that OnNewIntent copies the claims into
 * the fields. OnResume then asks the backend whether that social account already exists. An
 * existing account is offered a login, which may check enrollment trip status. A new account has
 * its details stored on the shared CurrentCustomer through SetAccountDetails and moves on to
 * contact, payment or password screens. _signUpType and _socialId are the state these steps share,
 * and ClearLoginDetails resets both.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using CommonServiceLocator;
using Xamarin.Essentials;
using syberia.Model;
using VTP.Model;
using VTP.Droid.Models;
using Android.App;
using IdentityModel.OidcClient;
using Android.Graphics;
using Android.Graphics.Drawables;
using syberia.Helpers;
using VTP.Droid.ApiAccessor.Exceptions;
using syberia.Core.ApiAccessor.Exceptions;
using syberia.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Utilities;
using VTP.Droid.ApiAccessor;
using VTP.Droid.Extensions;
using VTP.ViewModels;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// SingleTop matters here: when SignInWithGoogleButton_Click starts this same activity while it
    /// is on top, Android delivers OnNewIntent to the existing instance instead of creating a new
    /// one, so the fields and state survive the round trip.
    /// </summary>
    [Activity(Label = "", MainLauncher = false, LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SignUpScreenActivity : BaseActivity, IGoogleAuthenticationDelegate
    {
        private DroidDataAccess _dataAccess = new DroidDataAccess();
        /// <summary>
        /// Stays Manual until a Google login succeeds. It picks the next screen in
        /// OnSignUpContinueButton, gates the account check in OnResume and is copied into the
        /// account view model.
        /// </summary>
        SignUpType _signUpType = SignUpType.Manual;
        /// <summary>
        /// Backend sign-in client used for the social account availability check and for the social
        /// login. Its session guid is cleared on every OnResume.
        /// </summary>
        VTP.Droid.Models.VtpSignIn _zenderoSignIn = new VtpSignIn();
        /// <summary>
        /// OIDC authority for Google login. The environment variable overrides the default Google
        /// accounts address.
        /// </summary>
        string _authority = Environment.GetEnvironmentVariable("VTP_GOOGLE_AUTH_URL") ?? "https://accounts.google.com";

        #region COMPONENTS
        private Button _signInWithGoogleButton;
        /// <summary>
        /// Each component property looks up its view once and caches it. They are valid only after
        /// SetContentView in OnCreate has run.
        /// </summary>
        public Button SignInWithGoogleButton => _signInWithGoogleButton ?? (_signInWithGoogleButton = FindViewById<Button>(Resource.Id.GoogleSignInButton));

        private Button _signUpContinueButton;
        public Button SignUpContinueButton => _signUpContinueButton ?? (_signUpContinueButton = FindViewById<Button>(Resource.Id.SignUpContinueButton));

        private EditText _firstNameEditText;
        public EditText FirstNameEditText => _firstNameEditText ?? (_firstNameEditText = FindViewById<EditText>(Resource.Id.FirstNameEditText));

        private TextView _firstNameText;
        public TextView FirstNameText => _firstNameText ?? (_firstNameText = FindViewById<TextView>(Resource.Id.FirstNameText));

        private EditText _lastNameEditText;
        public EditText LastNameEditText => _lastNameEditText ?? (_lastNameEditText = FindViewById<EditText>(Resource.Id.LastNameEditText));

        private TextView _lastNameText;
        public TextView LastNameText => _lastNameText ?? (_lastNameText = FindViewById<TextView>(Resource.Id.LastNameText));

        private EditText _emailEditText;
        public EditText EmailEditText => _emailEditText ?? (_emailEditText = FindViewById<EditText>(Resource.Id.EmailEditText));

        private TextView _emailText;
        public TextView EmailText => _emailText ?? (_emailText = FindViewById<TextView>(Resource.Id.EmailText));

        private TextView _syberiaUserAgreementLink;
        public TextView SyberiaUserAgreementLink => _syberiaUserAgreementLink ?? (_syberiaUserAgreementLink = FindViewById<TextView>(Resource.Id.SyberiaUserAgreementLink));

        private CheckBox _userAgreementCheckBox;
        public CheckBox UserAgreementCheckBox => _userAgreementCheckBox ?? (_userAgreementCheckBox = FindViewById<CheckBox>(Resource.Id.UserAgreementCheckBox));
        #endregion COMPONENTS
        /// <summary>
        /// Set in OnCreate and cleared in OnDestroy. Being static, only one instance is held across
        /// activity instances.
        /// </summary>
        public static GoogleAuthenticator Auth;
        /// <summary>
        /// Request code for ContactInfoScreenActivity. OnActivityResult acts only on this code.
        /// </summary>
        public const int REQUEST_SIGNUP = 100;

        VTP.Model.CurrentCustomer _vm;
        /// <summary>
        /// Lazily resolves the shared customer model from the service locator. Sign-in type, the
        /// earlier customer search result and the new account details are carried to later screens
        /// through it.
        /// </summary>
        public VTP.Model.CurrentCustomer CurrentCustomerInfo
        {
            get
            {
                if (_vm == null)
                    _vm = ServiceLocator.Current.GetInstance<VTP.Model.CurrentCustomer>();
                return _vm;
            }
            set
            {
                _vm = value;
            }
        }

        private VTP.Droid.Models.GoogleProfile _googleProfile;

        private Drawable _iconError;
        /// <summary>
        /// Static so the login result outlives the relaunch of this activity. ShowResults and
        /// OnResume read it, but OnResume acts only when _signUpType is also Social, so a stale
        /// result alone does not repeat the account check.
        /// </summary>
        private static LoginResult _result;
        private OidcClientOptions _options;
        /// <summary>
        /// The Google "sub" claim. It is sent with the email for the availability check and the
        /// social login, and ClearLoginDetails nulls it.
        /// </summary>
        private string _socialId;

        /// <summary>
        /// Builds the screen, wires every handler, prepares the OIDC options and prefills the
        /// fields from an earlier successful customer search.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            ActivityTag = nameof(SignUpScreenActivity);

            SetContentView(Resource.Layout.maui_sign_up_screen);

            var toolBar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            var title = toolBar.FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.toolbar_title);
            title.Text = "Create Reservation";

            SetSupportActionBar(toolBar);
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            this._signUpType = SignUpType.Manual;
            // Starts as Google. Every successful social path later overwrites it with Social
            // before leaving the screen.
            this.CurrentCustomerInfo.SignInType = SignInType.Google;

            //SOCIAL AUTHENTICATION
            Auth = new GoogleAuthenticator("YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com",
                                         "email profile",
                                         "com.companyname.xamarinauthdemoandroid:/oauth2redirect", this);

            SignInWithGoogleButton.Click += SignInWithGoogleButton_Click;

            SyberiaUserAgreementLink.MovementMethod = LinkMovementMethod.Instance;

            FirstNameEditText.FocusChange += FirstNameEditText_FocusChange;
            LastNameEditText.FocusChange += LastNameEditText_FocusChange;
            EmailEditText.FocusChange += EmailEditText_FocusChange;

            UserAgreementCheckBox.CheckedChange += OnUserAgreementCheckBoxClick;

            // Android's SetError with a drawable needs the icon's bounds already set, so they are
            // fixed once here at the drawable's natural size for the three focus handlers.
            _iconError = GetDrawable(Resource.Drawable.iconerror);
            _iconError.SetBounds(0, 0, _iconError.IntrinsicWidth, _iconError.IntrinsicHeight);

            SignUpContinueButton.Click += OnSignUpContinueButton;
            // Client id and redirect URI come from the constants through SimpleDecrypt. An
            // environment variable can override the redirect.
            _options = new OidcClientOptions
            {
                Authority = this._authority,
                ClientId = SimpleEncryption.SimpleDecrypt(Constants.CLIENTID),
                Scope = "openid profile email",
                RedirectUri = Environment.GetEnvironmentVariable("VTP_GOOGLE_REDIRECT_URI") ?? SimpleEncryption.SimpleDecrypt(Constants.REDIRECTURI),
                ResponseMode = OidcClientOptions.AuthorizeResponseMode.Redirect,
                Browser = new ChromeCustomTabsBrowser(this),
            };

            // IdentityModel's discovery policy by default rejects endpoints outside the
            // authority's host. Google serves token, userinfo and key endpoints from these other
            // hosts, so they are allowed explicitly.
            _options.Policy.Discovery.AdditionalEndpointBaseAddresses.Add("https://oauth2.googleapis.com");
            _options.Policy.Discovery.AdditionalEndpointBaseAddresses.Add("https://openidconnect.googleapis.com");
            _options.Policy.Discovery.AdditionalEndpointBaseAddresses.Add("https://www.googleapis.com");

            // When the customer was already found by a successful search, the form starts filled
            // with that customer's email and names.
            if (CurrentCustomerInfo.SearchCustomerResponse != null && CurrentCustomerInfo.SearchCustomerResponse.IsSuccessful)
            {
                var priorCustomer = CurrentCustomerInfo.SearchCustomerResponse.VTPPriorCustomer;
                EmailEditText.Text = priorCustomer.Email;
                FirstNameEditText.Text = priorCustomer.FirstName;
                LastNameEditText.Text = priorCustomer.LastName;
            }
        }

        /// <summary>
        /// Called from OnNewIntent after the relaunch. On a successful result it switches to Social
        /// and copies given_name, family_name, email and sub into the fields and _socialId. Other
        /// claim types are ignored, and a repeated claim type keeps its last value.
        /// </summary>
        private void ShowResults()
        {
            if (_result != null && !_result.IsError)
            {
                _signUpType = SignUpType.Social;

                foreach (var claim in _result.User.Claims)
                {
                    if (claim.Type == "given_name")
                    {
                        FirstNameEditText.Text = claim.Value;
                    }
                    else if (claim.Type == "family_name")
                    {
                        LastNameEditText.Text = claim.Value;
                    }
                    else if (claim.Type == "email")
                    {
                        EmailEditText.Text = claim.Value;
                    }
                    else if (claim.Type == "sub")
                    {
                        _socialId = claim.Value;
                    }
                }
            }
            // The loading overlay is dismissed even when there is no result or the result is an
            // error.
            RunOnUiThread(() =>
            {
                AndroidHUD.AndHUD.Shared.Dismiss(this);
            });
        }

        /// <summary>
        /// Ties the Continue button to the agreement checkbox. Checked gives an enabled button with
        /// opaque white text; unchecked disables it, sets the text alpha to 128 of 255 (about half)
        /// and shows a toast.
        /// </summary>
        void OnUserAgreementCheckBoxClick(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                SignUpContinueButton.Enabled = true;
                SignUpContinueButton.SetTextColor(Color.Rgb(255, 255, 255));
            }
            else
            {
                SignUpContinueButton.Enabled = false;
                SignUpContinueButton.SetTextColor(Color.Argb(128, 255, 255, 255));
                Toast.MakeText(this, StringConstants.UserAgreementNotChecked, ToastLength.Short).Show();
            }
        }

        protected override async void OnResume()
        {
            base.OnResume();

            // This only disables the button. Enabling happens in OnUserAgreementCheckBoxClick.
            if (!Validate())
            {
                SignUpContinueButton.SetTextColor(Color.Argb(128, 255, 255, 255));
                SignUpContinueButton.Enabled = false;
            }
            _zenderoSignIn.ClearSessionGuid();
            // Trace after a Google login: opening the browser stops this activity, so OnStop sets
            // Manual. The relaunch calls OnNewIntent, where ShowResults sets Social. Then OnResume
            // reaches this block and runs the backend account check.
            if (_result != null && this._signUpType == SignUpType.Social)
            {
                RealmDataAccess.ClearAllRealm();
                IsSocialAccountAvailableResponse response = null;
                VtpLogger.LogInformation(ActivityTag, $"{nameof(OnResume)}: Value of SignInType is {this.CurrentCustomerInfo.SignInType}");

                AndroidHUD.AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, AndroidHUD.MaskType.Black);
                // The network call runs on a worker thread. UI work inside goes through
                // RunOnUiThread, and SetAccountDetails posts its callback to the UI thread itself.
                await Task.Run(async () =>
                {
                    try
                    {
                        // A thrown call leaves response null, which falls into the final error
                        // branch: the fields are cleared and a toast is shown.
                        response = await _zenderoSignIn.IsSocialAccountAvailableAsync(EmailEditText.Text, _socialId);
                    }
                    catch { }

                    if (response != null && response.IsSuccessful)
                    {
                        // Not available means the social account already exists, so the user is
                        // asked whether to log in with it or clear the form.
                        if (!response.IsAvailable)
                        {
                            AndroidHUD.AndHUD.Shared.Dismiss(this);
                            RunOnUiThread(() =>
                            {
                                // OK runs LoginExistingSocialUser and "No, Thanks" runs
                                // ClearLoginDetails.
                                VtpAlertDialog.ShowMessage(this, "We found existing account", "Do you want to login ?", "OK", (obj, args) => LoginExistingSocialUser(), "No, Thanks", (obj, args) => ClearLoginDetails());
                            });
                        }
                        else if (response.IsAvailable && CurrentCustomerInfo.SearchCustomerResponse != null && CurrentCustomerInfo.SearchCustomerResponse.IsSuccessful)
                        {
                            SetAccountDetails(() =>
                            {
                                CurrentCustomerInfo.SignInType = SignInType.Social;
                                AndroidHUD.AndHUD.Shared.Dismiss(this);
                                StartActivity(new Android.Content.Intent(this, typeof(AddPaymentInfoActivity)));
                            });
                        }
                        else
                        {
                            SetAccountDetails(() =>
                            {
                                AndroidHUD.AndHUD.Shared.Dismiss(this);
                                CurrentCustomerInfo.SignInType = SignInType.Social;
                                // Started for a result with REQUEST_SIGNUP. An Ok result makes
                                // OnActivityResult tell the user the Google sign-up is incomplete
                                // and reset the form.
                                StartActivityForResult(new Android.Content.Intent(this, typeof(ContactInfoScreenActivity)), REQUEST_SIGNUP);
                            });
                        }
                    }
                    else
                    {
                        RunOnUiThread(() =>
                        {
                            ClearLoginDetails();
                            AndroidHUD.AndHUD.Shared.Dismiss(this);
                            Toast.MakeText(this, "Something went wrong, please try later", ToastLength.Short).Show();
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Logs in an existing social account with the email, _socialId and the "Google" provider,
        /// then runs CheckForEnrollment. The outcomes are: the maintenance screen, a failure toast,
        /// staying put when enrollment handled navigation, the trip status message, or
        /// BottomNavActivity.
        /// </summary>
        async Task LoginExistingSocialUser()
        {
            LoginResponse response = null;
            TripStatusResponse enrollmentResponse = null;

            try
            {
                AndroidHUD.AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, AndroidHUD.MaskType.Black);

                await Task.Run(async () =>
                {
                    response = await _zenderoSignIn.AuthenticateAsync(null, null, "Android", null, EmailEditText.Text, _socialId, "Google", "Android");
                });

                // A null login response makes CheckForEnrollment throw on AccountNumber. The
                // general catch below turns that into the LoginTrouble toast.
                enrollmentResponse = await CheckForEnrollment(response);
            }
            catch (MaintenanceException)
            {
                AndroidHUD.AndHUD.Shared.Dismiss(this);
                ShowMaintenanceActivity(true);
                return;
            }
            catch (Exception)
            {
                AndroidHUD.AndHUD.Shared.Dismiss(this);
                ClearLoginDetails();
                Toast.MakeText(this, StringConstants.LoginTrouble, ToastLength.Short).Show();
                return;
            }

            // A successful trip status means CheckForEnrollment has already opened the next screen
            // or the return-date dialog, so only the overlay is closed.
            if (enrollmentResponse != null && enrollmentResponse.IsSuccessful)
            {
                AndroidHUD.AndHUD.Shared.Dismiss(this);
                return;
            }

            else if (!response.AccountNumber.HasValue && enrollmentResponse != null && !enrollmentResponse.IsSuccessful)
            {
                RunOnUiThread(() =>
                {
                    AndroidHUD.AndHUD.Shared.Dismiss(this);
                    Toast.MakeText(this, enrollmentResponse.Message, ToastLength.Short).Show();
                });
                return;
            }
            // Reached when CheckForEnrollment returned null because there is an account number or
            // no enrollment. A successful login opens the main navigation with HasActiveTrip set.
            if (response != null && response.IsSuccessful)
            {
                CurrentCustomerInfo.SignInType = SignInType.Social;
                var intent = new Android.Content.Intent(this, typeof(BottomNavActivity));
                intent.PutExtra("HasActiveTrip", true);
                StartActivity(intent);
            }
            else
            {
                RunOnUiThread(() =>
                {
                    ClearLoginDetails();
                    Toast.MakeText(this, response.Message, ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// Works only for an enrollment login: AccountNumber is absent and IsEnrollment is true.
        /// Otherwise it returns null with no side effects. The caller reads null as "not an
        /// enrollment".
        /// </summary>
        private async Task<TripStatusResponse> CheckForEnrollment(LoginResponse response)
        {
            TripStatusResponse result = null;
            if (!response.AccountNumber.HasValue && response.IsEnrollment.HasValue)
            {
                if (response.IsEnrollment.Value)
                {
                    try
                    {
                        // The login's Guid becomes the session guid before the trip status
                        // request.
                        AppSession.SessionGuid = response.Guid;
                        result = await this.DroidDataAccess.GetTripStatusAsync();
                    }
                    catch (LoginException ex)
                    {
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    // A failed status is returned unchanged so LoginExistingSocialUser can show
                    // its message.
                    if (!result.IsSuccessful)
                    {
                        return result;
                    }

                    // Only the short trip id is known at this point, so TripUuid stays null on the
                    // reserved trip stored in the customer model.
                    var reserveTripDetails = new ReserveTripDetails();
                    reserveTripDetails.TripId = result.ShortTripId;
                    reserveTripDetails.TripUuid = null;

                    CurrentCustomerInfo.SetReserveTripDetails(reserveTripDetails);

                    // Compares the estimated end with the current Eastern time. For example, an
                    // end date of yesterday opens the modal asking for a new return date, while an
                    // end date still ahead opens LocateVmActivity for a result.
                    if (result.EstimatedEndDate != null && result.EstimatedEndDate < DateTime.Now.EasternTime())
                    {
                        RunOnUiThread(() =>
                        {
                            AndroidHUD.AndHUD.Shared.Dismiss(this);
                            VtpAlertDialog.ShowModalMessage(this, string.Empty, StringConstants.TripReturnDateExpiredText, StringConstants.UpdateReturnDateButtonText, OnUpdateReturnDateClicked);
                        });
                    }
                    else
                    {
                        RunOnUiThread(() =>
                        {
                            var intent = new Android.Content.Intent(this, typeof(LocateVmActivity));
                            StartActivityForResult(intent, (int)BaseIdActivityForResult.LocateVm);
                        });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the trip dates screen flagged as coming from login, for a result under the
        /// TripEstimatedDates code.
        /// </summary>
        private void OnUpdateReturnDateClicked(object sender, DialogClickEventArgs e)
        {
            Android.Content.Intent intent = new Android.Content.Intent(this, typeof(TripInfoScreenActivity));
            intent.PutExtra("Fromlogin", true);
            StartActivityForResult(intent, (int)BaseIdActivityForResult.TripEstimatedDates);
        }

        /// <summary>
        /// Returns the form to manual entry: it empties the three fields, sets Manual and drops
        /// _socialId.
        /// </summary>
        private void ClearLoginDetails()
        {
            EmailEditText.Text = string.Empty;
            FirstNameEditText.Text = string.Empty;
            LastNameEditText.Text = string.Empty;
            this._signUpType = SignUpType.Manual;
            // The handler is detached while the box is unchecked so the reset does not run
            // OnUserAgreementCheckBoxClick and show its "not checked" toast.
            UserAgreementCheckBox.CheckedChange -= OnUserAgreementCheckBoxClick;
            UserAgreementCheckBox.Checked = false;
            UserAgreementCheckBox.CheckedChange += OnUserAgreementCheckBoxClick;
            _socialId = null;
        }

        /// <summary>
        /// Resetting to Manual here means that only a fresh ShowResults after OnNewIntent can make
        /// OnResume repeat the social account check.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            this._signUpType = SignUpType.Manual;

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Auth = null;
        }

        /// <summary>
        /// Only an Ok result from the ContactInfoScreenActivity request is handled. It shows a
        /// modal, and closing it clears the form back to manual entry. Other request codes, such as
        /// LocateVm and TripEstimatedDates, are ignored.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            if (resultCode == Android.App.Result.Ok && requestCode == REQUEST_SIGNUP)
            {
                VtpAlertDialog.ShowModalMessage(this, StringConstants.IncompleteGoogleText, StringConstants.StartSignUpAgainText, "OK", (obj, args) =>
                {
                    ClearLoginDetails();
                    this._signUpType = SignUpType.Manual;
                    this._socialId = null;
                });
            }
        }

        /// <summary>
        /// Presence check only: all three fields non-empty and the agreement checked. Format checks
        /// are done in AllDataEntered and the focus handlers.
        /// </summary>
        private bool Validate()
        {
            return !string.IsNullOrEmpty(FirstNameEditText.Text) &&
                   !string.IsNullOrEmpty(LastNameEditText.Text) &&
                   !string.IsNullOrEmpty(EmailEditText.Text) &&
                   UserAgreementCheckBox.Checked;
        }

        /// <summary>
        /// Continue does nothing offline or when AllDataEntered fails. Otherwise it marks the
        /// customer as new, stores the details, and opens PasswordDetailsActivity for manual
        /// sign-up or ContactInfoScreenActivity for social sign-up.
        /// </summary>
        void OnSignUpContinueButton(object sender, EventArgs e)
        {
            if (!VTP.Droid.Models.NetworkConnectivity.IsOnline(this))
                return;

            if (!AllDataEntered())
                return;

            CurrentCustomerInfo.CurrentUserType = CurrentUserType.NewUser;

            SetAccountDetails(() =>
            {
                Type nextActivityType = typeof(PasswordDetailsActivity);
                if (this._signUpType == SignUpType.Social)
                {
                    VtpLogger.LogInformation(ActivityTag, $"OnSignUpContinueButton: Setting value of SignInType to Social");
                    CurrentCustomerInfo.SignInType = SignInType.Social;
                    VtpLogger.LogInformation(ActivityTag, $"{nameof(OnSignUpContinueButton)}: Value of SignInType is {this.CurrentCustomerInfo.SignInType}");
                    nextActivityType = typeof(ContactInfoScreenActivity);
                }

                Intent intent = new Intent(this, nextActivityType);
                StartActivity(intent);
            });
        }

        /// <summary>
        /// Packs the current fields, _socialId and _signUpType into the account view model. A blank
        /// or whitespace first or last name is rejected: the overlay is dismissed, the form
        /// cleared, a long toast shown, and the callback never runs. Otherwise the model is stored
        /// on CurrentCustomerInfo and the callback is posted to the UI thread, so it is safe to
        /// call from the worker thread in OnResume.
        /// </summary>
        private void SetAccountDetails(System.Action callback)
        {
            CreateAccountViewModel createAccountViewModel = new CreateAccountViewModel()
            {
                FirstName = FirstNameEditText.Text,
                LastName = LastNameEditText.Text,
                Email = EmailEditText.Text,
                SocialUserID = _socialId,
                SignUpType = this._signUpType,
            };

            if (string.IsNullOrWhiteSpace(createAccountViewModel.FirstName) || string.IsNullOrWhiteSpace(createAccountViewModel.LastName))
            {
                RunOnUiThread(() =>
                {
                    AndroidHUD.AndHUD.Shared.Dismiss(this);
                    ClearLoginDetails();
                    Toast.MakeText(this, StringConstants.SignUpManuallyMessage, ToastLength.Long).Show();
                });

                return;
            }

            CurrentCustomerInfo.SetCreateAccountDetails(createAccountViewModel);
            RunOnUiThread(() =>
            {
                callback?.Invoke();
            });
        }

        /// <summary>
        /// Checks the email, then the first name, then the last name, and stops at the first
        /// failure. For example, an invalid email with an empty first name shows only the
        /// InvalidEmail toast.
        /// </summary>
        private bool AllDataEntered()
        {
            bool isValid = true;

            if (string.IsNullOrEmpty(EmailEditText.Text) || !CommonValidations.IsValidEmail(EmailEditText.Text))
            {

                Toast.MakeText(this, StringConstants.InvalidEmail, ToastLength.Short).Show();
                isValid = false;

            }
            else if (string.IsNullOrEmpty(FirstNameEditText.Text) || !CommonValidations.IsValidFirstOrLastName(FirstNameEditText.Text))
            {
                Toast.MakeText(this, StringConstants.InvalidName, ToastLength.Short).Show();
                isValid = false;
            }
            else if (string.IsNullOrEmpty(LastNameEditText.Text) || !CommonValidations.IsValidFirstOrLastName(LastNameEditText.Text))
            {
                Toast.MakeText(this, StringConstants.InvalidName, ToastLength.Short).Show();
                isValid = false;
            }

            return isValid;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Runs on every start, including the return from the Google browser.
            syberia.ViewModel.ViewModelLocator.InitializeNewCustomer();
        }

        /// <summary>
        /// Handles the Home button only when there was no successful customer search, sending the
        /// user back to the account swipe screen with a flag. After a successful search, any menu
        /// item opens the trip info screen. It always returns true, so the base class never handles
        /// the item.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (this.CurrentCustomerInfo.SearchCustomerResponse == null || !this.CurrentCustomerInfo.SearchCustomerResponse.IsSuccessful)
            {
                int id = item.ItemId;
                if (id == Android.Resource.Id.Home)
                {
                    Intent intent = new Intent(this, typeof(CreateAccountSwipeActivity));
                    intent.PutExtra("FROMSIGNUPACTIVITY", true);
                    this.StartActivity(intent);
                }
            }
            else
            {
                Intent intent = new Intent(this, typeof(TripInfoScreenActivity));
                this.StartActivity(intent);
            }

            return true;
        }

        /// <summary>
        /// Gaining focus on an empty field shows a blue label and transparent box with no error.
        /// Losing focus with an invalid name shows the error icon and red styling. Every other
        /// case, such as gaining focus on a filled field, restores the default box and black label.
        /// </summary>
        void FirstNameEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {

            if (e.HasFocus && string.IsNullOrEmpty(FirstNameEditText.Text))//first focus or only focus - no error message
            {
                FirstNameEditText.SetBackgroundResource(Resource.Drawable.transparenteditbox);
                FirstNameText.SetTextColor(Color.Blue);
            }
            else if (!e.HasFocus && !CommonValidations.IsValidFirstOrLastName(FirstNameEditText.Text))
            {
                FirstNameEditText.SetError(StringConstants.InvalidName, _iconError);
                FirstNameEditText.SetBackgroundResource(Resource.Drawable.rededitbox);
                FirstNameText.SetTextColor(Color.Red);
            }
            else
            {
                FirstNameEditText.SetBackgroundResource(Resource.Drawable.editboxroundedcorners);
                FirstNameText.SetTextColor(Color.Black);
            }
        }

        void LastNameEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {

            if (e.HasFocus && string.IsNullOrEmpty(LastNameEditText.Text))//first focus or only focus - no error message
            {
                LastNameEditText.SetBackgroundResource(Resource.Drawable.transparenteditbox);
                LastNameText.SetTextColor(Color.Blue);
            }
            else if (!e.HasFocus && !CommonValidations.IsValidFirstOrLastName(LastNameEditText.Text))
            {
                LastNameEditText.SetError(StringConstants.InvalidName, _iconError);
                LastNameEditText.SetBackgroundResource(Resource.Drawable.rededitbox);
                LastNameText.SetTextColor(Color.Red);
            }
            else
            {
                LastNameEditText.SetBackgroundResource(Resource.Drawable.editboxroundedcorners);
                LastNameText.SetTextColor(Color.Black);
            }
        }
        /// <summary>
        /// Same three states as the name handlers, but checked with IsValidEmail and showing the
        /// InvalidEmail message.
        /// </summary>
        void EmailEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {

            if (e.HasFocus && string.IsNullOrEmpty(EmailEditText.Text))//first focus or only focus - no error message
            {
                EmailEditText.SetBackgroundResource(Resource.Drawable.transparenteditbox);
                EmailText.SetTextColor(Color.Blue);
            }
            else if (!e.HasFocus && !CommonValidations.IsValidEmail(EmailEditText.Text))
            {
                EmailEditText.SetError(StringConstants.InvalidEmail, _iconError);
                EmailEditText.SetBackgroundResource(Resource.Drawable.rededitbox);
                EmailText.SetTextColor(Color.Red);
            }
            else
            {
                EmailEditText.SetBackgroundResource(Resource.Drawable.editboxroundedcorners);
                EmailText.SetTextColor(Color.Black);
            }
        }

        /// <summary>
        /// Reached after the relaunch from SignInWithGoogleButton_Click, so the login claims land
        /// in the existing instance before OnResume runs the account check.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            ShowResults();
        }

        /// <summary>
        /// Needs a connection and a checked agreement. LoginAsync opens the Google page in a Custom
        /// Tab. Once it returns, the result is saved statically and the activity starts itself
        /// again, which, because of SingleTop, routes to OnNewIntent and ShowResults.
        /// </summary>
        private async void SignInWithGoogleButton_Click(object sender, EventArgs e)
        {
            if (!VTP.Droid.Models.NetworkConnectivity.IsOnline(this))
                return;

            if (!UserAgreementCheckBox.Checked)
            {
                Toast.MakeText(this, StringConstants.UserAgreementNotChecked, ToastLength.Long).Show();
                return;
            }

            try
            {
                var client = new OidcClient(_options);
                _result = await client.LoginAsync(null, CancellationToken.None);
                StartActivity(this.GetType());
            }
            catch (Exception)
            {
            }
        }

        #region GoogleSignIn methods

        /// <summary>
        /// Callback for the GoogleAuthenticator path. It fetches the profile with the token. A null
        /// profile shows a failure dialog and leaves the form unchanged. Otherwise it switches to
        /// Social, marks the customer as new and fills the three fields.
        /// </summary>
        public async void OnAuthenticationCompleted(GoogleOAuthToken token)
        {
            _googleProfile = await new GoogleService().GetProfileAsync(token.TokenType, token.AccessToken);

            if (_googleProfile == null)
            {
                new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                    .SetTitle("Authentication failed")
                    .SetMessage("Unable to fetch data")
                    .Show();

                return;
            }

            this._signUpType = SignUpType.Social;

            CurrentCustomerInfo.CurrentUserType = CurrentUserType.NewUser;

            FirstNameEditText.Text = _googleProfile.GivenName;
            LastNameEditText.Text = _googleProfile.FamilyName;
            EmailEditText.Text = _googleProfile.Email;

            var googleSocialId = _googleProfile.Sub;
        }

        /// <summary>
        /// Shows the failure message as the title and the exception text, if any, as the body.
        /// </summary>
        public void OnAuthenticationFailed(string message, Exception exception)
        {
            new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                .SetTitle(message)
                .SetMessage(exception?.ToString())
                .Show();
        }

        public void OnAuthenticationCanceled()
        {
            new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                .SetTitle("Authentication canceled")
                .SetMessage("You didn't completed the authentication process")
                .Show();
        }
        #endregion GoogleSignIn methods
    }
}
