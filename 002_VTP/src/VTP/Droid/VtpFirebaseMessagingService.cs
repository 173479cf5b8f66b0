using System;
using Firebase.Messaging;
using syberia.Model;
using VTP.Droid.Models;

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

        /// <summary>
        /// The back end must learn a new token: a signed-in device is enrolled again at once, otherwise
        /// at the next sign-in. (CheckDeviceEnrollment stores the token once it is enrolled; storing it
        /// here first would make it look enrolled already.)
        /// </summary>
        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);
            if (AppSession.SessionGuid != null)
            {
                _ = new VtpSignIn().CheckDeviceEnrollment();
            }
        }

        public class BackgroundNotificationEventArgs : EventArgs
        {
        }
    }
}
