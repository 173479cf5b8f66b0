/*
 * Sends a username reminder request for a typed e-mail address. Edits to the field enable Done
 * once the menu exists. Done validates the address, shows a loading overlay and awaits
 * ForgotUsernameAsync on a worker task. On success the overlay is dismissed, the server message
 * with {email} filled in is stored in AppSession.SessionMessage and the activity finishes. On
 * failure a snackbar appears and the screen stays open.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Text;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.Snackbar;
using AndroidHUD;
using syberia.Helpers;
using syberia.Model;
using VTP.Model;
using VTP.Droid.Models;
using VTP.Droid.ApiAccessor.Exceptions;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Sends a username reminder to an e-mail address and hands the server's message back through
    /// AppSession.SessionMessage.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ForgotUsernameActivity : BaseActivity
    {

        /// <summary>
        /// Lazily filled view references and the Done item, which stays null until
        /// OnCreateOptionsMenu runs.
        /// </summary>
        private EditText _emailEditText;
        private LinearLayout _forgotUserLayout;
        private IMenuItem _doneMenuItem;
        private DroidDataAccess _dataAccess = new DroidDataAccess();

        /// <summary>
        /// Cached after the first successful lookup; a null result is not stored, so a read before
        /// SetContentView is retried on the next read.
        /// </summary>
        public EditText EmailEditText => _emailEditText = _emailEditText ?? FindViewById<EditText>(Resource.Id.emailEditText);

        public LinearLayout ForgotUserLayout => _forgotUserLayout = _forgotUserLayout ?? FindViewById<LinearLayout>(Resource.Id.forgotUsernameLinearLayout);

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_forgot_username);
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.profile_toolBar);
            var title = toolbar.FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.dynamicTitleTextView);
            title.Text = "Forgot Username";
            SetSupportActionBar(toolbar);
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            // Subscribed after SetContentView so the property lookup finds the field.
            EmailEditText.TextChanged += OnEmailEditTextChanged;
        }

        private void OnEmailEditTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text can change before the menu exists; without this guard the first edit would hit
            // a null menu item.
            if (_doneMenuItem == null)
            {
                return;
            }
            // Any non-empty text enables Done; whether it is a valid address is checked only when
            // Done is tapped, and clearing the field disables Done again.
            if (!string.IsNullOrEmpty(EmailEditText.Text))
            {
                _doneMenuItem.SetEnabled(true);
            }
            else
            {
                _doneMenuItem.SetEnabled(false);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Handled items return true; OnDoneButton is async void, so the menu callback returns
            // before the request completes.
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    break;
                case Resource.Id.doneAction:
                    OnDoneButton();
                    break;
                default:
                    return base.OnOptionsItemSelected(item);
            }
            return true;
        }


        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_done, menu);
            // Done is the first item of menu_done and starts disabled.
            _doneMenuItem = menu.GetItem(0);
            _doneMenuItem.SetEnabled(false);
            return true;
        }

        /// <summary>
        /// Shows a snackbar and returns false for an empty or rejected address.
        /// </summary>
        private bool ValidateEmail()
        {
            var valid = true;
            if (string.IsNullOrEmpty(EmailEditText.Text) || !syberia.Helpers.CommonValidations.IsValidEmail(EmailEditText.Text))
            {
                Snackbar.Make(ForgotUserLayout, StringConstants.InvalidEmail, Snackbar.LengthLong)
                    .SetAction("Action", (View.IOnClickListener)null).Show();
                valid = false;
            }
            return valid;
        }

        private async void OnDoneButton()
        {
            if (!ValidateEmail())
            {
                return;
            }
            // Unlike the password-reset request, only EmailAddress is filled in.
            var forgotUsernameRequest = new ForgotUsername_PasswordRequest
            {
                EmailAddress = EmailEditText.Text
            };
            // The overlay covers the screen until one of the two Dismiss calls below.
            AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, MaskType.Black);
            // Stays null unless the call returns, so a maintenance exception leads into the
            // failure branch below.
            BaseApiResponse forgotUsernameResponse = null;
            try
            {
                // The request runs on a worker thread, so the UI work after it is pushed back with
                // RunOnUiThread.
                await System.Threading.Tasks.Task.Run(async () =>
                {
                    forgotUsernameResponse = await _dataAccess.ForgotUsernameAsync(forgotUsernameRequest);
                });
            }
            catch (MaintenanceException)
            {
                // Only MaintenanceException is caught here; the response is left null afterwards.
                ShowMaintenanceActivity(true);
            }
            // Covers a null response (maintenance or no reply) and a server failure; the server
            // message is shown when present, otherwise a generic error. The overlay is dismissed
            // on both paths.
            if (forgotUsernameResponse == null || !forgotUsernameResponse.IsSuccessful)
            {
                RunOnUiThread(() =>
                {
                    Snackbar.Make(ForgotUserLayout, forgotUsernameResponse?.Message ?? StringConstants.InternalErrorMessage, Snackbar.LengthLong).SetAction("Action", (View.IOnClickListener)null).Show();
                    AndHUD.Shared.Dismiss(this);
                });
                return;
            }
		
            AndHUD.Shared.Dismiss(this);
            AppSession.SessionMessage = forgotUsernameResponse.Message.Replace("{email}", EmailEditText.Text);
            Finish();

        }
    }
}
