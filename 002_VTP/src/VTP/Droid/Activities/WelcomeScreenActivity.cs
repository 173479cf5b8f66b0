using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Entry screen after the splash: sign in, create a reservation, or see how the pass works.
    /// It stays below the screens it opens, so Back returns here.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WelcomeScreenActivity : BaseActivity
    {
        private Button _signInButton;
        private Button _createReservationButton;
        private Button _howItWorksButton;

        public Button SignInButton => _signInButton ?? (_signInButton = FindViewById<Button>(Resource.Id.signInButton));
        public Button CreateReservationButton => _createReservationButton ?? (_createReservationButton = FindViewById<Button>(Resource.Id.createReservationButton));
        public Button HowItWorksButton => _howItWorksButton ?? (_howItWorksButton = FindViewById<Button>(Resource.Id.howItWorksButton));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(WelcomeScreenActivity);
            SetContentView(Resource.Layout.activity_welcome_screen);

            SignInButton.Click += OnSignInButtonClick;
            CreateReservationButton.Click += OnCreateReservationButtonClick;
            HowItWorksButton.Click += OnHowItWorksButtonClick;
        }

        private void OnSignInButtonClick(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(SignInScreenActivity)));
        }

        /// <summary>
        /// A new reservation starts with the rental agency reminder, whose OK opens sign-up.
        /// </summary>
        private void OnCreateReservationButtonClick(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(RentalAgencyRemainderActivity)));
        }

        private void OnHowItWorksButtonClick(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(CreateAccountSwipeActivity)));
        }
    }
}
