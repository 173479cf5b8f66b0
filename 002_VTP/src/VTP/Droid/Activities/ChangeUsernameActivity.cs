/*
 * Edits the account username: the field starts with the stored current username, and OnSave checks
 * the trimmed value, then asks for the password in a dialog before sending the change. On success
 * the new name replaces the stored current username and, when credentials are remembered, the
 * remembered username too, and the screen closes.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using syberia.Helpers;
using syberia.Model;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Changes the username of the account once the current password is given.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChangeUsernameActivity : AccountEditActivity
    {
        private EditText _usernameEditText;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(ChangeUsernameActivity);
            this.ShowWithUp(Resource.Layout.activity_change_username);
            _usernameEditText = FindViewById<EditText>(Resource.Id.usernameEditText);
            _usernameEditText.Text = RealmWrapper.GetCurrentCustomerUsername();
        }

        protected override void OnSave()
        {
            var username = _usernameEditText.Text.Trim();
            // A name that fails the edit-username check or is shorter than four characters is
            // refused; the length case wins the message, so "abc" shows UsernameValidation even if
            // it also fails the other check.
            if (!CommonValidations.IsValidEditUsername(username) || username.Length < 4)
            {
                Toast.MakeText(this, username.Length < 4 ? StringConstants.UsernameValidation : StringConstants.UsernameValidationMessage, ToastLength.Short).Show();
                return;
            }

            // The inflated view has no parent; the dialog built below takes it as its content.
            var messageView = LayoutInflater.From(this).Inflate(Resource.Layout.password_layout, null);
            messageView.FindViewById<TextView>(Resource.Id.messageText).Text = StringConstants.EnterCredential;
            var password = messageView.FindViewById<EditText>(Resource.Id.idCredentialEditText);
            // Not cancelable, so only OK or Cancel closes it; the buttons dismiss the dialog, so
            // after the empty-password toast the customer must save again.
            new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                .SetView(messageView)
                .SetCancelable(false)
                .SetPositiveButton("OK", async delegate
                {
                    if (string.IsNullOrEmpty(password.Text))
                    {
                        Toast.MakeText(this, StringConstants.EmptyCredential, ToastLength.Short).Show();
                        return;
                    }
                    var request = new ChangeUsernameRequest { Guid = AppSession.SessionGuid, NewUserName = username, Password = password.Text };
                    // The username was captured before the dialog opened, so edits to the field
                    // while it is open are not sent; SendAsync's result alone decides whether the
                    // new name is stored locally.
                    if (await this.SendAsync(() => DroidDataAccess.ChangeUsernameAsync(request).Result))
                    {
                        RealmWrapper.SaveData(RealmWrapper.CURRENTCUSTOMERUSERNAME, username);
                        if (RealmWrapper.RememberUserCredentials())
                        {
                            RealmWrapper.SaveData(RealmWrapper.USERNAME, username);
                        }
                        Toast.MakeText(this, StringConstants.UpdatedUsername, ToastLength.Long).Show();
                        Finish();
                    }
                })
                .SetNegativeButton("Cancel", delegate { })
                .Create().Show();
        }
    }
}
