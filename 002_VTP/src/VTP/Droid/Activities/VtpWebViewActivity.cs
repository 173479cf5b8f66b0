/*
 * Loads one of three web pages into a WebView, chosen by the "WebViewFor" intent extra, and sets
 * the toolbar title to match. The same extra decides which tab Up returns to.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using AndroidX.AppCompat.Widget;
using syberia.Helpers;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Shows a page of the web site in the app: WebViewFor "Policies" (privacy policy),
    /// "Feedback" (the feedback form) or "Faq" (from the Help tab).
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VtpWebViewActivity : BaseActivity
    {
        private string _webViewFor;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(VtpWebViewActivity);
            this.ShowWithUp(Resource.Layout.activity_webview);
            _webViewFor = Intent.GetStringExtra("WebViewFor");
            // Only the exact values "Policies" and "Feedback" pick those pages. Any other value,
            // including a missing extra, shows the FAQ.
            var (title, url) = _webViewFor == "Policies" ? ("Privacy Policy", Constants.EPASSPRIVACYAGREEMENT)
                : _webViewFor == "Feedback" ? ("Leave Us Feedback", Constants.TRIPWEBFEEDBACKURL)
                : ("FAQ", Constants.VTPFAQ);
            FindViewById<AppCompatTextView>(Resource.Id.toolbar_title).Text = title;
            FindViewById<WebView>(Resource.Id.webView).LoadUrl(url);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Only "Faq" returns to the help tab. Every other value goes to the account tab,
                // so a missing extra shows the FAQ page but returns to the account tab.
                this.ReturnToTab(_webViewFor == "Faq" ? Resource.Id.help_page : Resource.Id.account_page);
            }
            // The base handler still runs after ReturnToTab, and its result is what gets returned.
            return base.OnOptionsItemSelected(item);
        }
    }
}
