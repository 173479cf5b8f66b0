/*
 * Signs a customer in by one of three routes (username and password, a Google OAuth token, or a
 * fingerprint) and sends each through SignInAsync, which shows the overlay, runs the route's call
 * and, on success, records the session guid and sign-in type. An enrollment response goes on by
 * trip status to the trip dates or the vending-machine screen; otherwise alerts are loaded into
 * the shared current-customer object and the bottom-nav main screen opens. Remembered credentials
 * prefill the form, and the fingerprint button shows only when the setting is on and an account
 * number is stored.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Biometric;
using syberia.Droid.Model;
using syberia.Helpers;
using syberia.Model;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Extensions;
using VTP.Droid.Helpers;
using VTP.Droid.Models;
using VTP.Droid.Utilities;
using VTP.Model;
using VTP.ViewModels;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Sign-in screen: username and password, remembered on this device when asked, a Google
    /// account, or the fingerprint of a customer with an account who turned it on here;
    /// links to login help and to a new reservation. A customer with an active trip goes to the main
    /// screen, one with a reservation to the vending machine, or to the trip dates when they have
    /// passed. It stays below the main screen, so an expired session clears back to it.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SignInScreenActivity : UpFinishesActivity, IGoogleAuthenticationDelegate
    {
        /// <summary>
        /// Static, so the Google redirect handling can reach the pending authenticator; this screen
        /// clears sign-up's authenticator before setting its own.
        /// </summary>
        public static GoogleAuthenticator Auth;

        private readonly VtpSignIn _vtpSignIn = new VtpSignIn();
        /// <summary>
        /// The callback raises AuthenticationSuccessfull once the prompt accepts a fingerprint;
        /// OnCreate subscribes to it before the prompt is built.
        /// </summary>
        private readonly ZenderoBiometricAuthenticationCallBack _fingerprintCallback = new ZenderoBiometricAuthenticationCallBack();
        private BiometricPrompt _fingerprintPrompt;
        private CurrentCustomer _vm;
        private EditText _usernameEditText;
        private EditText _passwordEditText;
        private CheckBox _rememberMeCheckBox;

        public CurrentCustomer CurrentCustomerInfo => _vm ?? (_vm = VtpApp.Locator.GetCurrentCustomer);
        public EditText UsernameEditText => _usernameEditText ?? (_usernameEditText = FindViewById<EditText>(Resource.Id.usernameEditText));
        public EditText PasswordEditText => _passwordEditText ?? (_passwordEditText = FindViewById<EditText>(Resource.Id.passwordEditText));
        public CheckBox RememberMeCheckBox => _rememberMeCheckBox ?? (_rememberMeCheckBox = FindViewById<CheckBox>(Resource.Id.rememberMeCheckBox));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(SignInScreenActivity);
            this.ShowWithUp(Resource.Layout.activity_signin_screen);

            FindViewById<Button>(Resource.Id.signInButton).Click += OnSignInClick;
            // Login help leads back to a new sign-in screen, so this one closes.
            FindViewById<TextView>(Resource.Id.troubleLoginText).Click += (sender, e) =>
            {
                StartActivity(new Intent(this, typeof(LoginHelpActivity)));
                Finish();
            };
            FindViewById<TextView>(Resource.Id.createReservationButton).Click += (sender, e) => StartActivity(new Intent(this, typeof(RentalAgencyRemainderActivity)));
            FindViewById<Button>(Resource.Id.GoogleSignInButton).Click += OnGoogleSignInClick;
            var fingerprintButton = FindViewById<Button>(Resource.Id.fingerprintSignInButton);
            // Shown only when the setting is exactly true and a stored summary has an account
            // number, which the fingerprint request is built from.
            fingerprintButton.Visibility = RealmWrapper.AllowFingerPrintAuthentication() == true && RealmWrapper.GetCurrentCustomerSummary()?.AccountNumber != null ? ViewStates.Visible : ViewStates.Gone;
            fingerprintButton.Click += OnFingerprintSignInClick;
            _fingerprintCallback.AuthenticationSuccessfull += OnFingerprintRecognizedAsync;
            _fingerprintPrompt = ZenderoBiometricHelper.CreateBiometricPrompt(this, _fingerprintCallback);

            // The remembered password is put back into the field as stored, and the box starts
            // checked so a new sign-in keeps remembering.
            if (RealmWrapper.RememberUserCredentials())
            {
                UsernameEditText.Text = RealmWrapper.GetUserName();
                PasswordEditText.Text = RealmWrapper.GetUserPassword();
                RememberMeCheckBox.Checked = true;
            }
        }

        private async void OnSignInClick(object sender, EventArgs e)
        {
            // Only the username is trimmed; the password is sent exactly as typed.
            var username = UsernameEditText.Text.Trim();
            var password = PasswordEditText.Text;
            if (!NetworkConnectivity.IsOnline(this))
            {
                return;
            }

            if (username.Length == 0 || password.Length == 0)
            {
                Toast.MakeText(this, StringConstants.UsernamePasswordBlankText, ToastLength.Short).Show();
                return;
            }

            if (!CommonValidations.IsValidLoginUsername(username))
            {
                Toast.MakeText(this, StringConstants.UsernameInvalidText, ToastLength.Short).Show();
                return;
            }

            // This route is tagged Pincode, as is the fingerprint route; only Google sign-in is
            // Social.
            await SignInAsync(SignInType.Pincode, async () =>
            {
                // Credentials are remembered and cached only after a successful response, so a
                // failed attempt leaves the stored values untouched.
                var response = await _vtpSignIn.AuthenticateAsync(username, password, null, null, null, null, null, null);
                if (response?.IsSuccessful == true)
                {
                    RememberCredentials(username, password);
                    CurrentCustomerInfo.SetUsernameAndPasswordForAccount(new UsernameAndPasswordViewModel { Username = username, Password = password });
                }
                return response;
            });
        }

        private void OnGoogleSignInClick(object sender, EventArgs e)
        {
            if (!NetworkConnectivity.IsOnline(this))
            {
                return;
            }

            // GoogleAuthInterceptor hands the redirect to sign-up while sign-up's authenticator is set.
            SignUpScreenActivity.Auth = null;
            // This activity is the authenticator's delegate, so completion, failure and
            // cancellation come back to the three callbacks below.
            Auth = new GoogleAuthenticator(Configuration.ClientId, Configuration.Scope, Configuration.RedirectUrl, this);
            StartActivity(Auth.GetUI(this));
        }

        public async void OnAuthenticationCompleted(GoogleOAuthToken token)
        {
            await SignInAsync(SignInType.Social, async () =>
            {
                // The profile fills the account-creation details before the sign-in call, so they
                // are held even when sign-in is refused; a failure fetching it lands in
                // SignInAsync's generic catch.
                var profile = await new GoogleService().GetProfileAsync(token.TokenType, token.AccessToken);
                CurrentCustomerInfo.SetCreateAccountDetails(new CreateAccountViewModel { FirstName = profile.GivenName, LastName = profile.FamilyName, Email = profile.Email, SocialUserID = profile.Sub, SignUpType = SignUpType.Social });
                return await _vtpSignIn.AuthenticateAsync(null, null, "Android", null, profile.Email, profile.Sub, "Google", "Android");
            });
        }

        public void OnAuthenticationFailed(string message, Exception exception)
        {
            VtpAlertDialog.ShowModalMessage(this, "Authentication failed", message, "OK", delegate { });
        }

        public void OnAuthenticationCanceled()
        {
            VtpAlertDialog.ShowModalMessage(this, "Authentication canceled", "You didn't completed the authentication process", "OK", delegate { });
        }

        private void OnFingerprintSignInClick(object sender, EventArgs e)
        {
            // Any answer other than success, such as no sensor or no enrolled fingerprint, shows
            // the not-enrolled message instead of the prompt.
            if (BiometricManager.From(this).CanAuthenticate() != BiometricManager.BiometricSuccess)
            {
                Toast.MakeText(this, StringConstants.BiometricNotEnrolled, ToastLength.Long).Show();
                return;
            }

            _fingerprintPrompt.Authenticate(ZenderoBiometricHelper.CreatePromptInfo(StringConstants.FingerPrintTitle, StringConstants.BiometricDescription, "Cancel"));
        }

        /// <summary>
        /// The back end knows this device by its hashed id and the customer by the hashed username
        /// and account number kept from the last sign-in.
        /// </summary>
        private async Task OnFingerprintRecognizedAsync()
        {
            if (!NetworkConnectivity.IsOnline(this))
            {
                return;
            }

            var username = RealmWrapper.GetCurrentCustomerUsername();
            // The request is built before SignInAsync shows the overlay, from the username and
            // account number stored at the last sign-in.
            var request = HashHelper.CreateBiometricLoginRequest(username, RealmWrapper.DeviceId, RealmWrapper.GetCurrentCustomerSummary().AccountNumber.Value);
            await SignInAsync(SignInType.Pincode, async () =>
            {
                var response = await DroidDataAccess.BiometricLoginAsync(request);
                if (response?.IsSuccessful == true)
                {
                    // The new session guid is stored before the customer's info is fetched by the
                    // stored username.
                    AppSession.SessionGuid = response.Guid;
                    await _vtpSignIn.GetCustomerInfoAsync(username);
                }
                return response;
            });
        }

        /// <summary>
        /// Signs in with the given call under the progress overlay, then opens what the customer's
        /// trip calls for; a refusal shows the server's message.
        /// </summary>
        private async Task SignInAsync(SignInType signInType, Func<Task<LoginResponse>> signIn)
        {
            AndroidHUD.AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, AndroidHUD.MaskType.Black);
            try
            {
                var response = await signIn();
                // A null response or a refusal shows the server's message when it has one, else
                // the generic login-trouble text.
                if (response == null || !response.IsSuccessful)
                {
                    DismissProgressBar(this);
                    Toast.MakeText(this, response?.Message ?? StringConstants.LoginTrouble, ToastLength.Long).Show();
                    return;
                }

                LoginGuid = response.Guid;
                CurrentCustomerInfo.SignInType = signInType;
                CurrentCustomerInfo.CurrentUserType = CurrentUserType.Customer;

                // IsEnrollment is nullable; only true takes the reservation path, while null or
                // false go to the main screen.
                if (response.IsEnrollment == true)
                {
                    // The overlay is dismissed inside OpenReservationAsync once the trip status
                    // has arrived.
                    await OpenReservationAsync();
                    return;
                }

                // Alerts are fetched while the overlay is still up and stored before the main
                // screen opens.
                CurrentCustomerInfo.SetAccountAlerts(await GetAlertsAsync());
                DismissProgressBar(this);
                var intent = new Intent(this, typeof(BottomNavActivity));
                intent.PutExtra("FromLoginScreen", true);
                // True only when a summary exists and its status equals the active reservation
                // status; a missing summary gives false.
                intent.PutExtra("HasActiveTrip", CurrentCustomerInfo.AccountSummary?.ReservationStatus == Constants.ActiveReservationStatus);
                StartActivity(intent);
            }
            catch (MaintenanceException)
            {
                ShowMaintenanceActivity(true, this);
            }
            catch (Exception)
            {
                DismissProgressBar(this);
                Toast.MakeText(this, StringConstants.LoginTrouble, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// A trip reserved but not picked up: its return date decides between the trip dates and
        /// the vending machine.
        /// </summary>
        private async Task OpenReservationAsync()
        {
            var status = await DroidDataAccess.GetTripStatusAsync();
            DismissProgressBar(this);
            if (status == null || !status.IsSuccessful)
            {
                Toast.MakeText(this, status?.Message ?? StringConstants.LoginTrouble, ToastLength.Long).Show();
                return;
            }

            // Only the short trip id is kept; the vending-machine screen reads it back as the
            // reservation number it shows.
            CurrentCustomerInfo.SetReserveTripDetails(new ReserveTripDetails { TripId = status.ShortTripId });
            // Both sides are in Eastern time: a trip ending at 10:00 Eastern when it is now 10:30
            // Eastern counts as expired and goes to the trip dates.
            if (status.EstimatedEndDate < DateTime.Now.EasternTime())
            {
                VtpAlertDialog.ShowModalMessage(this, string.Empty, StringConstants.TripReturnDateExpiredText, StringConstants.UpdateReturnDateButtonText, (sender, e) =>
                {
                    var intent = new Intent(this, typeof(TripInfoScreenActivity));
                    intent.PutExtra("Fromlogin", true);
                    StartActivityForResult(intent, (int)BaseIdActivityForResult.TripEstimatedDates);
                });
                return;
            }

            StartActivityForResult(new Intent(this, typeof(LocateVmActivity)), (int)BaseIdActivityForResult.LocateVm);
        }

        private void RememberCredentials(string username, string password)
        {
            // Checked stores the flag, name and password; unchecked deletes all three, so a
            // previously remembered login is forgotten at the next successful password sign-in.
            if (RememberMeCheckBox.Checked)
            {
                RealmWrapper.SaveData(RealmWrapper.REMEMBERUSERCREDENTIALS, "1");
                RealmWrapper.SaveData(RealmWrapper.USERNAME, username);
                RealmWrapper.SaveData(RealmWrapper.USERPASSWORD, password);
                return;
            }

            RealmDataAccess.DeleteData(RealmWrapper.REMEMBERUSERCREDENTIALS);
            RealmDataAccess.DeleteData(RealmWrapper.USERNAME);
            RealmDataAccess.DeleteData(RealmWrapper.USERPASSWORD);
        }
    }
}
