/*
 * Lets the signed-in user type a new password and confirms the change either with a biometric
 * prompt or by entering the current password in a dialog. The save menu item is enabled only while
 * the field holds text that is not empty and differs from _newCredentialsText. OnSave validates
 * the entry, then opens the biometric prompt if the stored setting allows it and the device can
 * authenticate; otherwise it opens the password dialog. A biometric success runs
 * AuthenticationSuccessful, and the prompt's negative button falls back to the dialog. Both paths
 * end in ChangePasswordAsync, which builds the request, sends it, shows a toast with the outcome
 * and closes the screen on success.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using VTP.Model;
using AndroidX.Biometric;
using AndroidX.Core.Hardware.Fingerprint;
using AndroidX.Fragment.App;
using AndroidX.AppCompat.App;
using Android.Content;
using CommonServiceLocator;
using Google.Android.Material.Snackbar;
using AndroidHUD;
using syberia.Helpers;
using syberia.Model;
using VTP.Droid.Models;
using VTP.Droid.FingerPrintAuth;
using VTP.Droid.Helpers;
using syberia.Droid.Model;
using VTP.Droid.ApiAccessor.Exceptions;
using Application = Android.App.Application;
using Debug = System.Diagnostics.Debug;

namespace VTP.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ChangePasswordActivity : BaseActivity
    {
        /// <summary>
        /// Log tag used by ShowError.
        /// </summary>
        private static readonly string TAG = $"X:{typeof(ChangePasswordActivity).Name}";
        private static readonly string DIALOG_FRAGMENT_TAG = "fingerprint_auth_fragment";
        private FingerprintManagerApiDialogFragment<ChangePasswordActivity> _dialogFrag;
        private bool _canScan;
        private IMenuItem _saveMenuItem;
        private EditText _newCredentialsEditText;
        private LinearLayout _changeCredentialsLinearLayout;
        private FingerprintManagerCompat _fingerprintManager;
        /// <summary>
        /// Text the save item treats as unchanged: while the field equals it, save stays disabled.
        /// </summary>
        private string _newCredentialsText;
        private DroidDataAccess _dataAccess = new DroidDataAccess();

        private CurrentCustomer _vm;

		/// <summary>
		/// Resolves the customer from the service locator on first access and reuses the cached
		/// instance afterwards.
		/// </summary>
		public CurrentCustomer CurrentCustomerInfo {
			get {
				return _vm = _vm ?? ServiceLocator.Current.GetInstance<CurrentCustomer>();
			}
		}

		/// <summary>
		/// Looked up once and cached, like NewCredentialsEditText below.
		/// </summary>
		public LinearLayout ChangeCredentialsLinearLayout => _changeCredentialsLinearLayout = _changeCredentialsLinearLayout ?? FindViewById<LinearLayout>(Resource.Id.changeCredentialsLinearLayout);

		public EditText NewCredentialsEditText => _newCredentialsEditText = _newCredentialsEditText ?? FindViewById<EditText>(Resource.Id.newCredentialsEditText);
        BiometricPrompt biometricPrompt;
        /// <summary>
        /// Its success and error events are wired in OnCreate before the prompt is built with it.
        /// </summary>
        ZenderoBiometricAuthenticationCallBack authenticationCallback = new ZenderoBiometricAuthenticationCallBack();

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.activity_change_password);
			var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.profile_toolBar);
			var title = toolbar.FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.dynamicTitleTextView);
			title.Text = "Change Password";
			SetSupportActionBar(toolbar);
			if (SupportActionBar != null)
			{
				SupportActionBar.SetHomeButtonEnabled(true);
				SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			}
			// Text changes toggle the save item, which only exists after OnCreateOptionsMenu has
			// run; an edit before the menu is built changes nothing, and the menu starts with save
			// disabled.
			NewCredentialsEditText.TextChanged += OnNewPasswordTextChanged;
			authenticationCallback.AuthenticationSuccessfull += AuthenticationSuccessful;
			authenticationCallback.AuthenticationError += OnAuthenticationError;
			// Built once per activity and reused by every OnSave.
			biometricPrompt = ZenderoBiometricHelper.CreateBiometricPrompt(this, authenticationCallback);
		}

		/// <summary>
		/// Only the negative button, labelled "Enter Password" in OnSave's prompt info, leads to
		/// the password dialog; every other error code is ignored.
		/// </summary>
		private Task OnAuthenticationError(int errorCode)
		{
			if (BiometricPrompt.ErrorNegativeButton == errorCode)
			{
				ShowPasswordDialogAsync();
			}
			return null;
		}

		private async void OnCancelFingerPrintAuthentication(object sender, EventArgs e)
		{
			await ShowPasswordDialogAsync();
		}

		private void OnNewPasswordTextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			// For example, with _newCredentialsText null, typing "a" enables save and clearing the
			// field disables it again.
			if (NewCredentialsEditText.Text != _newCredentialsText && NewCredentialsEditText.Text != string.Empty)
			{
				_saveMenuItem?.SetEnabled(true);
			}
			else
			{
				_saveMenuItem?.SetEnabled(false);
			}
		}


		/// <summary>
		/// Returns an empty string when hardware is present, the keyguard is secure and a
		/// fingerprint is enrolled; otherwise it returns the message for the first failed check, in
		/// that order, and leaves _canScan false.
		/// </summary>
		string CheckFingerprintEligibility()
		{
			_canScan = true;
			if (!_fingerprintManager.IsHardwareDetected)
			{
				_canScan = false;
				return Resources.GetString(Resource.String.error_fingerprint_hardware_not_present);
			}
			if (!((KeyguardManager)GetSystemService(KeyguardService)).IsKeyguardSecure)
			{
				var result = Resources.GetString(Resource.String.error_keyguard_not_secure);
				_canScan = false;
				return result;
			}
			if (!_fingerprintManager.HasEnrolledFingerprints)
			{
				_canScan = false;
				return Resources.GetString(Resource.String.error_no_fingerprints_registered);
			}
			return string.Empty;
		}

		/// <summary>
		/// Home closes the screen and save starts OnSave; both report the item as handled, and
		/// anything else goes to the base class.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					Finish();
					break;
				case Resource.Id.menu_save_home:
					OnSave();
					break;
				default:
					return base.OnOptionsItemSelected(item);
			}
			return true;
		}



		private async void OnSave()
		{
			// An invalid entry stops here with a snackbar, before any authentication is shown.
			if (!ValidatePassword())
			{
				return;
			}
            var allowFingerPrintAuthentication = RealmWrapper.AllowFingerPrintAuthentication();

            // GetValueOrDefault turns a missing setting into false, so with no stored preference
            // the password dialog is used.
            if (allowFingerPrintAuthentication.GetValueOrDefault() && BiometricManager.From(this).CanAuthenticate() == BiometricManager.BiometricSuccess)
            {
                BiometricPrompt.PromptInfo promptInfo = ZenderoBiometricHelper.CreatePromptInfo("Fingerprint Auth",
                    "Confirm FingerPrint to Continue", "Enter Password");
                biometricPrompt.Authenticate(promptInfo);
            }
            else
            {
                await ShowPasswordDialogAsync();
            }
        }

        private bool ValidatePassword()
        {
            var valid = true;
            // Empty text is rejected before the shared password rule is checked.
            if (string.IsNullOrEmpty(NewCredentialsEditText.Text) || !syberia.Helpers.CommonValidations.IsValidPassword(NewCredentialsEditText.Text))
            {
                Snackbar.Make(ChangeCredentialsLinearLayout, StringConstants.PasswordValidationMessage, Snackbar.LengthLong).SetAction("Action", (View.IOnClickListener)null).Show();
                valid = false;
            }
            return valid;
        }
        /// <summary>
        /// The returned task completes once the dialog is shown, not when OK is pressed. The dialog
        /// cannot be dismissed by back or by tapping outside it; OK sends the typed text as the old
        /// password with useFingerPrint false, keeping the loading overlay up for the whole
        /// request.
        /// </summary>
        public async Task ShowPasswordDialogAsync()
		{
			var messageView = LayoutInflater.From(this).Inflate(Resource.Layout.password_layout, null);

			var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
			builder.SetView(messageView);

			var message = messageView.FindViewById<TextView>(Resource.Id.messageText);
			message.Text = StringConstants.EnterCredential;
			EditText credentials = messageView.FindViewById<EditText>(Resource.Id.idCredentialEditText);
			builder.SetCancelable(false)
				.SetPositiveButton("OK", async delegate {
					AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, MaskType.Black);
				 await	ChangePasswordAsync(credentials.Text,false);
					AndHUD.Shared.Dismiss(this);
				})
				.SetNegativeButton("Cancel", delegate { builder.Dispose(); });
			builder.Create().Show();
		}

		/// <summary>
		/// Called by the biometric callback. When offline it returns after the connectivity toast,
		/// without showing the loading overlay.
		/// </summary>
		public async Task AuthenticationSuccessful()
		{
            if (!NetworkConnectivity.IsOnline(this))
            {
                return;
            }

            // The overlay is dismissed on both outcomes below.
            AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, MaskType.Black);
            var changePassword = await ChangePasswordAsync(NewCredentialsEditText.Text, true);
            if (!changePassword)
            {
                AndHUD.Shared.Dismiss(this);
                return;
            }
            AndHUD.Shared.Dismiss(this);
            AppSession.SessionMessage = StringConstants.UpdatedCredential;
            Finish();
        }
        /// <summary>
        /// oldCredentials is read only on the password path; the biometric path builds its request
        /// from the stored username, device id and the new password. A MaintenanceException opens
        /// the maintenance screen and leaves response null, which returns false without a toast.
        /// Toasts are posted through RunOnUiThread.
        /// </summary>
        private async Task<bool> ChangePasswordAsync(string oldCredentials, bool useFingerPrint = true)
		{
            ChangePasswordRequest changePasswordRequest;
            if (useFingerPrint)
            {
                changePasswordRequest = HashHelper.CreateBiometricChangePasswordRequest(RealmWrapper.GetCurrentCustomerUsername(), RealmWrapper.DeviceId, NewCredentialsEditText.Text);
            }
            else
            {
                changePasswordRequest = new ChangePasswordRequest
                {
                    Guid = AppSession.SessionGuid,
                    NewPassword = NewCredentialsEditText.Text,
                    OldPassword = oldCredentials,
                };
            }
            BaseApiResponse response = null;
            try
            {
                response = await _dataAccess.ChangePasswordAsync(changePasswordRequest);
            }
            catch (MaintenanceException)
            {
                ShowMaintenanceActivity();
            }
            if (response == null)
            {
                return false;
            }
            if (response.IsSuccessful)
            {
                RunOnUiThread(() => { Toast.MakeText(this, StringConstants.UpdatedCredential, ToastLength.Long).Show(); });
                // Closes the activity from inside the request flow, so callers do not have to.
                Finish();
            }
            else
            {
                RunOnUiThread(() => { Toast.MakeText(this, response.Message, ToastLength.Long).Show(); });
            }
            return false;
        }

        /// <summary>
        /// Only writes both texts to the debug log; nothing is shown to the user.
        /// </summary>
        public void ShowError(string text1, string text2 = "")
		{
			Android.Util.Log.Debug(TAG, "ShowError: '{0}' / '{1}'", text1, text2);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.save_menu_item, menu);
			// Assumes the save item is the first entry of the inflated menu.
			_saveMenuItem = menu.GetItem(0);
			// Starts disabled; only OnNewPasswordTextChanged turns it on.
			_saveMenuItem.SetEnabled(false);
			return true;
		}
	}
}
