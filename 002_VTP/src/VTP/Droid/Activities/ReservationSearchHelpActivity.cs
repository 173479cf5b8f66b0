/*
 * Help screen for reservation search whose close button returns to the search screen instead of
 * finishing itself.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using System;
using VTP.Droid.Activities;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReservationSearchHelpActivity : BaseActivity
    {
        private Button _closeButton;

        public Button CloseButton => _closeButton ??= FindViewById<Button>(Resource.Id.closeButton);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ReservationSearchHelp);
            CloseButton.Click += OnCloseButtonClick;
        }

        /// <summary>
        /// Brings back the search screen that opened this one, closing this one, with what was
        /// typed there.
        /// </summary>
        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            var reservationSearchIntent = new Intent(this, typeof(ReservationSearchActivity));
            // With ClearTop, the existing search screen is brought forward and everything above it
            // in the task, including this help screen, is removed. SingleTop then delivers the
            // intent to that instance rather than creating a new one.
            reservationSearchIntent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            StartActivity(reservationSearchIntent);
        }
    }
}
