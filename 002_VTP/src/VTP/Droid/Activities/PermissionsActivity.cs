using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.Hardware.Fingerprint;
using VTP.Droid.Models;
using VTP.Droid.Utilities;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Fingerprint sign-on setting; it turns on only when the device has a fingerprint registered
    /// (or no sensor at all, as the first-run prompt on Home allows).
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PermissionsActivity : SettingActivity
    {
        protected override string Key => RealmWrapper.ALLOWFINGERPRINTAUTHENTICATION;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(PermissionsActivity);
            Show(Resource.Layout.activity_permissions, RealmWrapper.AllowFingerPrintAuthentication());
        }

        protected override bool OnTurningOn()
        {
            var fingerprints = FingerprintManagerCompat.From(this);
            if (fingerprints.IsHardwareDetected && !fingerprints.HasEnrolledFingerprints)
            {
                VtpAlertDialog.ShowModalMessage(this, "Authentication Error", "please register fingerprint in device settings", "OK", delegate { });
                return false;
            }
            return true;
        }
    }
}
