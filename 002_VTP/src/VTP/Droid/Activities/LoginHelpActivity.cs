/*
 * Three rows each start one recovery or search activity on top of this one. The recovery screens
 * leave a result message in AppSession.SessionMessage and finish, so this activity resumes and
 * shows it once as a toast. Back and Up both lead to the sign-in screen rather than simply closing
 * this one.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using VTP.Droid.Models;
using syberia.Model;
using AndroidX.AppCompat.Widget;
using Android.Views;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Hub screen linking to username recovery, password recovery and reservation search.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginHelpActivity : BaseActivity
    {
        /// <summary>
        /// Row views, looked up lazily by the properties below.
        /// </summary>
        private LinearLayout _forgotUsername;
        private LinearLayout _forgotCredentials;
        private LinearLayout _searchPreviousReservation;

        /// <summary>
        /// Each property caches its view after the first non-null lookup, so the first read must
        /// come after SetContentView, as it does in OnCreate.
        /// </summary>
        public LinearLayout SearchPreviousReservation => _searchPreviousReservation = _searchPreviousReservation ?? FindViewById<LinearLayout>(Resource.Id.searchPreviousReservationsLinearLayout);
        public LinearLayout ForgotUsername => _forgotUsername = _forgotUsername ?? FindViewById<LinearLayout>(Resource.Id.forgotUsernameLinearLayout);

        public LinearLayout ForgotCredentials => _forgotCredentials = _forgotCredentials ?? FindViewById<LinearLayout>(Resource.Id.forgotCredentialsLinearLayout);

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_login_help);
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.profile_toolBar);
            var title = toolbar.FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.dynamicTitleTextView);
            title.Text = "Login Help";
            SetSupportActionBar(toolbar);
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            // Handlers are attached once per OnCreate; each click starts a new activity without
            // finishing this one, so it stays below them on the stack.
            ForgotUsername.Click += OnForgotUsernameClick;
            ForgotCredentials.Click += OnForgotPasswordClick;
            SearchPreviousReservation.Click += OnSearchPreviousReservationClick;
        }

        private void OnSearchPreviousReservationClick(object sender, EventArgs e)
        {
            // Started with no extras; the search screen gets nothing from here.
            var intent = new Intent(this, typeof(ReservationSearchActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Shows a message left by a recovery screen once, then clears it so returning later does
        /// not repeat the toast.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (!string.IsNullOrEmpty(AppSession.SessionMessage))
            {
                Toast.MakeText(this, AppSession.SessionMessage, ToastLength.Long).Show();
                // Cleared to empty rather than null; IsNullOrEmpty treats both as no message.
                AppSession.SessionMessage = string.Empty;
            }
        }

        private void OnForgotPasswordClick(object sender, EventArgs e)
        {
            // On success ForgotPasswordActivity stores a message and finishes, which brings
            // OnResume here to show it.
            var intent = new Intent(this, typeof(ForgotPasswordActivity));
            StartActivity(intent);
        }

        private void OnForgotUsernameClick(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(ForgotUsernameActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Back opens the sign-in screen instead of popping this one, and this activity stays on
        /// the stack.
        /// </summary>
        public override void OnBackPressed()
        {
            // No intent flags are set, so each Back press starts another sign-in activity
            // instance.
            var intent = new Intent(this, typeof(SignInScreenActivity));
            StartActivity(intent);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up goes to sign-in and finishes this screen, unlike Back; the base handler still
            // runs afterwards.
            if(item.ItemId == Android.Resource.Id.Home)
            {
                var intent = new Intent(this, typeof(SignInScreenActivity));
                StartActivity(intent);
                Finish();
            }

            // For Home this still runs after Finish, and its result is returned.
            return base.OnOptionsItemSelected(item);
        }
    }
}
