/*
 * Edits the active trip's return date and time, rental agency, and license plate with its state,
 * starting from the account summary. The date and time pickers both write into one DateTime field,
 * and ShowReturnDate renders both text fields from it. The agency and state lists come from app
 * data, which is loaded if needed before the spinners are bound. On save, the code works out
 * separately whether the trip and the vehicle changed, then validates. It sends ExtendTrip,
 * UpdateVehicle or both within a single SendAsync call.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using syberia.Helpers;
using syberia.Model;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Extensions;
using VTP.Droid.Models;
using VTP.Droid.Utilities;
using VTP.Model;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Updates the return date and vehicle of the active trip.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class UpdateTripInfoScreenActivity : AccountEditActivity, DatePickerDialog.IOnDateSetListener, TimePickerDialog.IOnTimeSetListener
    {
        private EditText _returnDateEditText, _returnTimeEditText, _licensePlateEditText;
        private Spinner _rentalSpinner, _licenseStateSpinner;
        /// <summary>
        /// The date and the time of day are held together here. Each picker changes only its own
        /// part, and the other part is kept.
        /// </summary>
        private DateTime _returnDate;

        /// <summary>
        /// The summary is read from the locator on each access, so the comparisons in OnSave use
        /// its current values.
        /// </summary>
        private CustomerSummary Summary => VtpApp.Locator.GetCurrentCustomer.AccountSummary;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(UpdateTripInfoScreenActivity);
            this.ShowWithUp(Resource.Layout.activity_updatetripinfo_screen);
            _returnDateEditText = FindViewById<EditText>(Resource.Id.returnDateEditText);
            _returnTimeEditText = FindViewById<EditText>(Resource.Id.returnTimeEditText);
            _licensePlateEditText = FindViewById<EditText>(Resource.Id.licensePlateEditText);
            _rentalSpinner = FindViewById<Spinner>(Resource.Id.rentalSpinner);
            _licenseStateSpinner = FindViewById<Spinner>(Resource.Id.licenseStateSpinner);

            // The pickers open from the fields; focus is dropped so the next tap opens them again.
            _returnDateEditText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    // Android date pickers count months from zero, so March (3) is passed as 2
                    // here, and OnDateSet adds 1 back.
                    var picker = new DatePickerDialog(this, this, _returnDate.Year, _returnDate.Month - 1, _returnDate.Day);
                    // Past days cannot be picked. The exact time is still checked against the
                    // current time in OnSave.
                    picker.DatePicker.MinDate = Java.Lang.JavaSystem.CurrentTimeMillis();
                    picker.Show();
                    _returnDateEditText.ClearFocus();
                }
            };
            _returnTimeEditText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    // Passing false asks for a 12-hour picker, which matches the AM/PM text
                    // written by ShowReturnDate.
                    new TimePickerDialog(this, this, _returnDate.Hour, _returnDate.Minute, false).Show();
                    _returnTimeEditText.ClearFocus();
                }
            };

            // The fields are seeded from the summary before the lists load, so they show values
            // right away.
            _returnDate = Summary.EstimatedEndDate;
            ShowReturnDate();
            _licensePlateEditText.Text = Summary.LicensePlate;

            AndroidHUD.AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, AndroidHUD.MaskType.Black);
            try
            {
                // Agencies are fetched only when none are cached.
                AppData.RentalAgencies = AppData.RentalAgencies ?? await DroidDataAccess.GetRentalAgencyAsync();
                await AccountScreens.StateCodesAsync();
            }
            catch (MaintenanceException)
            {
                ShowMaintenanceActivity(true);
                return;
            }
            AndroidHUD.AndHUD.Shared.Dismiss(this);

            _rentalSpinner.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, AppData.RentalAgencies.Select(a => a.RentalAgency).ToList());
            // FindIndex gives -1 for an agency code that is not in the list, and Math.Max turns
            // that into the first entry.
            _rentalSpinner.SetSelection(Math.Max(0, AppData.RentalAgencies.FindIndex(a => a.RentalAgencyCode == Summary.RentalAgency)));
            _licenseStateSpinner.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, AppData.StateCodes.Select(s => s.StateName).ToList());
            // A null license state is looked up as the default state. An unknown one falls back to
            // the first entry, as above.
            _licenseStateSpinner.SetSelection(Math.Max(0, AppData.StateCodes.FindIndex(s => s.StateAbbr == (Summary.LicenseState ?? Constants.DEFAULTSTATE))));
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // The picked day keeps the current hour and minute, and the seconds are reset to 0. A
            // picker month of 11 becomes December (12).
            _returnDate = new DateTime(year, month + 1, dayOfMonth, _returnDate.Hour, _returnDate.Minute, 0);
            ShowReturnDate();
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            // Date truncates to midnight before the picked time is added. Hour 14 and minute 30
            // give 2:30 PM on the same day, with the seconds dropped.
            _returnDate = _returnDate.Date.AddHours(hourOfDay).AddMinutes(minute);
            ShowReturnDate();
        }

        private void ShowReturnDate()
        {
            // The date is written without leading zeros. The time uses a two-digit 12-hour clock
            // with the AM/PM designator.
            _returnDateEditText.Text = _returnDate.ToString("M/d/yyyy");
            _returnTimeEditText.Text = _returnDate.ToString("hh:mm tt");
        }

        protected override async void OnSave()
        {
            if (!NetworkConnectivity.IsOnline(this))
            {
                return;
            }

            var agency = AppData.RentalAgencies.ElementAtOrDefault(_rentalSpinner.SelectedItemPosition)?.RentalAgencyCode;
            var state = AppData.StateCodes.ElementAtOrDefault(_licenseStateSpinner.SelectedItemPosition);
            var plate = _licensePlateEditText.Text.Trim().ToUpper();
            var tripChanged = _returnDate != Summary.EstimatedEndDate || agency != Summary.RentalAgency;
            // && binds tighter than ||. A changed plate always counts. A changed state counts only
            // with a non-empty plate. For example, the same "ABC123" with a new state counts as a
            // change, while an empty plate with a new state does not. A stored null plate compares
            // as "".
            var vehicleChanged = plate != (Summary.LicensePlate ?? "") || plate != "" && state?.StateAbbr != Summary.LicenseState;

            if (!tripChanged && !vehicleChanged)
            {
                VtpAlertDialog.ShowModalMessage(this, "", "Oops, there are no changes been updated.", "OK", (obj, args) => { });
                return;
            }
            // This check runs even when only the vehicle changed, so a return time that has
            // already passed blocks every save.
            if (_returnDate <= DateTime.Now.EasternTime())
            {
                Toast.MakeText(this, StringConstants.SelectValidReturnDateText, ToastLength.Short).Show();
                return;
            }
            // The plate is validated only when the vehicle part will be sent.
            if (vehicleChanged && !CommonValidations.IsValidLicensePlate(plate, state?.StateName))
            {
                // A Florida plate containing the letter O gets its own message.
                Toast.MakeText(this, state?.StateAbbr == "FL" && plate.Contains("O") ? StringConstants.FailedFloridaLicensePlateValidation : StringConstants.FailedLicensePlateValidation, ToastLength.Short).Show();
                return;
            }

            var sent = await this.SendAsync(() =>
            {
                // ExtendTrip is called only when the trip changed. Otherwise response stays null.
                var response = tripChanged ? DroidDataAccess.ExtendTrip(new ExtendTrip { Guid = AppSession.SessionGuid, EstimatedEndDate = _returnDate, RentalAgency = agency }) : null;
                // UpdateVehicle runs unless the extension came back unsuccessful or the vehicle is
                // unchanged. A null response does not equal false, so a vehicle-only change goes
                // straight to UpdateVehicle. A failed extension is returned as it is.
                return response?.IsSuccessful == false || !vehicleChanged ? response
                    : DroidDataAccess.UpdateVehicle(new UpdateVehicleInfo { Guid = AppSession.SessionGuid, LicensePlate = plate, LicenseState = state.StateAbbr });
            });
            if (sent)
            {
                this.ReturnToTab(Resource.Id.account_page, StringConstants.UpdatedTripInfo);
            }
        }
    }
}
