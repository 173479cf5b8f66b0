/*
 * Runs the onboarding slides: a ViewPager shows five fragments, a text-based dot indicator follows
 * the current page, and the get-started button either starts a new reservation flow or just
 * closes. The indicator registers itself as the pager's page-change listener and passes each page
 * event on to an optional outer listener. Whether the screen was opened from sign-up is read from
 * the intent once and decides what the button does.
 */
using System;
using System.Linq;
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

            var pager = FindViewById<ViewPager>(Resource.Id.viewPager);
            pager.Adapter = new SlidesAdapter(SupportFragmentManager);
            // The indicator is kept in no field; the pager holds it as a listener, and
            // SetViewPager draws the dots once at the start.
            new DotsPageIndicator(FindViewById<TextView>(Resource.Id.pageIndicator)).SetViewPager(pager);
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
            // Finish runs in both cases, so this screen never stays in the back stack.
            Finish();
        }

        /// <summary>
        /// One dot a slide, the current one filled.
        /// </summary>
        private class DotsPageIndicator : Java.Lang.Object, IPageIndicator
        {
            private readonly TextView _dots;
            private ViewPager _pager;
            private ViewPager.IOnPageChangeListener _listener;

            public DotsPageIndicator(TextView dots)
            {
                _dots = dots;
            }

            public int CurrentItem
            {
                // With no pager the current item reads 0; the setter has no such guard and needs
                // SetViewPager to have been called first.
                get => _pager?.CurrentItem ?? 0;
                set => _pager.CurrentItem = value;
            }

            public void SetViewPager(ViewPager view) => SetViewPager(view, 0);

            public void SetViewPager(ViewPager view, int initialPosition)
            {
                // Unhooking from any previous pager first keeps a replaced pager from still
                // redrawing these dots.
                _pager?.RemoveOnPageChangeListener(this);
                _pager = view;
                _pager?.AddOnPageChangeListener(this);
                if (_pager != null)
                {
                    // The item is set before the dots are drawn, so the filled dot matches
                    // initialPosition.
                    _pager.CurrentItem = initialPosition;
                }
                NotifyDataSetChanged();
            }

            public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener) => _listener = listener;

            public void NotifyDataSetChanged() =>
                _dots.Text = string.Join(" ", Enumerable.Range(0, _pager?.Adapter?.Count ?? 0).Select(i => i == CurrentItem ? "●" : "○"));

            public void OnPageScrollStateChanged(int state) => _listener?.OnPageScrollStateChanged(state);

            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) =>
                _listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);

            public void OnPageSelected(int position)
            {
                // The dots are redrawn before the outer listener hears of the new page.
                NotifyDataSetChanged();
                _listener?.OnPageSelected(position);
            }
        }

        private class SlidesAdapter : FragmentPagerAdapter
        {
            public SlidesAdapter(AndroidX.Fragment.App.FragmentManager fragmentManager) : base(fragmentManager)
            {
            }

            /// <summary>
            /// Count and GetItem must agree: positions 0 to 3 give slides one to four, and any
            /// position from 4 up falls to the default and gives slide five.
            /// </summary>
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
