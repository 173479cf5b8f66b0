using System;
using Firebase.Messaging;

namespace VTP.Droid
{
    /// <summary>
    /// Receives push messages: each one tells the open screens that a new alert has come.
    /// </summary>
    public class VtpFirebaseMessagingService : FirebaseMessagingService
    {
        public static event EventHandler<BackgroundNotificationEventArgs> OnAlertNotificationReceived;

        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);
            OnAlertNotificationReceived?.Invoke(this, new BackgroundNotificationEventArgs());
        }

        public class BackgroundNotificationEventArgs : EventArgs
        {
        }
    }
}
