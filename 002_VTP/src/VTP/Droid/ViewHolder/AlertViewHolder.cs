/*
 * Caches the four views of an alert row so the adapter can fill them on each bind without
 * searching the layout again, and passes row taps to a callback.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace VTP.Droid.ViewHolder
{
    /// <summary>
    /// One alert row (layout AlertListRowItem); a click on the row reports its position.
    /// </summary>
    public class AlertViewHolder : RecyclerView.ViewHolder
    {
        public ImageView TypeImage { get; }
        public TextView HeaderText { get; }
        public TextView DateText { get; }
        public TextView DetailText { get; }

        public AlertViewHolder(View itemView, Action<int> onClick)
            : base(itemView)
        {
            TypeImage = itemView.FindViewById<ImageView>(Resource.Id.alertTypeImage);
            HeaderText = itemView.FindViewById<TextView>(Resource.Id.alertHeaderText);
            DateText = itemView.FindViewById<TextView>(Resource.Id.alertDateText);
            DetailText = itemView.FindViewById<TextView>(Resource.Id.alertDetailText);
            // AdapterPosition is read when the tap happens, so a reused row reports the position
            // it holds now, or -1 (NoPosition) while it is being removed.
            itemView.Click += (sender, e) => onClick(AdapterPosition);
        }
    }
}
