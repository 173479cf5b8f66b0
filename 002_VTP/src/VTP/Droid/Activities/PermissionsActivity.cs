using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Hardware.Fingerprint;
using syberia.Helpers;
using VTP.Droid.Models;
using VTP.Droid.Utilities;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Fingerprint sign-on setting, kept on the device; it can be turned on only when the device
    /// has a fingerprint registered (or no sensor at all, as the first-run prompt on Home allows).
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PermissionsActivity : BaseActivity
    {
        private bool _changed;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(PermissionsActivity);
            SetContentView(Resource.Layout.activity_permissions);
            SetSupportActionBar(FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar));
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            var toggle = FindViewById<Switch>(Resource.Id.fingerprintSwitch);
            toggle.Checked = RealmWrapper.AllowFingerPrintAuthentication() == true;
            toggle.CheckedChange += (sender, e) =>
            {
                var fingerprints = FingerprintManagerCompat.From(this);
                if (e.IsChecked && fingerprints.IsHardwareDetected && !fingerprints.HasEnrolledFingerprints)
                {
                    VtpAlertDialog.ShowModalMessage(this, "Authentication Error", "please register fingerprint in device settings", "OK", delegate { });
                    toggle.Checked = false;
                    return;
                }
                RealmWrapper.SaveData(RealmWrapper.ALLOWFINGERPRINTAUTHENTICATION, e.IsChecked ? "1" : "0");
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
