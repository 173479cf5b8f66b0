using Android.App;
using Android.Content.PM;
using Android.OS;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Shown while the back end is in maintenance; opened with no history.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MaintenanceModeActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(MaintenanceModeActivity);
            SetContentView(Resource.Layout.activity_maintenancemode);
        }
    }
}
