/*
 * Collects the trip details for a reservation: the arrival date and pickup time, the return date
 * and time, and the rental agency. The details are then saved on the shared CurrentCustomer. One
 * DatePickerDialog and one TimePickerDialog serve both the arrival and the return fields. Each
 * focus handler sets the _hasArrivalDateFocus or _hasReturnDateFocus flag before showing a dialog,
 * and OnDateSet and OnTimeSet read that flag to choose which field to fill, then clear it.
 * OnResume loads the agency list into the spinner and restores earlier choices by replaying those
 * callbacks. The continue button then either sends a change request (when opened from confirmation
 * or sign-in) or moves on to sign-up or payment.
 */
namespace VTP.Droid.Activities
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using GalaSoft.MvvmLight.Ioc;
    using Newtonsoft.Json;
    using VTP.Droid.ApiAccessor.Exceptions;
    using VTP.Droid.Extensions;
    using VTP.Droid.Models;
    using VTP.Droid.Utilities;
    using VTP.Model;
    using syberia.Droid.ApiAccessor.Exceptions;
    using syberia.Helpers;
    using syberia.Model;
    using AndroidX.AppCompat.Widget;
    using CommonServiceLocator;
    using VTP.ViewModels;

    /// <summary>
    ///     Represents the activity for the TripInfo View.
    /// </summary>
    [Activity(Label = "", MainLauncher = false, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TripInfoScreenActivity : BaseActivity, DatePickerDialog.IOnDateSetListener,
                  TimePickerDialog.IOnTimeSetListener
    {
        // Fields
        private Android.App.DatePickerDialog datePickerDialog;

        /// <summary>
        /// Backing store for CurrentCustomerInfo, fetched from the service locator on first use and
        /// reused after that.
        /// </summary>
        private CurrentCustomer _vm;

        // Controls
        private Button _tripInfoContinueButton;

        private EditText _arrivalDateEditText;

        private EditText _pickUpTimeEditText;

        private EditText _returnDateEditText;

        private EditText _returnTimeEditText;

        private ImageView _reasonForTravelImageView;

        private Spinner _rentalSpinner;

        /// <summary>
        /// Routing flags for the shared dialogs: true while the arrival (or return) field is being
        /// edited. OnDateSet and OnTimeSet reset both to false after each call.
        /// </summary>
        private bool _hasArrivalDateFocus;

        private bool _hasReturnDateFocus;

        /// <summary>
        /// Set from the intent extra or the saved bundle in OnCreate, and written back in
        /// OnSaveInstanceState so they survive activity recreation.
        /// </summary>
        private bool _fromConfirmation;

        private bool _fromSignIn;

        /// <summary>
        /// Recomputed by EnableContinueButton after every edit. It is read only on the
        /// from-confirmation path, to refuse a submit that changes nothing.
        /// </summary>
        private bool _enableContinueButton;
        private bool _oldTripInformation;

        /// <summary>
        /// Key used for both the intent extra and the saved-state bundle entry.
        /// </summary>
        private const string FROMCONFIRMATION = "FromConfirmation";

        /// <summary>
        /// Holds the choices being made: RentalCompany is set as the spinner selection changes, and
        /// the two dates are copied in only when continue passes validation.
        /// </summary>
        private TripInfoViewModel _tripInfoViewModel = new TripInfoViewModel();

        /// <summary>
        ///     The time picker dialog.
        /// </summary>
        private TimePickerDialog timePickerDialog;

        /// <summary>
        ///     The return date.
        /// </summary>
        public DateTime? ReturnDate;

        /// <summary>
        ///     The arrival date.
        /// </summary>
        public DateTime? ArrivalDate;

        public CurrentCustomer CurrentCustomerInfo
        {
            // Resolved lazily, so every screen that asks the locator for CurrentCustomer shares
            // this trip info.
            get { return _vm ?? (_vm = ServiceLocator.Current.GetInstance<CurrentCustomer>()); }
        }

        /// <summary>
        ///     Gets the _tripInfoContinueButton.
        /// </summary>
        public Button TripInfoContinueButton
        {
            // Like the other control properties below, this one finds the view on first access and
            // caches it. It must therefore not be read before SetContentView in OnCreate.
            get => _tripInfoContinueButton ?? (_tripInfoContinueButton = FindViewById<Button>(Resource.Id.tripInfoContinueButton));
        }

        public EditText ArrivalDateEditText
        {
            get => _arrivalDateEditText ?? (_arrivalDateEditText = FindViewById<EditText>(Resource.Id.arrivalDateEditText));
        }
        public EditText PickUpTimeEditText
        {
            get => _pickUpTimeEditText ?? (_pickUpTimeEditText = FindViewById<EditText>(Resource.Id.pickUpTimeEditText));
        }

        public EditText ReturnDateEditText
        {
            get => _returnDateEditText ?? (_returnDateEditText = FindViewById<EditText>(Resource.Id.returnDateEditText));
        }

        public EditText ReturnTimeEditText
        {
            get => _returnTimeEditText ?? (_returnTimeEditText = FindViewById<EditText>(Resource.Id.returnTimeEditText));
        }

        public Spinner RentalSpinner
        {
            get => _rentalSpinner ?? (_rentalSpinner = FindViewById<Spinner>(Resource.Id.rentalSpinner));
        }

        /// <summary>
        ///     The on create.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // ActivityTag is the tag passed to VtpLogger for this screen's log lines.
            ActivityTag = nameof(TripInfoScreenActivity);

            SetContentView(Resource.Layout.activityTripInfo);
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);

            var toolbarTitle = toolbar.FindViewById<AppCompatTextView>(Resource.Id.title);
            toolbarTitle.Text = "Reservation Information";

            SetSupportActionBar(toolbar);
            
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            // After recreation the saved bundle is used; on a first launch the starting intent's
            // extras are used. Both default to false when absent.
            if (savedInstanceState != null)
            {
                this._fromConfirmation = savedInstanceState.GetBoolean(FROMCONFIRMATION);
                this._fromSignIn = savedInstanceState.GetBoolean("Fromlogin");
            }
            else
            {
                this._fromConfirmation = this.Intent.GetBooleanExtra(FROMCONFIRMATION, false);
                this._fromSignIn = this.Intent.GetBooleanExtra("Fromlogin", false);
            }
            VtpLogger.LogInformation(ActivityTag, $"{nameof(OnContinueButtonClick)}: Value of SignInType is {CurrentCustomerInfo.SignInType}");
            TripInfoContinueButton.Click += OnContinueButtonClick;

            // Create DatePicker Dialog
            var now = DateTimeExtensions.EasternTime(DateTime.Now);
            // Android date pickers count months from zero, so the current Eastern month is passed
            // minus one.
            this.datePickerDialog = new Android.App.DatePickerDialog(this, this, now.Year, now.Month - 1, now.Day);
            // The time picker starts one hour past the current Eastern time and uses a 12-hour
            // clock (the false argument).
            var time = DateTimeExtensions.EasternTime(DateTime.Now).AddHours(1);
            var hour = time.Hour;
            var minute = time.Minute;
            this.timePickerDialog = new TimePickerDialog(this, this, hour, minute, false);

            // The text fields act as buttons. Gaining focus opens a picker, and the handlers clear
            // focus again so that a later tap fires a new focus change.
            this.ArrivalDateEditText.FocusChange += this.ArrivalDateEditText_FocusChange;
            this.PickUpTimeEditText.FocusChange += this.PickUpTimeEditText_FocusChange;
            this.ReturnDateEditText.FocusChange += this.ReturnDateEditText_FocusChange;
            this.ReturnTimeEditText.FocusChange += this.ReturnTimeEditText_FocusChange;
            this.RentalSpinner.ItemSelected += OnRentalAgencySelected;

            // When opened after sign-in, the button submits an update instead of continuing the
            // sign-up flow, so its label changes.
            if(_fromSignIn)
            {
                TripInfoContinueButton.Text = "UPDATE";
            }
        }

        /// <summary>
        /// Compares the current choices with the trip info stored on CurrentCustomer. If any of the
        /// agency code, arrival or return differs, the button counts as enabled. With no stored
        /// trip info it stays false, which blocks the from-confirmation submit.
        /// </summary>
        private void EnableContinueButton()
        {
            if (CurrentCustomerInfo.TripInfoViewModel != null)
            {
                if (_tripInfoViewModel.RentalCompany != CurrentCustomerInfo.TripInfoViewModel.RentalCompany || this.ArrivalDate != CurrentCustomerInfo.TripInfoViewModel.ArrivalDate || this.ReturnDate != CurrentCustomerInfo.TripInfoViewModel.ReturnDate)
                {
                    _enableContinueButton = true;
                }
                else
                {
                    _enableContinueButton = false;
                }
            }
            else
            {
                _enableContinueButton = false;
            }
        }

        /// <summary>
        /// Handles the FocusChange event of the PickUpTimeEditText control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="View.FocusChangeEventArgs"/> instance containing the event data.</param>
        private void PickUpTimeEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Marks the arrival side as active so that the time chosen in the shared dialog lands
            // in ArrivalDate and the pickup field.
            if (e.HasFocus && !this.IsFinishing)
            {
                this._hasReturnDateFocus = false;
                this._hasArrivalDateFocus = true;
                this.timePickerDialog.Show();
                this.PickUpTimeEditText.ClearFocus();
                this.EnableContinueButton();
            }
        }

        /// <summary>
        ///     The arrival_ date_ edit_ text_ focus change.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void ArrivalDateEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus && !this.IsFinishing)
            {
                this._hasArrivalDateFocus = true;
                this._hasReturnDateFocus = false;
                // Setting MinDate to the current system time keeps past days from being picked.
                // This is repeated before each show because OnDateSet also resets it.
                this.datePickerDialog.DatePicker.MinDate = Java.Lang.JavaSystem.CurrentTimeMillis();
                this.datePickerDialog.Show();
                this.ArrivalDateEditText.ClearFocus();
                this.EnableContinueButton();
            }
        }

        private void OnRentalAgencySelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
            // e.Position indexes RentalAgencies directly. This works only because OnResume sorts
            // that list in the same order as the names shown in the spinner.
            _tripInfoViewModel.RentalCompany
                = syberia.Model.AppData.RentalAgencies[e.Position].RentalAgencyCode;

            this.EnableContinueButton();
        }

		/// <summary>
		/// The agency list lives in static AppData, so it is fetched only when nothing is cached
		/// yet. A null service result is replaced by an empty list so the sort and spinner setup in
		/// OnResume still work.
		/// </summary>
		private async Task InitVtpDataAsync()
		{
            DroidDataAccess dataAccess = new DroidDataAccess();
            if (syberia.Model.AppData.RentalAgencies == null)
            {
                syberia.Model.AppData.RentalAgencies =
                    await dataAccess.GetRentalAgencyAsync()
                    ?? new System.Collections.Generic.List<GetCarRentalAgency>();
            }
        }

		protected override async void OnResume()
        {
            base.OnResume();

            try
            {
				// A black-masked loading overlay covers the screen during the fetch; the finally
				// block dismisses it on success, on a maintenance error and on any other
				// exception.
				AndroidHUD.AndHUD.Shared.Show(
					this,
					StringConstants.GenericMessageForLoading,
					maskType: AndroidHUD.MaskType.Black);

                await InitVtpDataAsync();
            }
            catch (MaintenanceException)
            {
                // During maintenance the maintenance screen is shown and the spinner setup and
                // restore below are skipped.
                this.ShowMaintenanceActivity(false, null);
                return;
            }
            finally
            {
				AndroidHUD.AndHUD.Shared.Dismiss(this);
            }

            // The spinner shows agency names in alphabetical order, the list sorted alike so that
            // spinner positions index it.
            syberia.Model.AppData.RentalAgencies.Sort((a, b) => string.Compare(a.RentalAgency, b.RentalAgency));
            var rentalAgencyNames = (from s in syberia.Model.AppData.RentalAgencies select s.RentalAgency).OrderBy(s => s).ToList();
            // Positions in this array match spinner positions, since it is read from the sorted
            // list.
            var rentalAgencyCodes = (from s in syberia.Model.AppData.RentalAgencies select s.RentalAgencyCode).ToArray();

            var dataAdapter = new ArrayAdapter<string>(
                this, Android.Resource.Layout.SimpleSpinnerItem, rentalAgencyNames);
            dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            this.RentalSpinner.Adapter = dataAdapter;

            // Restores earlier choices by calling the picker callbacks directly, with the matching
            // flag set first, so the fields, dates and button state are filled exactly as if the
            // user had picked them.
            if (CurrentCustomerInfo.TripInfoViewModel != null)
            {
                this.ArrivalDate = CurrentCustomerInfo.TripInfoViewModel.ArrivalDate;

                this.ReturnDate = CurrentCustomerInfo.TripInfoViewModel.ReturnDate;

                var tempArrivalDate = this.ArrivalDate.Value;
                var tempReturnDate = this.ReturnDate.Value;
                this._hasArrivalDateFocus = true;
                // The month is lowered by one because OnDateSet expects a zero-based month and
                // adds one back. For example, a stored March date is passed as 2 and rebuilt as 3.
                OnDateSet(null, tempArrivalDate.Year, tempArrivalDate.Month - 1, tempArrivalDate.Day);
                // The flag is set again because OnDateSet cleared both flags on return. If the
                // restored arrival falls earlier today than the current Eastern time, OnTimeSet
                // shows the invalid-time toast and leaves the pickup field as it was.
                this._hasArrivalDateFocus = true;
                OnTimeSet(null, tempArrivalDate.Hour, tempArrivalDate.Minute);
                this._hasReturnDateFocus = true;
                OnDateSet(null, tempReturnDate.Year, tempReturnDate.Month - 1, tempReturnDate.Day);
                this._hasReturnDateFocus = true;
                OnTimeSet(null, tempReturnDate.Hour, tempReturnDate.Minute);

				// The stored agency code is looked up in the sorted list so its index is also its
				// spinner position. If the code is not found, the spinner keeps its default
				// selection.
				var searchIndex = syberia.Model.AppData.RentalAgencies.FindIndex(r => r.RentalAgencyCode == CurrentCustomerInfo.TripInfoViewModel.RentalCompany);
				if (searchIndex >= 0)
                    this.RentalSpinner.SetSelection(searchIndex);
            }
        }

        /// <summary>
        /// Callback received when a permissions request has been completed.
        /// </summary>
        /// <param name="requestCode">Request code.</param>
        /// <param name="permissions">Permissions.</param>
        /// <param name="grantResults">Grant results.</param>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Passes the permission result to Xamarin.Essentials so that its own permission
            // requests can complete, then to the base activity.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        ///     The _ return date edit_ text_ on click.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnReturnDateEditTextClick(object sender, EventArgs e)
        {
            this.datePickerDialog.DatePicker.MinDate = Java.Lang.JavaSystem.CurrentTimeMillis();
            this.datePickerDialog.Show();
        }

        /// <summary>
        ///     The _ continue_ button_ on click.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private async void OnContinueButtonClick(object sender, EventArgs e)
        {
            // From confirmation, a submit with no change from the stored trip info shows an alert
            // and sends nothing.
            if (_fromConfirmation && !_enableContinueButton)
            {
                VtpAlertDialog.ShowModalMessage(this, "", "Oops, there are no changes been updated.", "OK", (obj, args) =>
                {
                    return;
                });
                return;
            }

            if (!NetworkConnectivity.IsOnline(this))
            {
                return;
            }
            // AllDataEntered shows its own toast for the first missing or invalid field, so this
            // returns without one.
            if (!this.AllDataEntered())
            {
                return;
            }

            // The return must be strictly later than the arrival; equal values are rejected as
            // well.
            if (this.ArrivalDate == null || this.ReturnDate == null || this.ArrivalDate >= this.ReturnDate)
            {
                Toast.MakeText(this, StringConstants.InvalidReturnDate, ToastLength.Short).Show();
                return;
            }
            _tripInfoViewModel.ReturnDate = this.ReturnDate.Value;
            _tripInfoViewModel.ArrivalDate = this.ArrivalDate.Value;

            // The trip info is stored on the customer before any request is made. It therefore
            // stays stored even if the request below fails or an early return happens, and later
            // comparisons in EnableContinueButton are made against it.
            CurrentCustomerInfo.SetTripInfoForCustomer(this._tripInfoViewModel);

            DroidDataAccess dataAccess = new DroidDataAccess();
            BaseApiResponse response = null;
            if (this._fromConfirmation)
            {
                if (string.IsNullOrEmpty(this.ReturnDateEditText.Text))
                {
                    Toast.MakeText(this, StringConstants.ChooseReturnDate, ToastLength.Short).Show();
                    return;
                }

                if (string.IsNullOrEmpty(this.ReturnTimeEditText.Text))
                {
                    Toast.MakeText(this, StringConstants.ChooseReturnTime, ToastLength.Short).Show();
                    return;
                }

				AndroidHUD.AndHUD.Shared.Show(
					this,
					StringConstants.GenericMessageForLoading,
					maskType: AndroidHUD.MaskType.Black);

                // If the session GUID differs from the one this screen logged in with, it is
                // refreshed first. A maintenance error leaves the screen. Any other failure clears
                // SessionGuid, which the check below turns into a try-again-later message.
                if (LoginGuid != null && LoginGuid != AppSession.SessionGuid)
                {
                    try
                    {
                        await this.GetLoginGuid();
						LoginGuid = AppSession.SessionGuid;
					}
                    catch (MaintenanceException)
                    {
                        this.ShowMaintenanceActivity(true, null);
                        return;
                    }
                    catch (System.Exception)
                    {
                        AppSession.SessionGuid = null;
                    }
                }

                if (AppSession.SessionGuid == null)
                {
                    DismissProgressBar(this);
                    // The toast is posted through RunOnUiThread so it is shown on the UI thread.
                    this.RunOnUiThread(
                        () =>
                            {
                                Toast.MakeText(this, StringConstants.TryAgainLaterMessage, ToastLength.Long).Show();
                            });
                    return;
                }

                var modifyTripInfoForReservedCustomer = new ModifyTripInfoForReservedCustomer
                                                            {
                                                                EstimatedEndDate = this.ReturnDate.Value,
                                                                EstimatedPickupDate = this.ArrivalDate.Value,
                                                                RentalAgency = _tripInfoViewModel.RentalCompany,
                                                                Guid = AppSession.SessionGuid
                                                            };
                try
                {
                    // The request runs on a worker thread through Task.Run. Exceptions other than
                    // maintenance and login are swallowed, which leaves response null and leads to
                    // the generic message below.
                    response =
                        await Task.Run(async () => await dataAccess.ExtendEndDateForReservationAsync(modifyTripInfoForReservedCustomer));
                }
                catch (MaintenanceException)
                {
                    this.ShowMaintenanceActivity(true, null);
                    return;
                }
                catch (LoginException)
                {
					DismissProgressBar(this);
					Toast.MakeText(this, StringConstants.SessionExpired, ToastLength.Short).Show();
                    return;
                }
                catch (System.Exception)
                {
                }

				DismissProgressBar(this);

                if (response == null || !response.IsSuccessful)
                {
                    // The server's own message is shown when a response exists; otherwise the
                    // generic try-again text is used.
                    Toast.MakeText(this, response?.Message ?? StringConstants.TryAgainLaterMessage, ToastLength.Long).Show();
                    return;
                }

                Toast.MakeText(this, StringConstants.UpdatedSuccessfullyText, ToastLength.Long).Show();

                // Result.Ok tells the calling screen that the change was saved before this screen
                // closes.
                this.SetResult(Result.Ok);
                this.Finish();
                return;
            }

            // After sign-in the same change request is sent with the current SessionGuid as is,
            // without the refresh done on the confirmation path.
            if (_fromSignIn)
            {
				AndroidHUD.AndHUD.Shared.Show(
					this,
					StringConstants.GenericMessageForLoading,
					maskType: AndroidHUD.MaskType.Black);

                var modifyTripInfoForReservedCustomer = new ModifyTripInfoForReservedCustomer
                                                            {
                                                                EstimatedEndDate = this.ReturnDate.Value,
                                                                EstimatedPickupDate = this.ArrivalDate.Value,
                                                                RentalAgency = _tripInfoViewModel.RentalCompany,
                                                                Guid = AppSession.SessionGuid
                                                            };
                try
                {
                    response =
                        await Task.Run(async () => await dataAccess.ExtendEndDateForReservationAsync(modifyTripInfoForReservedCustomer));
                }
                catch (MaintenanceException)
                {
                    this.ShowMaintenanceActivity(true, null);
                    return;
                }
                catch (LoginException)
                {
					DismissProgressBar(this);
					Toast.MakeText(this, StringConstants.SessionExpired, ToastLength.Short).Show();
                    return;
                }
                catch (System.Exception)
                {
                }

				DismissProgressBar(this);

                if (response == null || !response.IsSuccessful)
                {
                    Toast.MakeText(this, response?.Message ?? StringConstants.TryAgainLaterMessage, ToastLength.Long).Show();
                    return;
                }

                Toast.MakeText(this, StringConstants.UpdatedSuccessfullyText, ToastLength.Long).Show();

                Intent locateVmIntent = new Intent(this, typeof(LocateVmActivity));
                locateVmIntent.PutExtra("Fromlogin", this._fromSignIn);
                // On success LocateVmActivity is started for a result with request code 666,
                // carrying the sign-in flag, and this screen stays on the back stack.
                this.StartActivityForResult(locateVmIntent, 666);
                return;
            }

            // Neither update path applies here. A customer found by a successful search goes on to
            // sign-up; any other customer goes to payment info.
            if (CurrentCustomerInfo.SearchCustomerResponse != null && CurrentCustomerInfo.SearchCustomerResponse.IsSuccessful)
            {
                this.StartActivity(new Intent(this, typeof(SignUpScreenActivity)));
                return;
            }

            var intent = new Intent(this, typeof(AddPaymentInfoActivity));

            this.StartActivity(intent);
        }

        /// <summary>
        ///     The all data entered.
        /// </summary>
        /// <returns>
        ///     The <see cref="bool" />.
        /// </returns>
        private bool AllDataEntered()
        {
            // Checks the fields in a fixed order and stops at the first problem, so only one toast
            // is shown per attempt.
            var result = true;
            var now = DateTimeExtensions.EasternTime(DateTime.Now);

            if (string.IsNullOrEmpty(this.ArrivalDateEditText.Text))
            {
                Toast.MakeText(this, StringConstants.SelectArrivalDate, ToastLength.Short).Show();
                result = false;
            }
            else if (ArrivalDate?.Date == now.Date && ArrivalDate < now)
            {
                // An arrival on today's Eastern date that is already past is rejected. A null
                // ArrivalDate skips this check, because its null Date never equals today's date.
                Toast.MakeText(this, StringConstants.InValidArrivalTime, ToastLength.Short).Show();
                result = false;
            }
            else if (string.IsNullOrEmpty(this.PickUpTimeEditText.Text))
            {
                Toast.MakeText(this, StringConstants.ChoosePickUpTime, ToastLength.Short).Show();
                result = false;
            }
            else if (string.IsNullOrEmpty(this.ReturnDateEditText.Text))
            {
                Toast.MakeText(this, StringConstants.ChooseReturnDate, ToastLength.Short).Show();
                result = false;
            }
            else if (string.IsNullOrEmpty(this.ReturnTimeEditText.Text))
            {
                Toast.MakeText(this, StringConstants.ChooseReturnTime, ToastLength.Short).Show();
                result = false;
            }

            return result;
        }

        /// <summary>
        /// The on options item selected.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // After a successful customer search, any menu item opens contact info. Otherwise only
            // Up finishes the screen. Every item is reported as handled.
            if (CurrentCustomerInfo.SearchCustomerResponse == null || !CurrentCustomerInfo.SearchCustomerResponse.IsSuccessful)
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    this.Finish();
                }
            }
            else
            {
                var intent = new Intent(this, typeof(ContactInfoScreenActivity));

                this.StartActivity(intent);
            }

            return true;
        }

        /// <summary>
        ///     The _ return time edit_ text_ focus change.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void ReturnTimeEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Marks the return side as active so that the time chosen in the shared dialog lands
            // in ReturnDate and the return-time field.
            if (e.HasFocus)
            {
                this._hasReturnDateFocus = true;
                this._hasArrivalDateFocus = false;
                this.timePickerDialog.Show();
                this.ReturnTimeEditText.ClearFocus();
                this.EnableContinueButton();
            }
        }

        /// <summary>
        ///     The _ return date edit_ text_ focus change.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void ReturnDateEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                this._hasReturnDateFocus = true;
                this._hasArrivalDateFocus = false;
                // The same MinDate limit as for the arrival date applies, so a return day cannot
                // be in the past either.
                this.datePickerDialog.DatePicker.MinDate = Java.Lang.JavaSystem.CurrentTimeMillis();
                this.datePickerDialog.Show();
                this.ReturnDateEditText.ClearFocus();
                this.EnableContinueButton();
            }
        }

        /// <summary>
        ///     The on date set.
        /// </summary>
        /// <param name="view">
        ///     The view.
        /// </param>
        /// <param name="year">
        ///     The year.
        /// </param>
        /// <param name="month">
        ///     The month.
        /// </param>
        /// <param name="dayOfMonth">
        ///     The day of month.
        /// </param>
        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // MinDate is reset to the current system time after every pick, so the next show
            // starts from the current moment.
            this.datePickerDialog.DatePicker.MinDate = Java.Lang.JavaSystem.CurrentTimeMillis();
            // Any time already chosen for the target field is kept, so a date picked after a time
            // only changes the day. Without an earlier value the new date starts at midnight.
            var hour = 0;
            var minute = 0;

            if (this._hasReturnDateFocus)
            {
                if (this.ReturnDate != null)
                {
                    hour = this.ReturnDate.Value.Hour;
                    minute = this.ReturnDate.Value.Minute;
                }

                // The picker month is zero-based. For example, month 3 and day 10 with a stored
                // 14:30 give April 10 at 14:30, and the field shows 4/10/ followed by the year. If
                // neither flag is set, no date changes and only the flags and button state are
                // reset.
                this.ReturnDate = new DateTime(year, month + 1, dayOfMonth, hour, minute, 0);
                this.ReturnDateEditText.Text = $"{month + 1}/{dayOfMonth}/{year}";

            }
            else if (this._hasArrivalDateFocus)
            {
                if (this.ArrivalDate != null)
                {
                    hour = this.ArrivalDate.Value.Hour;
                    minute = this.ArrivalDate.Value.Minute;
                }

                this.ArrivalDate = new DateTime(year, month + 1, dayOfMonth, hour, minute, 0);
                this.ArrivalDateEditText.Text = $"{month + 1}/{dayOfMonth}/{year}";
            }

            this._hasReturnDateFocus = false;
            this._hasArrivalDateFocus = false;
            this.EnableContinueButton();
        }

        /// <summary>
        ///     The on time set.
        /// </summary>
        /// <param name="view">
        ///     The view.
        /// </param>
        /// <param name="hourOfDay">
        ///     The hour of day.
        /// </param>
        /// <param name="minute">
        ///     The minute.
        /// </param>
        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            // When the target date is still null, the time is applied to today's Eastern date.
            var tempDateTime = DateTimeExtensions.EasternTime(DateTime.Now);
            if (this._hasReturnDateFocus)
            {
                if (this.ReturnDate != null)
                {
                    tempDateTime = this.ReturnDate.Value;
                }

                this.ReturnDate = new DateTime(
                    tempDateTime.Year,
                    tempDateTime.Month,
                    tempDateTime.Day,
                    hourOfDay,
                    minute,
                    0);
                // The date used for the text is only a carrier for formatting. For example, hour
                // 14 and minute 5 show as 02:05:00 PM.
                var time = DateTimeExtensions.EasternTime(DateTime.Now);
                var tmpDateTime = new DateTime(time.Year, time.Month, time.Day, hourOfDay, minute, 0);
                this.ReturnTimeEditText.Text = tmpDateTime.ToString("hh:mm:ss tt");
            }
            else if (this._hasArrivalDateFocus)
            {
                if (this.ArrivalDate != null)
                {
                    tempDateTime = this.ArrivalDate.Value;
                }

                var arrivalDate = new DateTime(
                    tempDateTime.Year,
                    tempDateTime.Month,
                    tempDateTime.Day,
                    hourOfDay,
                    minute,
                    0);
                // An arrival on today's Eastern date earlier than the current Eastern time is
                // rejected with a toast; the arrival and the pickup-time field keep what they had.
                if (arrivalDate.Date == DateTimeExtensions.EasternTime(DateTime.Now).Date && arrivalDate < DateTimeExtensions.EasternTime(DateTime.Now))
                {
                    Toast.MakeText(this, StringConstants.InValidTime, ToastLength.Short).Show();
                }
                else
                {
                    this.ArrivalDate = arrivalDate;
                    var time = DateTimeExtensions.EasternTime(DateTime.Now);
                    var tmpDateTime = new DateTime(time.Year, time.Month, time.Day, hourOfDay, minute, 0);
                    this.PickUpTimeEditText.Text = tmpDateTime.ToString("hh:mm:ss tt");
                }
            }

            this._hasReturnDateFocus = false;
            this._hasArrivalDateFocus = false;
            this.EnableContinueButton();
        }

        /// <summary>
        /// Saves both launch flags so that OnCreate can restore them from the bundle when the
        /// activity is recreated.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean("Fromlogin", this._fromSignIn);
            outState.PutBoolean(FROMCONFIRMATION, this._fromConfirmation);

            base.OnSaveInstanceState(outState);
        }
    }
}
