/*
 * Shows a date picker dialog reduced to its year part and reports the chosen year through
 * YearChanged. OnCreateDialog opens a DatePickerDialog at today's date, unchanged, and then hides
 * the day, date and month parts. When the user confirms, OnDateSet stores the year in SelectedYear
 * and raises the event with that same value.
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
    public class YearPicker : AndroidX.Fragment.App.DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        public YearPicker()
        {
        }

        public YearPicker(AppCompatActivity activity)
        {
            Activity = activity;
        }

        /// <summary>
        /// This holds the activity given to the constructor, and the dialog is built with it (or
        /// with the host activity when the framework made the picker again).
        /// </summary>
        public AppCompatActivity Activity { get; set; }

        public event EventHandler<int> YearChanged;

        /// <summary>
        /// Holds the year from the last confirmation and stays 0 until the first one.
        /// </summary>
        public int SelectedYear { get; set; }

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

            // The preset month and day are today's. Only the year is visible, and only the year is
            // kept from the result.
            DatePickerDialog dialog = new DatePickerDialog(Activity ?? base.Activity, Resource.Style.MyDialogTheme, this, year, month, day);
            // Looks up the platform's own picker part ids by name. Some picker styles have no
            // matching view, so each hide below is guarded by a null check.
            int monthId = Resources.GetIdentifier("month", "id", "android");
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

            View monthPicker = dialog.DatePicker.FindViewById(monthId);

            if (monthPicker != null)
            {
                monthPicker.Visibility = ViewStates.Gone;
            }

            return dialog;
        }

        public void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth)
        {
            // The full calendar year is passed through without conversion, unlike the month
            // picker's +1; month and day are ignored.
            SelectedYear = year;
            YearChanged?.Invoke(this, year);
        }
    }
}
