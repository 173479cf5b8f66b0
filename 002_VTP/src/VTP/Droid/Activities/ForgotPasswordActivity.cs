/*
 * Lets the user ask for a password reset by e-mail. Typing toggles the Done menu item, and Done
 * validates the address, then sends a ForgotPasswordRequest on a worker task behind a loading
 * overlay. A successful reply has any {email} placeholder in its message replaced with the typed
 * address. It is stored in AppSession.SessionMessage for the screen that resumes next, and this
 * activity closes. A failed or missing reply leaves the screen open with a snackbar.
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
    /// Requests a password reset e-mail. The request also carries the client IP, a fixed browser
    /// type and the operating system.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ForgotPasswordActivity : BaseActivity
    {

        /// <summary>
        /// Backing fields for the lazily looked-up views and the menu item; _doneMenuItem stays
        /// null until OnCreateOptionsMenu runs.
        /// </summary>
        private EditText _forgotPasswordEmailEditText;
        private IMenuItem _doneMenuItem;
        private LinearLayout _forgotPassLayout;
        /// <summary>
        /// One data-access instance per activity, used in this file only by OnDoneButton.
        /// </summary>
        private DroidDataAccess _dataAccess = new DroidDataAccess();

        /// <summary>
        /// Looks the view up on first read and caches it; a read before SetContentView gets null,
        /// which is not cached, so a later read tries again.
        /// </summary>
        public EditText ForgotPasswordEmailEditText => _forgotPasswordEmailEditText = _forgotPasswordEmailEditText ?? FindViewById<EditText>(Resource.Id.forgotPasswordEmailEditText);

        public LinearLayout ForgotPassLayout => _forgotPassLayout = _forgotPassLayout ?? FindViewById<LinearLayout>(Resource.Id.forgotPassLinearLayout);

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_forgot_pass);
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.profile_toolBar);
            var title = toolbar.FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.dynamicTitleTextView);
            title.Text = "Forgot Password";
            SetSupportActionBar(toolbar);
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            // Every edit re-evaluates whether Done is enabled; the handler is attached after
            // SetContentView so the lookup finds the field.
            ForgotPasswordEmailEditText.TextChanged += OnEmailEditTextChanged;
        }

        private void OnEmailEditTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text set before OnCreateOptionsMenu finds no menu item yet; the menu starts with
            // Done disabled.
            if (!string.IsNullOrEmpty(ForgotPasswordEmailEditText.Text))
            {
                _doneMenuItem?.SetEnabled(true);
            }
            else
            {
                _doneMenuItem?.SetEnabled(false);
            }
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home closes the screen and Done starts the request; both report the item as handled.
            // OnDoneButton is async void, so this returns before the request finishes.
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

        private bool ValidateEmail()
        {
            var valid = true;
            // An empty field short-circuits before IsValidEmail runs; either failure shows the
            // same snackbar on ForgotPassLayout.
            if (string.IsNullOrEmpty(ForgotPasswordEmailEditText.Text) || !syberia.Helpers.CommonValidations.IsValidEmail(ForgotPasswordEmailEditText.Text))
            {
                Snackbar.Make(ForgotPassLayout, StringConstants.InvalidEmail, Snackbar.LengthLong)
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
            var forgotPasswordRequest = new ForgotPasswordRequest
            {
                EmailAddress = ForgotPasswordEmailEditText.Text,
                BrowserType = "Google",
                ClientIp = GetIPAddress(),
                OperatingSystem = "Android"
            };

            // The overlay is dismissed on both exits below: inside the failure branch and before
            // Finish.
            AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, MaskType.Black);
            BaseApiResponse forgotPasswordResponse = null;
            try
            {
                // The response is written from inside the task through the captured local, so it
                // stays null if the call throws.
                await System.Threading.Tasks.Task.Run(async () =>
                {
                    forgotPasswordResponse = await _dataAccess.ForgotPasswordAsync(forgotPasswordRequest);
                });

            }
            catch (MaintenanceException)
            {
                // After the maintenance screen is shown the response is still null, so the failure
                // branch below also shows the generic error snackbar.
                ShowMaintenanceActivity();
            }
            catch (Exception)
            {
                // Any other exception is treated like no reply and ends in the generic
                // internal-error snackbar.
                forgotPasswordResponse = null;
            }
            if (forgotPasswordResponse == null || !forgotPasswordResponse.IsSuccessful)
            {
                // On a failed reply the server message is both shown now and stored for the next
                // screen, yet the activity stays open.
                if (forgotPasswordResponse != null)
                {
                    Snackbar.Make(ForgotPassLayout, forgotPasswordResponse.Message, Snackbar.LengthLong).SetAction("Action", (View.IOnClickListener)null).Show();
                    AppSession.SessionMessage = forgotPasswordResponse.Message.Replace("{email}", ForgotPasswordEmailEditText.Text);
                }
                else
                {
                    Snackbar.Make(ForgotPassLayout, StringConstants.InternalErrorMessage, Snackbar.LengthLong).SetAction("Action", (View.IOnClickListener)null).Show();
                }
                AndHUD.Shared.Dismiss(this);
                return;
            }
            AndHUD.Shared.Dismiss(this);
            // The snackbar is attached to a view that Finish is about to close, so the stored
            // session message is what the user sees afterwards.
            Snackbar.Make(ForgotPassLayout, forgotPasswordResponse.Message, Snackbar.LengthLong).SetAction("Action", (View.IOnClickListener)null).Show();
            AppSession.SessionMessage = forgotPasswordResponse.Message.Replace("{email}", ForgotPasswordEmailEditText.Text);
            Finish();

        }

        /// <summary>
        /// Done is taken as the menu's first item and starts disabled until the e-mail field has
        /// text.
        /// </summary>
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_done, menu);
            _doneMenuItem = menu.GetItem(0);
            _doneMenuItem.SetEnabled(false);
            return true;
        }
    }
}
