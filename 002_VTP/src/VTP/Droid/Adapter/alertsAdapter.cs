/*
 * Binds a list of alerts to RecyclerView rows and reports row clicks by position.
 * OnCreateViewHolder inflates each row and gives its holder OnClick, which raises ItemClick with
 * the position it is given. OnBindViewHolder fills that holder from AlertList[position], choosing
 * an icon by alert type and turning the alert date into a label. The adapter reads AlertList
 * directly on each count and bind and raises no change notices of its own. TransactionViewHolder
 * looks up three text views from its row when it is constructed.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VTP.Droid.ViewHolder;
using VTP.Model;

namespace VTP.Droid.Adapter
{
    /// <summary>
    /// Looks up the date, detail and amount text views once, when constructed; a row lacking any of
    /// these ids leaves that property null.
    /// </summary>
    public class TransactionViewHolder : RecyclerView.ViewHolder
    {
        public TextView TollActivityPostedDateTextView { get; set; }
        public TextView TollActivityDetailTextView { get; set; }
        public TextView TollActivityAmountChargedTextView { get; set; }
        public TransactionViewHolder(View itemView)
            : base(itemView)
        {
            TollActivityPostedDateTextView = ItemView.FindViewById<TextView>(Resource.Id.ActivityDateTextView1);
            TollActivityDetailTextView = ItemView.FindViewById<TextView>(Resource.Id.ActivityDetailTextView1);
            TollActivityAmountChargedTextView = ItemView.FindViewById<TextView>(Resource.Id.ActivityAmountTextView1);
        }
    }
    
    public class AlertsAdapter : RecyclerView.Adapter
    {
        public List<VTP.Model.Alert> AlertList { get; set; }
        public event EventHandler<int> ItemClick;
        public AlertsAdapter(List<VTP.Model.Alert> alertList)
        {
            AlertList = alertList;
        }

        /// <summary>
        /// Throws if AlertList is null; the list is held by reference, so changes made to it by the
        /// caller are seen here.
        /// </summary>
        public override int ItemCount => AlertList.Count;
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Assumes every holder was created by OnCreateViewHolder below; any other holder type
            // leaves vh null and binding it throws.
            var vh = holder as AlertViewHolder;
            var alert = AlertList[position];

            // A null alert type is replaced with an empty string because GetImageResourceId calls
            // ToLower on it.
            vh.TypeImage.SetImageResource(GetImageResourceId(alert.AlertType ?? string.Empty));
            vh.HeaderText.Text = alert.Text;
            vh.DateText.Text = GetDate(alert.AlertDate);
            vh.DetailText.Text = alert.Detail;
        }
        
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.AlertListRowItem, parent, false);
            return new AlertViewHolder(view, OnClick);
        }

        /// <summary>
        /// The null-conditional invoke means a click with no subscriber does nothing.
        /// </summary>
        private void OnClick(int position) => ItemClick?.Invoke(this, position);
        
        /// <summary>
        /// Returns "Today" or "Yesterday" by calendar day, else the short date. Both dates go
        /// through ToShortDateString and Parse to drop the time of day, so an alert at 11 PM
        /// yesterday read at 1 AM today gives "Yesterday", not a two-hour difference.
        /// </summary>
        private string GetDate(DateTime alertDate)
        {
            var dtAlertDate = DateTime.Parse(alertDate.ToShortDateString());
            var dtCurrentDate = DateTime.Parse(DateTime.Now.ToShortDateString());
            var dateString = alertDate.ToShortDateString();

            if (dtAlertDate.CompareTo(dtCurrentDate) == 0)
            {
                dateString = "Today";
            }

            else if (dtCurrentDate.AddDays(-1).CompareTo(dtAlertDate) == 0)
            {
                dateString = "Yesterday";
            }

            return dateString;
        }
        
        private int GetImageResourceId(string alertType)
        {
            // Lowercasing makes the match ignore case, so "HIGH" hits the "high" case; any other
            // text falls to default.
            switch (alertType.ToLower())
            {
                case "low":
                    return Resource.Drawable.icon_alert_low;
                case "high":
                    return Resource.Drawable.icon_alert_low;
                case "medium":
                    return Resource.Drawable.icon_alert_low;
                case "critical":
                    return Resource.Drawable.icon_alert_low;
                case "notification":
                    return Resource.Drawable.icon_alert_low;
                default:
                    return Resource.Drawable.icon_alert_low;
            }
        }
    }
}
