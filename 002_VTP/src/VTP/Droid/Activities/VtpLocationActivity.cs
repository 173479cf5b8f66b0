/*
 * Lists where to pick up and return the hang tag. Each row opens its map address through a view
 * intent, which the system hands to whichever app can show it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using syberia.Helpers;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Visitor Toll Pass locations: where to pick up the hang tag and where to return it, each
    /// with its map.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VtpLocationActivity : UpFinishesActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(VtpLocationActivity);
            this.ShowWithUp(Resource.Layout.activity_locate_vtp_location);
            // The return label's location part comes from StringConstants.CalendarLocation, so
            // changing that constant changes the text here too.
            FindViewById<TextView>(Resource.Id.dropBoxLocationText).Text = $"Return: {StringConstants.CalendarLocation}. Tap for the drop box map.";
            FindViewById<LinearLayout>(Resource.Id.pickupMapLayout).Click += (sender, e) => OpenMap(Constants.VTPPICKUPMAP);
            FindViewById<LinearLayout>(Resource.Id.dropBoxMapLayout).Click += (sender, e) => OpenMap(Constants.VTPDROPBOXMAP);
        }

        private void OpenMap(string url)
        {
            // When NetworkConnectivity reports the device offline, a tap starts nothing here.
            if (NetworkConnectivity.IsOnline(this))
            {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
            }
        }
    }
}
