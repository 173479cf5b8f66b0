/*
 * Launcher screen: on create it initialises Xamarin.Essentials and starts App Center analytics and
 * crash reporting, and on resume it waits two seconds, opens the welcome screen and closes itself.
 * The back button is ignored while it shows.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using VTP.Droid.Models;
using VTP.Droid.Helpers;
using Android.Content;
using syberia.Model;
using CommonServiceLocator;
using System.Threading.Tasks;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Model;
using syberia.Helpers;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace VTP.Droid.Activities
{
    [Activity(Label = "ZENDERO", Theme = "@style/AppTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoadingPageActivity : BaseActivity
    {
  

        protected override void OnCreate(Bundle savedInstanceState)
        {
            
            // Essentials needs the activity and saved state before the base setup runs.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LoadingPage);
            AppCenter.Start("YOUR_APP_CENTER_SECRET",typeof(Analytics), typeof(Crashes));



        }

        /// <summary>
        /// Runs on every resume, so coming back to this screen starts another two-second wait; only
        /// the first wait to end launches the welcome screen.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            await Task.Delay(2000);
            // Stops a later wait from opening the welcome screen a second time after an earlier
            // one already finished this activity.
            if (IsFinishing)
            {
                return;
            }
            StartActivity(new Intent(Application.Context, typeof(WelcomeScreenActivity)));
            this.Finish();
        }

        /// <summary>
        /// Left empty so back cannot leave the splash before the welcome screen opens.
        /// </summary>
        public override void OnBackPressed()
        {
            
        }
    }
}
