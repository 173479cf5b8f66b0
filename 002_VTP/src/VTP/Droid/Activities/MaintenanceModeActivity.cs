using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json.Linq;
using syberia.Droid.ApiAccessor;
using syberia.Helpers;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Shown while the back end is in maintenance; opened with no history. The maintenance status
    /// call tells until when, which the texts then name.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MaintenanceModeActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(MaintenanceModeActivity);
            SetContentView(Resource.Layout.MaintenanceMode);
            ShowExpectedReturnAsync();
        }

        private async void ShowExpectedReturnAsync()
        {
            try
            {
                var status = JObject.Parse(await new AndroidHttpsClientHandler().SendApiAsync(Constants.MAINTENANCEMODEURL, "{}"));
                var until = status.Value<DateTime?>("MaintenanceEndDate");
                if (until.HasValue)
                {
                    FindViewById<TextView>(Resource.Id.expected_return_text).Text = string.Format(StringConstants.ExpectedReturn, until.Value);
                    FindViewById<TextView>(Resource.Id.rountine_maintenance_text).Text = string.Format(StringConstants.ExpectedReturnDesc, until.Value);
                }
            }
            catch (Exception)
            {
                // Without the status the screen keeps its general text.
            }
        }
    }
}
