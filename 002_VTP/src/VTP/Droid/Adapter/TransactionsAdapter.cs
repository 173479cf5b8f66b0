/*
 * Binds a list of toll charges to a RecyclerView. OnCreateViewHolder inflates one row layout for
 * each holder, and OnBindViewHolder fills that row's three text views from the charge at the given
 * position.
 */
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VTP.Model;

namespace VTP.Droid.Adapter
{
    /// <summary>
    /// One row per toll charge: posted date, location and amount.
    /// </summary>
    public class TransactionsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Only the caller's list reference is stored, so rows and ItemCount follow that list.
        /// Edits to it show only after the adapter is notified of them.
        /// </summary>
        private readonly List<TransactionDetails> _transactions;

        public TransactionsAdapter(List<TransactionDetails> transactions)
        {
            _transactions = transactions;
        }

        public override int ItemCount => _transactions.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = (TransactionViewHolder)holder;
            var transaction = _transactions[position];

            vh.TollActivityPostedDateTextView.Text = transaction.PostedDate.ToShortDateString();
            vh.TollActivityDetailTextView.Text = transaction.Location;
            // {0:C} formats with the current culture's currency, so an Amount of 2.5 shows as
            // $2.50 under en-US.
            vh.TollActivityAmountChargedTextView.Text = string.Format("{0:C}", transaction.Amount);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row itself. The parent is
            // passed only so the row's layout parameters resolve against it.
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.transaction_view_holder, parent, false);
            return new TransactionViewHolder(view);
        }
    }
}
