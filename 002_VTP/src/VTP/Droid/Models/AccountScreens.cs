using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidHUD;
using syberia.Droid.ApiAccessor.Exceptions;
using syberia.Helpers;
using syberia.Model;
using VTP.Droid.Activities;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Model;

namespace VTP.Droid.Models
{
    /// <summary>
    /// What the screens reached from the Account tab share: the lookups, sending a change and
    /// going back to a tab of BottomNavActivity.
    /// </summary>
    public static class AccountScreens
    {
        /// <summary>
        /// The state lookup hands out a new anonymous session, so the signed-in one is put back.
        /// </summary>
        public static async Task<List<StateNames>> StateCodesAsync()
        {
            if (AppData.StateCodes == null)
            {
                var guid = AppSession.SessionGuid;
                AppData.StateCodes = await new DroidDataAccess().GetStateNamesAsync() ?? new List<StateNames>();
                AppSession.SessionGuid = guid;
            }
            return AppData.StateCodes;
        }

        /// <summary>
        /// Sends a change off the UI thread and, when it is taken, reloads the customer summary and
        /// alerts that Home and Account show. A refusal shows the server's message; an expired session,
        /// maintenance or any other failure shows what the app has for it.
        /// </summary>
        public static async Task<bool> SendAsync(this BaseActivity activity, Func<BaseApiResponse> send)
        {
            AndHUD.Shared.Show(activity, StringConstants.GenericMessageForLoading, -1, MaskType.Black);
            string failure;
            try
            {
                var response = await Task.Run(send);
                failure = response?.IsSuccessful == true ? null : response?.Message ?? StringConstants.TryAgainLaterMessage;
                if (failure == null)
                {
                    await new VtpSignIn().GetCustomerInfoAsync();
                    VtpApp.Locator.GetCurrentCustomer.SetAccountAlerts(await activity.GetAlertsAsync());
                }
            }
            catch (Exception e)
            {
                if (e.GetBaseException() is MaintenanceException)
                {
                    activity.ShowMaintenanceActivity(true);
                    return false;
                }
                failure = e.GetBaseException() is LoginException ? StringConstants.SessionExpired : StringConstants.TryAgainLaterMessage;
            }
            AndHUD.Shared.Dismiss(activity);
            if (failure != null)
            {
                Toast.MakeText(activity, failure, ToastLength.Long).Show();
            }
            return failure == null;
        }

        /// <summary>
        /// Shows the screen's layout with its toolbar as the action bar, Up enabled.
        /// </summary>
        public static void ShowWithUp(this BaseActivity activity, int layoutId)
        {
            activity.SetContentView(layoutId);
            activity.SetSupportActionBar(activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar));
            activity.SupportActionBar.SetHomeButtonEnabled(true);
            activity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        public static void ReturnToTab(this Activity activity, int tab, string message = null)
        {
            var data = new Intent();
            data.PutExtra(BottomNavActivity.TOFRAGMENT, tab);
            data.PutExtra(BottomNavActivity.TOFRAGMENTMESSAGE, message);
            activity.SetResult(Result.Ok, data);
            activity.Finish();
        }
    }
}
