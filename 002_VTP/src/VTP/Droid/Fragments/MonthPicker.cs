/*
 * Shows a date picker dialog reduced to its month part and reports the chosen month as a 1-based
 * number through MonthChanged. OnCreateDialog builds a standard DatePickerDialog at today's date,
 * moved one month ahead, and then hides the day, date and year parts. When the user confirms,
 * OnDateSet stores the month in SelectedMonth before raising the event.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

using Java.Lang;
using Java.Util;

namespace VTP.Droid.Fragments
{
    public class MonthPicker : AndroidX.Fragment.App.DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        public MonthPicker()
        {
        }

        public MonthPicker(AppCompatActivity activity)
        {
            // Keeps the given activity so OnCreateDialog can build the dialog with it.
            Activity = activity;
        }

        public AppCompatActivity Activity { get; set; }

        public event EventHandler<int> MonthChanged;

        public int SelectedMonth { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Calendar calendar = Calendar.Instance;
            int year = calendar.Get(CalendarField.Year);
            int month = calendar.Get(CalendarField.Month);
            int day = calendar.Get(CalendarField.DayOfMonth);

            // When the calendar year equals the current year, the preset month moves one forward,
            // for example March (2) becomes April (3). December (11) wraps to January (0) while
            // the year is left unchanged.
            if (year == DateTime.Now.Year)
            {
                if (month == 11)
                {
                    month = 0;
                }
                else
                {
                    month = month + 1;
                }
            }

            // Uses the activity given to the constructor if there is one; otherwise it uses the
            // fragment's host activity, which is the only one available after the framework
            // recreates the picker through the parameterless constructor.
            DatePickerDialog dialog = new DatePickerDialog(Activity ?? base.Activity, Resource.Style.MyDialogTheme, this, year, month, day);
            // Looks up the platform's own picker part ids by name. Some picker styles have no
            // matching view, so each hide below is guarded by a null check.
            int yearId = Resources.GetIdentifier("year", "id", "android");
            int dayId = Resources.GetIdentifier("day", "id", "android");
            int dateId = Resources.GetIdentifier("date", "id", "android");

            View dayPicker = dialog.DatePicker.FindViewById(dayId);

            if (dayPicker != null)
            {
                dayPicker.Visibility = ViewStates.Gone;
            }

            View datePicker = dialog.DatePicker.FindViewById(dateId);

            if (datePicker != null)
            {
                datePicker.Visibility = ViewStates.Gone;
            }

            View yearPicker = dialog.DatePicker.FindViewById(yearId);

            if (yearPicker != null)
            {
                yearPicker.Visibility = ViewStates.Gone;
            }

            return dialog;
        }

        public void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth)
        {
            // Java months are 0-based, so picking April (3) sets SelectedMonth to 4, and that
            // number is passed to MonthChanged.
            SelectedMonth = month + 1;
            MonthChanged?.Invoke(this, SelectedMonth);
        }
    }
}
