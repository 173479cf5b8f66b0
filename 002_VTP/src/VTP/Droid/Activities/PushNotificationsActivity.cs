using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using syberia.Helpers;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Push notification setting, kept on the device.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PushNotificationsActivity : BaseActivity
    {
        private bool _changed;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(PushNotificationsActivity);
            SetContentView(Resource.Layout.activity_pushnotifications);
            SetSupportActionBar(FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar));
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            var toggle = FindViewById<Switch>(Resource.Id.pushNotificationsSwitch);
            toggle.Checked = RealmWrapper.AllowPushNotification() == true;
            toggle.CheckedChange += (sender, e) =>
            {
                RealmWrapper.SaveData(RealmWrapper.ALLOWPUSHNOTIFICATION, e.IsChecked ? "1" : "0");
                if (e.IsChecked)
                {
                    CreateNotificationChannel();
                }
                _changed = true;
            };
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                this.ReturnToTab(Resource.Id.account_page, _changed ? StringConstants.UpdatedSuccessfullyText : null);
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
