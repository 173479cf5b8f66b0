/*
 * Lists the signed-in customer's alerts: the activity fetches them under a progress overlay,
 * stores the response on the shared current-customer object, and binds the list from there to a
 * recycler view, with an empty-state text when there are none. Tapping a payment or vehicle alert
 * starts the matching update screen for a result, and an Ok result triggers the same load again,
 * so the list is refetched rather than edited locally.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using syberia.Droid.ApiAccessor.Exceptions;
using syberia.Helpers;
using VTP.Droid.Adapter;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Models;
using VTP.Model;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Alerts of the signed-in customer, loaded afresh each time; a payment or vehicle alert opens
    /// the screen that settles it, and the list reloads when that screen reports success.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AlertsActivity : UpFinishesActivity
    {
        public const string CHANNEL_ID = "vtp_alert_channel";
        /// <summary>
        /// Both update screens share this request code, so OnActivityResult reloads after either
        /// one succeeds.
        /// </summary>
        private const int SETTLEALERT_REQUESTCODE = 1;

        private CurrentCustomer _vm;
        private RecyclerView _alertsList;
        private TextView _noAlertsText;

        /// <summary>
        /// Lazy getters; the view lookups need the layout set in OnCreate first, and since only
        /// non-null results are cached, a lookup made too early is simply retried later.
        /// </summary>
        public CurrentCustomer CurrentCustomerInfo => _vm ?? (_vm = VtpApp.Locator.GetCurrentCustomer);
        public RecyclerView AlertsList => _alertsList ?? (_alertsList = FindViewById<RecyclerView>(Resource.Id.alertsList));
        public TextView NoAlertsText => _noAlertsText ?? (_noAlertsText = FindViewById<TextView>(Resource.Id.noAlertsText));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(AlertsActivity);
            this.ShowWithUp(Resource.Layout.view_alert);

            // Without a layout manager the recycler view lays out no items, so it is set before
            // any adapter arrives.
            AlertsList.SetLayoutManager(new LinearLayoutManager(this));
            LoadAlertsAsync();
        }

        private async void LoadAlertsAsync()
        {
            // Offline, the method returns without showing the overlay, and the list keeps whatever
            // adapter it already had (none on first open).
            if (!NetworkConnectivity.IsOnline(this))
            {
                return;
            }

            AndroidHUD.AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, AndroidHUD.MaskType.Black);
            try
            {
                // A null response is replaced by an empty one, so the code below reads a response
                // object rather than null.
                CurrentCustomerInfo.SetAccountAlerts(await GetAlertsAsync() ?? new GetAlertsResponse());
            }
            catch (MaintenanceException)
            {
                // Unlike the other two catches, this one does not dismiss the overlay itself.
                ShowMaintenanceActivity(true, this);
                return;
            }
            catch (LoginException)
            {
                DismissProgressBar(this);
                ShowLoginDialog();
                return;
            }
            catch (Exception)
            {
                DismissProgressBar(this);
                Toast.MakeText(this, StringConstants.TryAgainLaterMessage, ToastLength.Short).Show();
                return;
            }

            DismissProgressBar(this);
            // A response with no list counts as empty, so the no-alerts text shows.
            var alerts = CurrentCustomerInfo.GetAlertsResponse.AlertList ?? new List<Alert>();
            var adapter = new AlertsAdapter(alerts);
            // The handler indexes the same list the adapter was built from, so a tapped position
            // always maps to the alert shown there.
            adapter.ItemClick += (sender, position) => OnAlertClick(alerts[position]);
            AlertsList.SetAdapter(adapter);
            NoAlertsText.Visibility = alerts.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnAlertClick(Alert alert)
        {
            if (alert.Link == Constants.ALERTPAYMENT)
            {
                var intent = new Intent(this, typeof(UpdatePaymentInfoScreenActivity));
                intent.PutExtra("FromAlert", true);
                StartActivityForResult(intent, SETTLEALERT_REQUESTCODE);
            }
            else if (alert.Link == Constants.ALERTVEHICLE)
            {
                StartActivityForResult(new Intent(this, typeof(UpdateTripInfoScreenActivity)), SETTLEALERT_REQUESTCODE);
            }
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == SETTLEALERT_REQUESTCODE && resultCode == Result.Ok)
            {
                LoadAlertsAsync();
            }
        }
    }
}
