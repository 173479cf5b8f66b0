/*
 * Shows a reminder screen whose OK button opens SignUpScreenActivity. This activity is not
 * finished, so it remains underneath.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace VTP.Droid.Activities
{
    [Activity(
       Label = "",
       ScreenOrientation = ScreenOrientation.Portrait)]
    public class RentalAgencyRemainderActivity : VTP.Droid.Models.BaseActivity
    {
        #region Class Pointers
        Button _okayButton;
        #endregion

        #region Properties
        public Button OkayButton
        {
            get
            {
                // Looked up on first read, so the button is only found after SetContentView in
                // OnCreate.
                return _okayButton ?? (_okayButton = FindViewById<Button>(Resource.Id.okButton));
            }
        }
        #endregion
        #region Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.RentalAgencyReminder);

            // The title view is found on the activity layout directly, with no toolbar or action
            // bar set up.
            var pageTitle = FindViewById<TextView>(Resource.Id.title_textview);
            pageTitle.Text = "REMINDER";

            OkayButton.Click += OnOkayButtonClick;
        }


        private void OnOkayButtonClick(object sender, EventArgs e)
        {
            var nextPage = new Android.Content.Intent(this, typeof(Activities.SignUpScreenActivity));
            StartActivity(nextPage);
        }
        #endregion
    }
}
