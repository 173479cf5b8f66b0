/*
 * Builds the help screen. OnCreateView inflates the layout, finds three rows through lazily cached
 * properties and attaches one click handler to each. Each handler opens its own screen from the
 * host activity with its own request code (303 for location, 304 for the FAQ web view, 305 for
 * contact), so the results go to that activity. None of these handlers checks network connectivity
 * first.
 */
using Android.Content;
using Android.Views;
using Android.OS;
using Android.Widget;
using AndroidX.Fragment.App;
using VTP.Droid.Activities;

namespace VTP.Droid.Fragments
{
    public class HelpFragment : Fragment
    {
        #region Private variables

        private LinearLayout _frequentlyAskedQstnsLayout, _contactUsLayout, _visitorTollPassLocation;

        #endregion

        #region Public variables

        /// <summary>
        /// Assigned in OnCreateView before any row property is read. Each row property searches
        /// this view and throws while it is null.
        /// </summary>
        public View HelpFragmentView { get; set; }

        public LinearLayout VisitorTollPassLocation => _visitorTollPassLocation ?? (_visitorTollPassLocation = HelpFragmentView.FindViewById<LinearLayout>(Resource.Id.visitors_toll_pass_location));

        public LinearLayout FrequentlyAskedQstnsLayout => _frequentlyAskedQstnsLayout ?? (_frequentlyAskedQstnsLayout = HelpFragmentView.FindViewById<LinearLayout>(Resource.Id.faq_layout));

        public LinearLayout ContactUsLayout => _contactUsLayout ?? (_contactUsLayout = HelpFragmentView.FindViewById<LinearLayout>(Resource.Id.contactUsLayout));

        #endregion

        public override void OnCreate(Bundle savedInstanceState)

        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)

        {
            View views = inflater.Inflate(Resource.Layout.fragment_help, container, false);

            HelpFragmentView = views;
            // A view made again for this fragment drops the layouts cached from the last one.
            _frequentlyAskedQstnsLayout = _contactUsLayout = _visitorTollPassLocation = null;

            ContactUsLayout.Click += OnContactUsClick;
            FrequentlyAskedQstnsLayout.Click += OnFrequentQuestionsClick;
            VisitorTollPassLocation.Click += OnVisitorTollPassLocation;

            return views;
        }

        private void OnVisitorTollPassLocation(object sender, System.EventArgs e)
        {
            var intent = new Intent(Activity, typeof(VtpLocationActivity));
            Activity.StartActivityForResult(intent, 303);
        }

        private void OnFrequentQuestionsClick(object sender, System.EventArgs e)
        {
            var webView = new Intent(Activity, typeof(VtpWebViewActivity));
            webView.PutExtra("WebViewFor", "Faq");
            // The FAQ web view receives two extras: the mode "Faq" under WebViewFor, and a
            // fragment id under ToFragmentId.
            webView.PutExtra("ToFragmentId", Resource.Id.vtp_faqs_about_syberia);
            Activity.StartActivityForResult(webView, 304);
        }

        private void OnContactUsClick(object sender, System.EventArgs e)
        {
            var intent = new Intent(Activity, typeof(ContactUsAcitivity));
            Activity.StartActivityForResult(intent, 305);
        }

        public static HelpFragment NewInstance()
        {
            // The empty Arguments bundle means Arguments is never null.
            return new HelpFragment { Arguments = new Bundle() };
        }
    }
}
