using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Alerts of the signed-in customer.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AlertsActivity : BaseActivity
    {
        public const string CHANNEL_ID = "vtp_alert_channel";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(AlertsActivity);
            SetContentView(Resource.Layout.view_alert);
            SetSupportActionBar(FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar));
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
