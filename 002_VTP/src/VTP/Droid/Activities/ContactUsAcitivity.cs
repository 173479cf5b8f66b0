/*
 * Shows the customer-service button, labelled with the number formatted for reading, and opens the
 * dialer on the raw number when tapped.
 */
using System.Text.RegularExpressions;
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
    /// Customer service contact: the call button opens the dialer on the customer-service number.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContactUsAcitivity : UpFinishesActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(ContactUsAcitivity);
            this.ShowWithUp(Resource.Layout.activity_contactus);
            var call = FindViewById<Button>(Resource.Id.callCustomerServiceButton);
            // The pattern must match the whole string: an eleven-digit value like 12345678901
            // reads "1-234-567-8901", and any other form is shown unchanged.
            call.Text = "Call " + Regex.Replace(StringConstants.CallCustomerService, @"^(\d)(\d{3})(\d{3})(\d{4})$", "$1-$2-$3-$4");
            // ActionDial only opens the dialer with the number filled in; the customer still
            // places the call.
            call.Click += (sender, e) => StartActivity(new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + StringConstants.CallCustomerService)));
        }
    }
}
