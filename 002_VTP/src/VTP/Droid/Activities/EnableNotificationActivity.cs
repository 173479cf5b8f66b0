using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using VTP.Droid.Fragments;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Asks the customer, once the hang tag is paired, to turn on notifications, then opens the
    /// signed-in home with the sign-up screens closed. The answer is kept where the home screen
    /// looks for it (it makes the notification channel and does not ask again).
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EnableNotificationActivity : UpFinishesActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(EnableNotificationActivity);
            this.ShowWithUp(Resource.Layout.activity_notificationRemainder);

            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.notificationContainer, NotificationRemainderFragment.NewInstance()).Commit();
            FindViewById<Button>(Resource.Id.enableNotificationButton).Click += (s, e) => OnAnswer(true);
            FindViewById<Button>(Resource.Id.noThanksButton).Click += (s, e) => OnAnswer(false);
        }

        private void OnAnswer(bool allow)
        {
            RealmWrapper.SaveData(RealmWrapper.ALLOWPUSHNOTIFICATION, allow ? "1" : "0", RealmWrapper.DURATION2000DAYS);
            // Home reloads the customer only when it holds no alerts; what it holds predates the
            // pairing.
            VtpApp.Locator.GetCurrentCustomer.SetAccountAlerts(null);
            var intent = new Intent(this, typeof(BottomNavActivity));
            intent.PutExtra("HasActiveTrip", true);
            intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            StartActivity(intent);
            Finish();
        }
    }
}
