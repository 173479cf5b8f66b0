/*
 * Lets a user look up a previous trip by email address and reservation number, then offers to
 * start a new reservation from it. OnCreate inflates the layout and wires the handlers; the view
 * properties look their views up lazily, so they only work once the layout is set. The focus
 * handlers restyle each field and its label as the user moves between them. A search click
 * validates the input, shows a blocking progress overlay, and runs the lookup off the UI thread.
 * It then reports the outcome with a toast or, on success, a dialog whose "Yes" branch stores the
 * result in the shared CurrentCustomer before opening the contact info screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using AndroidHUD;
using AndroidX.AppCompat.Widget;
using CommonServiceLocator;
using syberia.Helpers;
using System;
using System.Threading.Tasks;
using VTP.Droid.Activities;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Models;
using VTP.Droid.Utilities;
using VTP.Model;

namespace VTP.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReservationSearchActivity : BaseActivity
    {
        private EditText _emailEditText;
        private EditText _reservationNumberEditText;
        private TextView _emailText;
        private TextView _reservationText;
        private Button _searchButton;
        private ImageView _reservationHelpImage;
        /// <summary>
        /// Warning icon shown beside the email field when it fails validation; its bounds are set
        /// once in OnCreate.
        /// </summary>
        private Drawable _iconError;
        public const string CLOSEDACCOUNTCONTACTINFO = "ClosedAccountContactInfo";
        private CurrentCustomer _vm;
        private DroidDataAccess _dataAccess = new DroidDataAccess();

        /// <summary>
        /// Resolved from the service locator on first use and then cached for the life of this
        /// activity.
        /// </summary>
        public CurrentCustomer CurrentCustomerInfo => _vm ??= ServiceLocator.Current.GetInstance<CurrentCustomer>();
        /// <summary>
        /// Each view property calls FindViewById once and caches the result; a null result is not
        /// cached, so a call made before SetContentView looks the view up again later.
        /// </summary>
        public ImageView ReservationHelpImage => _reservationHelpImage ??= FindViewById<ImageView>(Resource.Id.reservationSearchHelp);
        public EditText ReservationNumberEditText => _reservationNumberEditText ??= FindViewById<EditText>(Resource.Id.reservationNumberField);
        public EditText EmailEditText => _emailEditText ??= FindViewById<EditText>(Resource.Id.emailField);
        public TextView EmailText => _emailText ??= FindViewById<TextView>(Resource.Id.emailText);
        public TextView ReservationText => _reservationText ??= FindViewById<TextView>(Resource.Id.reservationNumberText);
        public Button SearchButton => _searchButton ??= FindViewById<Button>(Resource.Id.searchButton);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Must run before any view property is read, or the lookups find nothing.
            SetContentView(Resource.Layout.ReservationSearch);
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            var toolbarTitle = toolbar.FindViewById<AppCompatTextView>(Resource.Id.toolbar_title);
            toolbarTitle.Text = "Reservation Search";
            SetSupportActionBar(toolbar);
            // The toolbar's up arrow is what OnOptionsItemSelected treats as the Home item.
            if (SupportActionBar != null )
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            SearchButton.Click += OnSearchButtonClick;
            ReservationNumberEditText.FocusChange += OnReservationFocusChange;
            EmailEditText.FocusChange += OnEmailFocusChange;
            ReservationHelpImage.Click += OnReservationHelpClick;
            _iconError = GetDrawable(Resource.Drawable.uiexclamation);
            // A drawable passed to SetError must already have bounds, or the icon is not drawn;
            // intrinsic size keeps it at its natural dimensions.
            _iconError.SetBounds(0, 0, _iconError.IntrinsicWidth, _iconError.IntrinsicHeight);
        }

        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {
            // Up navigation goes to the login help screen instead of simply popping back, and this
            // screen is finished so it does not remain in the back stack.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                var loginHelpIntent = new Intent(this, typeof(LoginHelpActivity));
                StartActivity(loginHelpIntent);
                Finish();
            }
            // Base handling still runs for every item, including Home after the redirect.
            return base.OnOptionsItemSelected(item);
        }

        private void OnReservationHelpClick(object sender, EventArgs e)
        {
            var reservationSearchHelpIntent = new Intent(this, typeof(ReservationSearchHelpActivity));
            StartActivity(reservationSearchHelpIntent);
        }

        private void OnEmailFocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            // Gaining focus on an empty field highlights it in blue, losing focus with an invalid
            // address marks it in red with the icon, and any other case restores the plain border
            // and black label.
            if (e.HasFocus && string.IsNullOrEmpty(EmailEditText.Text))
            {
                EmailEditText.SetBackgroundResource(Resource.Drawable.border_on_signal);
                EmailText.SetTextColor(Color.Blue);
            }
            else if (!e.HasFocus && !CommonValidations.IsValidEmail(EmailEditText.Text))
            {
                EmailEditText.SetError(StringConstants.InvalidEmail, _iconError);
                EmailEditText.SetBackgroundResource(Resource.Drawable.border_error);
                EmailText.SetTextColor(Color.Red);
            }
            else
            {
                EmailEditText.SetBackgroundResource(Resource.Drawable.border);
                EmailText.SetTextColor(Color.Black);
            }
        }

        private void OnReservationFocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            // Only emptiness is checked on blur here; a non-numeric value such as "12a" passes
            // until the search itself tries to convert it.
            if (e.HasFocus && string.IsNullOrEmpty(ReservationNumberEditText.Text))
            {
                ReservationNumberEditText.SetBackgroundResource(Resource.Drawable.border_on_signal);
                ReservationText.SetTextColor(Color.Blue);
            }
            else if (!e.HasFocus && string.IsNullOrEmpty(ReservationNumberEditText.Text))
            {
                // Unlike the email field, no icon is passed, so only the message is shown.
                ReservationNumberEditText.SetError("Invalid Reservation Number", null);
                ReservationNumberEditText.SetBackgroundResource(Resource.Drawable.border_error);
                ReservationText.SetTextColor(Color.Red);
            }
            else
            {
                ReservationNumberEditText.SetBackgroundResource(Resource.Drawable.border);
                ReservationText.SetTextColor(Color.Black);
            }
        }


        /// <summary>
        /// Async void because it is an event handler; any exception that escapes the try block
        /// would go unobserved, so each outcome is handled inside.
        /// </summary>
        private async void OnSearchButtonClick(object sender, EventArgs e)
        {
            // On invalid input, AllDataEntered has already shown the toast, and no overlay is
            // shown.
            if (!AllDataEntered())
            {
                return;
            }

            // The black mask blocks input, which keeps the button from being pressed again while
            // the request runs.
            AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, MaskType.Black);

            SearchCustomerResponse response = null;
            try
            {
                // The email is sent upper-cased. Convert.ToInt32 throws for text like "12a" or a
                // value above int.MaxValue such as "3000000000", and the generic catch below
                // handles both.
                SearchCustomerRequest request = new SearchCustomerRequest()
                {
                    Email = EmailEditText.Text.ToUpper(),
                    TripId = Convert.ToInt32(ReservationNumberEditText.Text),
                };

                // The request runs on a thread-pool thread. Code after the await resumes on the UI
                // context, which the toast and dialog calls need.
                await Task.Run(async () =>
                {
                    response = await _dataAccess.GetClosedAccountsAsync(request);
                });
            }
            catch (MaintenanceException)
            {
                ShowMaintenanceActivity(true);
                return;
            }
            catch (syberia.Droid.ApiAccessor.Exceptions.LoginException)
            {
                DismissProgressBar(this);
                Toast.MakeText(this, StringConstants.SessionExpired, ToastLength.Short).Show();
                return;
            }
            catch (Exception)
            {
                DismissProgressBar(this);

                // When the call throws, response is never assigned, so in practice this falls back
                // to the fixed text.
                string message = response?.Message ?? "Unable to find the data";

                Toast.MakeText(this, message, ToastLength.Short).Show();
                return;
            }

            DismissProgressBar(this);

            // A completed call that returned nothing is reported with the generic try-later
            // message.
            if (response == null)
            {
                Toast.MakeText(this, StringConstants.TryAgainLaterMessage, ToastLength.Long).Show();
                return;
            }

            if (!response.IsSuccessful)
            {
                Toast.MakeText(this, response.Message, ToastLength.Long).Show();
            }
            else
            {
                // The response captured here is what the "Yes" branch hands to CurrentCustomer.
                // Either button finishes this screen.
                VtpAlertDialog.ShowMessage(this, "Success", "Your previous trip has been found, would you like to start a new reservation?", "Yes", (obj, args) =>
                {
                    CurrentCustomerInfo.SetCloseAccountSearch(response);
                    this.StartActivity(new Intent(this, typeof(ContactInfoScreenActivity)));
                    Finish();
                }, "No, Thanks", (obj, args) =>
                {
                    Finish();
                });
            }
        }

        private bool AllDataEntered()
        {
            // Email is checked first and only the first failing field is reported, so an empty
            // email with an empty reservation number shows just the email message.
            bool proceed = true;
            if (string.IsNullOrEmpty(EmailEditText.Text) || !CommonValidations.IsValidEmail(EmailEditText.Text))
            {
                Toast.MakeText(this, StringConstants.InvalidEmail, ToastLength.Short).Show();
                proceed = false;
            }
            else if (string.IsNullOrEmpty(ReservationNumberEditText.Text))
            {
                Toast.MakeText(this, "Invalid Reservation Number", ToastLength.Short).Show();
                proceed = false;
            }

            return proceed;
        }
    }
}
