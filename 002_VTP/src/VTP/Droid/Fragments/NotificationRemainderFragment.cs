/*
 * Shows the notification template layout as a fragment with no behavior of its own, created
 * through NewInstance without an Arguments bundle.
 */
using Android.Views;
using Android.OS;
using AndroidX.Fragment.App;

namespace VTP.Droid.Fragments
{
    public class NotificationRemainderFragment : Fragment
    {
        public static NotificationRemainderFragment NewInstance() => new NotificationRemainderFragment();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with a null parent, so the root's layout parameters are not resolved
            // against a container.
            return inflater.Inflate(Resource.Layout.notification_template, null);
        }
    }
}
