/*
 * Push notification toggle built on SettingActivity: Key names the stored setting, Show draws the
 * layout with its saved value, and turning the setting on first creates the notification channel.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Push notification setting; turning it on creates the notification channel.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PushNotificationsActivity : SettingActivity
    {
        protected override string Key => RealmWrapper.ALLOWPUSHNOTIFICATION;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(PushNotificationsActivity);
            Show(Resource.Layout.activity_pushnotifications, RealmWrapper.AllowPushNotification());
        }

        protected override bool OnTurningOn()
        {
            CreateNotificationChannel();
            // Returning true lets the switch turn on; this hook never refuses.
            return true;
        }
    }
}
