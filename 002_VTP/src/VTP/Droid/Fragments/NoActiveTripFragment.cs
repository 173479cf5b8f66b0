/*
 * Shows the screen for a customer with no active trip. OnCreateView inflates the trip-history
 * layout, finds the start button through a lazily cached property, and wires it to open the
 * trip-info screen. That screen is started with plain StartActivity, so no result comes back to
 * this fragment or its activity.
 */
using Android.Content;
using Android.Views;
using Android.OS;
using Android.Widget;
using AndroidX.Fragment.App;
using VTP.Droid.Activities;

namespace VTP.Droid.Fragments
{
    public class NoActiveTripFragment : Fragment
    {
        #region private variables

        private Button _startNewTripButton;

        #endregion

        #region Public variables

        public View HomeInactiveFragmentView { get; set; }

        public Button StartNewTripButton => _startNewTripButton ?? (_startNewTripButton = HomeInactiveFragmentView.FindViewById<Button>(Resource.Id.startNewTripBtn));

        #endregion

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View views = inflater.Inflate(Resource.Layout.fragment_trip_history, container, false);

            // Must be assigned before StartNewTripButton is read, because that property searches
            // this view.
            HomeInactiveFragmentView = views;

            StartNewTripButton.Click += OnStartNewTripButtonClick;

            return views;
        }

        private void OnStartNewTripButtonClick(object sender, System.EventArgs e)
        {
            var intent = new Intent(Activity, typeof(TripInfoScreenActivity));
            // Started from the fragment rather than the host activity, with no request code.
            StartActivity(intent);
        }

        public static NoActiveTripFragment NewInstance()
        {
            return new NoActiveTripFragment { Arguments = new Bundle() };
        }
    }
}
