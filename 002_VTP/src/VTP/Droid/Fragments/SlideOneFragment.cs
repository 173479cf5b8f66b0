/*
 * Shows the first slide layout and wires its back row to open the welcome screen. The view is
 * created fresh on each OnCreateView call and the handler is attached to the new back row each
 * time.
 */
using Android.Content;
using Android.Views;
using Android.OS;
using Android.Widget;
using AndroidX.Fragment.App;
using VTP.Droid.Activities;

namespace VTP.Droid.Fragments
{
    public class SlideOneFragment : Fragment
    {
        public static SlideOneFragment NewInstance() => new SlideOneFragment();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.footer_screen_one, null);

            // The back row is a LinearLayout found in the freshly inflated view rather than a
            // cached one.
            var backButton = view.FindViewById<LinearLayout>(Resource.Id.back_button);
            backButton.Click += OnBackPressedClick;
            return view;
        }

        private void OnBackPressedClick(object sender, System.EventArgs e)
        {
            var intent = new Intent(Activity, typeof(WelcomeScreenActivity));
            // Starts the welcome screen as a new activity. This method sets no intent flags and
            // does not finish the current activity.
            StartActivity(intent);
        }
    }
}
