/*
 * Shows a confirmation screen with no way back: the toolbar up button is disabled and the back key
 * is ignored. Its close button opens EnableNotificationActivity and leaves this activity on the
 * stack beneath it.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using VTP.Droid.Models;
using VTP.Model;

namespace VTP.Droid.Activities
{
    [Activity(
      Label = "",
      MainLauncher = false,
      ScreenOrientation = ScreenOrientation.Portrait)]
    public class RegistrationCompleteActivity : BaseActivity
    {
        private Button _closeButton;
        private CurrentCustomer _vm;

        public CurrentCustomer CurrentCustomerInfo
        {
            get
            {
                return _vm ?? (_vm = CommonServiceLocator.ServiceLocator.Current.GetInstance<CurrentCustomer>());
            }
        }

        public Button CloseButton
        {
            get
            {
                return _closeButton ?? (_closeButton = FindViewById<Button>(Resource.Id.closeButton));
            }
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LayoutRegistrationComplete);

            Android.Widget.TextView pageTitle = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar).FindViewById<AppCompatTextView>(Resource.Id.title_textview);
            pageTitle.Text = "Reservation Confirmation";

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            if (SupportActionBar != null)
            {
                // Both calls turn the up affordance off, so the close button is the only way
                // forward.
                SupportActionBar.SetHomeButtonEnabled(false);
                SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            }

            CloseButton.Click += OnCloseButtonClick;
            
        }
        /// <summary>
        /// Overridden without calling the base, so pressing back does nothing and the user must use
        /// the close button.
        /// </summary>
        public override void OnBackPressed()
        {
            //do nothing
        }

        /// <summary>
        /// This activity is not finished, so it stays under the notification screen.
        /// </summary>
        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            var nextView = new Android.Content.Intent();
            nextView.SetClass(this, typeof(EnableNotificationActivity));
            StartActivity(nextView);
        }
    }
}
