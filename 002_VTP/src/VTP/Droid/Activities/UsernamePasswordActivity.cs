/*
 * Shows the stored username and opens the change-username or change-password screen from its two
 * rows.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Username and password settings: shows the username and leads to the screens that change
    /// either.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class UsernamePasswordActivity : UpFinishesActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(UsernamePasswordActivity);
            this.ShowWithUp(Resource.Layout.activity_username_password);
            FindViewById(Resource.Id.changeUsernameLayout).Click += (sender, e) => StartActivity(new Intent(this, typeof(ChangeUsernameActivity)));
            FindViewById(Resource.Id.changePasswordLayout).Click += (sender, e) => StartActivity(new Intent(this, typeof(ChangePasswordActivity)));
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The username is read in OnResume rather than OnCreate. That way, coming back from
            // ChangeUsernameActivity shows the value stored now, not the one seen when the screen
            // opened.
            FindViewById<TextView>(Resource.Id.usernameText).Text = RealmWrapper.GetCurrentCustomerUsername();
        }
    }
}
