/*
 * Base Android fragment that exposes its host activity as a BottomNavActivity; its lifecycle
 * overrides only pass through to the framework.
 */
using AndroidX.Fragment.App;
using Android.OS;
using Android.Views;
using VTP.Droid.Activities;

namespace VTP.Droid.Fragments
{
    public class BaseFragment : Fragment
    {
        private BottomNavActivity _bottomNavActivity;
        
        internal BottomNavActivity BottomNavActivity
        {
	        // The as-cast gives null when the fragment is detached or hosted by any other activity
	        // type, so callers must check before use.
	        get { return Activity as BottomNavActivity; }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
	        base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
	        return base.OnCreateView(inflater, container, savedInstanceState);
		}
    }
}
