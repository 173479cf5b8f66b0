/*
 * Shows the third slide layout as a static page with no handlers, created through NewInstance
 * without an Arguments bundle.
 */
using Android.Views;
using Android.OS;
using AndroidX.Fragment.App;

namespace VTP.Droid.Fragments
{
    public class SlideThreeFragment : Fragment
    {
        public static SlideThreeFragment NewInstance() => new SlideThreeFragment();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with a null parent, so the root's own layout parameters are not applied.
            return inflater.Inflate(Resource.Layout.footer_screen_three, null);
        }
    }
}
