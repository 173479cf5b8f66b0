/*
 * Receives the OAuth redirect opened for the registered scheme and path, and passes the redirect
 * URI to the sign-up or sign-in screen that holds a live Auth object. Sign-up is checked first.
 * The activity then brings that screen back to the front and finishes; NoHistory keeps it out of
 * the back stack. If neither Auth is set, it only finishes.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;
using System;
using VTP.Droid.Activities;

namespace VTP.Droid.Models
{
    [Activity(Label = "GoogleAuthInterceptor", NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
    [IntentFilter(actions: new[] { Android.Content.Intent.ActionView },
    Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
    DataSchemes = new[] { "com.companyname.xamarinauthdemoandroid" }, DataPaths = new[] { "/oauth2redirect" })]
    public class GoogleAuthInterceptor : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var uri_android = new System.Uri(Intent.Data.ToString());
            if (SignUpScreenActivity.Auth != null)
            {
                // Feeds the redirect URI to the sign-up screen's authenticator so it can finish
                // the login flow.
                SignUpScreenActivity.Auth?.OnPageLoading(uri_android);
                var intent = new Intent(this, typeof(SignUpScreenActivity));
                // ClearTop with SingleTop returns to the existing screen instance instead of
                // stacking a new one.
                intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                StartActivity(intent);
            }
            else if(SignInScreenActivity.Auth != null)
            {
                SignInScreenActivity.Auth?.OnPageLoading(uri_android);
                var intent = new Intent(this, typeof(SignInScreenActivity));
                intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                StartActivity(intent);
            }
            Finish();
        }
    }
}
