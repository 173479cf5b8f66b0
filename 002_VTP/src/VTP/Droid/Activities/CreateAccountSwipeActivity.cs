using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using VTP.Droid.Fragments;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// "How it works": the five onboarding slides in a pager, then on to a new reservation.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CreateAccountSwipeActivity : BaseActivity
    {
        private bool _fromSignUpActivity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.swipe_create_account);
            _fromSignUpActivity = Intent.GetBooleanExtra("FROMSIGNUPACTIVITY", false);

            FindViewById<ViewPager>(Resource.Id.viewPager).Adapter = new SlidesAdapter(SupportFragmentManager);
            FindViewById<Button>(Resource.Id.getStartedButton).Click += OnGetStartedButtonClick;
        }

        /// <summary>
        /// Opened from sign-up, the sign-up screen is still below, so this one just closes.
        /// </summary>
        private void OnGetStartedButtonClick(object sender, EventArgs e)
        {
            if (!_fromSignUpActivity)
            {
                StartActivity(new Intent(this, typeof(RentalAgencyRemainderActivity)));
            }
            Finish();
        }

        private class SlidesAdapter : FragmentPagerAdapter
        {
            public SlidesAdapter(AndroidX.Fragment.App.FragmentManager fragmentManager) : base(fragmentManager)
            {
            }

            public override int Count => 5;

            public override AndroidX.Fragment.App.Fragment GetItem(int position)
            {
                switch (position)
                {
                    case 0: return SlideOneFragment.NewInstance();
                    case 1: return SlideTwoFragment.NewInstance();
                    case 2: return SlideThreeFragment.NewInstance();
                    case 3: return SlideFourFragment.NewInstance();
                    default: return SlideFiveFragment.NewInstance();
                }
            }
        }
    }
}
