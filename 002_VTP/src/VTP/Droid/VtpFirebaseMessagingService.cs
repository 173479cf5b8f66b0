using System;
using Firebase.Messaging;
using syberia.Model;
using VTP.Model;

namespace VTP.Droid
{
    /// <summary>
    /// Receives push messages: each one reloads the alerts into the current customer and then
    /// tells the open screens that a new alert has come, even when the reload fails.
    /// </summary>
    public class VtpFirebaseMessagingService : FirebaseMessagingService
    {
        public static event EventHandler<BackgroundNotificationEventArgs> OnAlertNotificationReceived;

        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);
            try
            {
                var alerts = new DroidDataAccess().GetAlertsAsync(new EmptyRequestWithGuid { Guid = AppSession.SessionGuid }).GetAwaiter().GetResult();
                VtpApp.Locator.GetCurrentCustomer.SetAccountAlerts(alerts);
            }
            catch (Exception)
            {
            }
            OnAlertNotificationReceived?.Invoke(this, new BackgroundNotificationEventArgs());
        }

        public class BackgroundNotificationEventArgs : EventArgs
        {
        }
    }
}
