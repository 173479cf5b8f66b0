/*
 * Runs the sign-up step where the user picks a username and password. Each field is checked when
 * it loses focus, and its border and label colour change with the result. Continue re-checks all
 * three fields, asks the server on a background task whether the username is free, and on success
 * stores the credentials on the shared CurrentCustomer. The next screen depends on an earlier
 * customer search: payment info if it succeeded, contact info otherwise.
 */
using System;
using AndroidX.AppCompat.Widget;
using VTP.Droid.Helpers;
using VTP.Model;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Models;
using VTP.Droid.Utilities;
using VTP.ViewModels;
using syberia.Helpers;
using syberia.Model;

namespace VTP.Droid.Activities
{
    [Activity(
        Label = "",
        MainLauncher = false,
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class PasswordDetailsActivity : BaseActivity
    {
        #region Class Pointers
        /// <summary>
        /// View references filled lazily by the properties below.
        /// </summary>
        TextView _credentialText;
        TextView _confirmCredentialText;
        TextView _usernameText;
        EditText _usernameEditText;
        EditText _credentialEditText;
        EditText _confirmCredentialEditText;
        Button _credentialsContinueButton;
        /// <summary>
        /// Error icon for the username field; its bounds are set in OnCreate because SetError draws
        /// a drawable only after its bounds are set.
        /// </summary>
        Android.Graphics.Drawables.Drawable _iconError;

        private CurrentCustomer _vm;
        #endregion

        #region Properties
        public CurrentCustomer CurrentCustomerInfo
        {
            get
            {
                // Resolved once from the service locator and cached; it carries the data gathered
                // across sign-up screens.
                return _vm ?? (_vm = CommonServiceLocator.ServiceLocator.Current.GetInstance<CurrentCustomer>());
            }
        }
        /// <summary>
        /// Each view property finds its view on first read and caches it, so none may be read
        /// before SetContentView in OnCreate.
        /// </summary>
        public TextView UsernameText
        {
            get
            {
                return _usernameText ?? (_usernameText = FindViewById<TextView>(Resource.Id.usernameText));
            }
        }
        public TextView CredentialText
        {
            get
            {
                return _credentialText ?? (_credentialText = FindViewById<TextView>(Resource.Id.credentailText));
            }
        }
        public TextView ConfirmCredentialText
        {
            get
            {
                return _confirmCredentialText ?? (_confirmCredentialText = FindViewById<TextView>(Resource.Id.confirmCredentialText));
            }
        }
        public EditText UsernameEditText
        {
            get
            {
                return _usernameEditText ?? (_usernameEditText = FindViewById<EditText>(Resource.Id.usernameEditText));
            }
        }
        public EditText CredentialEditText
        {
            get
            {
                return _credentialEditText ?? (_credentialEditText = FindViewById<EditText>(Resource.Id.credentailEditText));
            }
        }
        public EditText ConfirmCredentialEditText
        {
            get
            {
                return _confirmCredentialEditText ?? (_confirmCredentialEditText = FindViewById<EditText>(Resource.Id.confirmCredentialEditText));
            }
        }
        public Button CredentialsContinueButton
        {
            get
            {
                return _credentialsContinueButton ?? (_credentialsContinueButton = FindViewById<Button>(Resource.Id.credentailsContinueButton));
            }
        }
        #endregion

        #region Overriden Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(PasswordDetailsActivity);
            SetContentView(Resource.Layout.LayoutPasswordDetails);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            Android.Widget.TextView pageTitle = toolbar.FindViewById<AppCompatTextView>(Resource.Id.title_textview);
            pageTitle.Text = "Username & Password";
            // The toolbar becomes the action bar before the up arrow is enabled on it, and that
            // arrow's clicks reach OnOptionsItemSelected.
            SetSupportActionBar(toolbar);

            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            VtpLogger.LogInformation(ActivityTag, $"{nameof(OnCredentialsContinueButtonClick)}: Value of SignInType is {CurrentCustomerInfo.SignInType}");

            CredentialEditText.FocusChange += PasswordEditText_FocusChange;
            ConfirmCredentialEditText.FocusChange += ConfirmPasswordEditText_FocusChange;
            UsernameEditText.FocusChange += UsernameEditText_FocusChange;
            CredentialsContinueButton.Click += OnCredentialsContinueButtonClick;

            _iconError = GetDrawable(Resource.Drawable.round_error_white_36);
            // Sized to its natural width and height, which is what lets it appear when
            // UsernameEditText.SetError is called.
            _iconError.SetBounds(0, 0, _iconError.IntrinsicWidth, _iconError.IntrinsicHeight);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// When offline, or when AllDataEntered fails, the handler returns before the HUD is shown.
        /// Otherwise the HUD stays up until one of the exit paths below dismisses it, and the user
        /// stays on this screen unless the username comes back available.
        /// </summary>
        private async void OnCredentialsContinueButtonClick(object sender, EventArgs e)
        {
            // check if user username is available
            if (!NetworkConnectivity.IsOnline(this))
            {
                return;
            }
            if (!AllDataEntered())
            {
                return;
            }
            AndroidHUD.AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1,
                        AndroidHUD.MaskType.Black);

            IsSocialAccountAvailableResponse response = null;
            try
            {
                await System.Threading.Tasks.Task.Run(async () =>
                {
                    // Awaited before the request is built, so AppSession.SessionGuid is read only
                    // after the session check has finished.
                    await CheckForValidSession();

                    // The availability check sends the username trimmed on both ends.
                    var request = new UserNameAvailable
                    {
                        UserName = UsernameEditText.Text.Trim(),
                        Guid = AppSession.SessionGuid,
                    };

                    // Exceptions thrown inside the task surface at the await and are handled by
                    // the catches below.
                    response = await DroidDataAccess.IsUsernameAvailableAsync(request);
                });

            }
            catch (MaintenanceException ex)
            {
                // The maintenance screen dismisses the HUD and takes the place of this one.
                ShowMaintenanceActivity(true);
                return;
            }
            catch (Exception)
            {
                AndroidHUD.AndHUD.Shared.Dismiss(this);
                Toast.MakeText(this, "Failed to process request, please try later", ToastLength.Short).Show();
                return;
            }

            // Reached with response null after a server reply without data, which shows the
            // not-available toast.
            if (response == null || !response.IsAvailable)
            {
                //show error message
                AndroidHUD.AndHUD.Shared.Dismiss(this);
                Toast.MakeText(this, StringConstants.UsernameNotAvailable, ToastLength.Short).Show();
                return;
            }

            //success case: move to payment-info OR contact-info screen
            AndroidHUD.AndHUD.Shared.Dismiss(this);

            // Both values are stored with only trailing whitespace removed.
            var user = new UsernameAndPasswordViewModel
            {
                Username = UsernameEditText.Text.TrimEnd(),
                Password = CredentialEditText.Text.TrimEnd(),
            };
            CurrentCustomerInfo.SetUsernameAndPasswordForAccount(user);

            // Only a non-null search response that reports success leads to payment info; a
            // missing one leads to contact info. This activity is not finished, so it stays
            // beneath the next screen.
            if (CurrentCustomerInfo.SearchCustomerResponse != null && CurrentCustomerInfo.SearchCustomerResponse.IsSuccessful)
            {
                StartActivity(new Intent(this, typeof(AddPaymentInfoActivity)));
            }
            else
            {
                StartActivity(new Intent(this, typeof(ContactInfoScreenActivity)));
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so at most one toast is
        /// shown. Example: for username "ab", if IsValidUserName accepts it, the length check fails
        /// next with UsernameValidation, and the password fields are not checked. Returns true only
        /// when all four checks pass.
        /// </summary>
        private bool AllDataEntered()
        {
            var AllOK = true;

            if (string.IsNullOrEmpty(UsernameEditText.Text) || !CommonValidations.IsValidUserName(UsernameEditText.Text))
            {
                Toast.MakeText(this, StringConstants.UsernameValidationMessage, ToastLength.Short).Show();
                AllOK = false;
            }
            else if (UsernameEditText.Text.Length < 3)
            {
                Toast.MakeText(this, StringConstants.UsernameValidation, ToastLength.Short).Show();
                AllOK = false;
            }
            else if (string.IsNullOrEmpty(CredentialEditText.Text) || !CommonValidations.IsValidPassword(CredentialEditText.Text))
            {
                Toast.MakeText(this, StringConstants.PasswordValidationMessage, ToastLength.Short).Show();
                AllOK = false;
            }
            else if (string.IsNullOrEmpty(ConfirmCredentialEditText.Text) || !CommonValidations.IsValidConfirmPassword(CredentialEditText.Text, ConfirmCredentialEditText.Text))
            {
                Toast.MakeText(this, StringConstants.ConfirmPasswordValidationMessage, ToastLength.Short).Show();
                AllOK = false;
            }

            return AllOK;
        }

        /// <summary>
        /// Gaining focus while empty gives a blue border and label. Losing focus with an invalid
        /// username sets the error icon and turns the field red. Losing focus with fewer than three
        /// characters only toasts and leaves the styling as it was. Every other case, including
        /// gaining focus with text present, restores the green border and black label.
        /// </summary>
        private void UsernameEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus && string.IsNullOrEmpty(UsernameEditText.Text))
            {
                UsernameEditText.SetBackgroundResource(Resource.Drawable.edit_text_border_blue_background_green);
                UsernameText.SetTextColor(Color.Blue);
            }
            else if (!e.HasFocus && !CommonValidations.IsValidEditUsername(UsernameEditText.Text))
            {
                UsernameEditText.SetError(StringConstants.InvalidUsername, _iconError);
                UsernameEditText.SetBackgroundResource(Resource.Drawable.edit_text_border_red_background_green);
                UsernameText.SetTextColor(Color.Red);
            }
            else if (!e.HasFocus && UsernameEditText.Text.Length < 3)
            {
                Toast.MakeText(this, StringConstants.UsernameValidation, ToastLength.Short).Show();
            }
            else
            {
                UsernameEditText.SetBackgroundResource(Resource.Drawable.background_corner_radius_green_border);
                UsernameText.SetTextColor(Color.Black);
            }
        }

        private void ConfirmPasswordEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus && string.IsNullOrEmpty(ConfirmCredentialEditText.Text))
            {
                ConfirmCredentialEditText.SetBackgroundResource(Resource.Drawable.edit_text_border_blue_background_green);
                ConfirmCredentialText.SetTextColor(Color.Blue);
            }
            else if (!e.HasFocus && !CommonValidations.IsValidConfirmPassword(CredentialEditText.Text, ConfirmCredentialEditText.Text))
            {
                // Passing null puts no icon next to the error message, unlike the username field.
                ConfirmCredentialEditText.SetError(StringConstants.ConfirmPasswordValidationMessage, null);
                ConfirmCredentialEditText.SetBackgroundResource(Resource.Drawable.edit_text_border_red_background_green);
                ConfirmCredentialText.SetTextColor(Color.Red);
            }
            else
            {
                ConfirmCredentialEditText.SetBackgroundResource(Resource.Drawable.background_corner_radius_green_border);
                ConfirmCredentialText.SetTextColor(Color.Black);
            }
        }

        private void PasswordEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus && string.IsNullOrEmpty(CredentialEditText.Text))
            {
                CredentialEditText.SetBackgroundResource(Resource.Drawable.edit_text_border_blue_background_green);
                CredentialText.SetTextColor(Color.Blue);
            }
            else if (!e.HasFocus && !CommonValidations.IsValidPassword(CredentialEditText.Text))
            {
                CredentialEditText.SetError(StringConstants.PasswordValidationMessage, null);
                CredentialEditText.SetBackgroundResource(Resource.Drawable.edit_text_border_red_background_green);
                CredentialText.SetTextColor(Color.Red);
            }
            else
            {
                CredentialEditText.SetBackgroundResource(Resource.Drawable.background_corner_radius_green_border);
                CredentialText.SetTextColor(Color.Black);
            }
        }

        /// <summary>
        /// The up arrow closes this screen; the item is still handed to the base class, and its
        /// return value is used.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }
        #endregion

    }
}
