/*
 * Receives the browser redirect of a sign-in flow through the custom-scheme intent filter, closes
 * at once, and hands the full redirect URI to whoever listens on Callbacks.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace VTP.Droid.Activities
{
    [Activity(Label = "OidcCallbackActivity", ScreenOrientation = ScreenOrientation.Portrait, Exported = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
    Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
    DataScheme = "com.googleusercontent.apps.your-client-id",
    DataPath = "/oauth2redirect"
    )]
    public class OidcCallbackActivity : Activity  
    {
        // Static, so every current subscriber receives each redirect URI as a string.
        public static event Action<string> Callbacks;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Finish only schedules the close, so the Intent is still readable on the next line.
            Finish();
            Callbacks?.Invoke(this.Intent.DataString);

        }
    }
}
