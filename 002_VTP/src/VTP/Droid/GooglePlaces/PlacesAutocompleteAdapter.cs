/*
 * Supplies place-name suggestions to an Android list or autocomplete view. The adapter creates one
 * PlacesFilter the first time Filter is read. The filter fetches predictions for the typed text
 * off the UI thread, then in PublishResults replaces the adapter's resultList and asks the view to
 * refresh. GetView then shows each prediction's Description in a stock one-line row. The adapter
 * and filter share the list through the internal resultList field, so the filter's Adapter must be
 * set before it publishes.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Java.Lang;
using Filter = Android.Widget.Filter;
using Java.Util;

namespace VTP.Droid.GooglePlaces
{
    public class PlacesAutocompleteAdapter : BaseAdapter<Prediction>, IFilterable
    {
        internal Context context;
        private PlacesFilter filter;
        /// <summary>
        /// Starts empty, so Count is zero and the view shows no rows until the first filter pass
        /// publishes.
        /// </summary>
        internal List<Prediction> resultList = new List<Prediction>();

        public PlacesAutocompleteAdapter(Context context) 
        {
            this.context = context;
        }

        public Filter Filter
        {
            get
            {
                if (filter == null)
                {
                    // The same filter is reused for every later constraint; its Adapter
                    // back-reference is what lets PublishResults swap the list in.
                    filter = new PlacesFilter { Adapter = this };
                }
                return filter;
            }
        }
        public override long GetItemId(int position)
        {
            // The row position serves as the id, so ids are reassigned whenever the list is
            // replaced.
            return position;
        }

        public override int Count { get { return resultList.Count; } }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses a recycled row when Android offers one; otherwise inflates the platform's
            // one-line layout, whose TextView has the id Text1.
            var view = convertView ??
                       LayoutInflater.From(context).Inflate(Android.Resource.Layout.SimpleListItem1,
                       parent, false);
            
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = this[position].Description;

            return view;
        }

        public override Prediction this[int index]
        {
            get { return resultList[index]; }
        }
    }

    public class PlacesFilter : Filter
    {
        public PlacesAutocompleteAdapter Adapter { get; set; }
        private List<Prediction> resultList = new List<Prediction>();
        /// <summary>
        /// Android runs this off the UI thread. The list found here reaches the adapter in
        /// PublishResults, on the UI thread. A null constraint gives empty results and leaves the
        /// list as it was.
        /// </summary>
        protected override FilterResults PerformFiltering(ICharSequence constraint)
        {
            var filterResults = new FilterResults();
            if (constraint != null)
            {
                // Runs the web request on the filter's worker thread; an empty list gives a Count
                // of 0.
                resultList = GetAutocomplete(constraint);
                if (resultList != null)
                {
                    filterResults.Values = new ArrayList(resultList);
                    filterResults.Count = resultList.Count;
                }
            }
            return filterResults;
        }
        protected override void PublishResults(ICharSequence constraint, FilterResults results)
        {
            // Count above zero notifies a change so rows redraw; otherwise the data set is
            // reported invalidated.
            Adapter.resultList = resultList;
            if (((results != null) && (results.Count > 0)))
            {
                Adapter.NotifyDataSetChanged();
            }
            else
            {
                Adapter.NotifyDataSetInvalidated();
            }
        }

        private List<Prediction> GetAutocomplete(ICharSequence constraint)
        {
            // A null response from the Places call becomes an empty list here.
            var predictions = new PlacesAutocomplete().GetAutocomplete(constraint.ToString());
            if (predictions != null)
                return predictions.predictions;
            else
                return new List<Prediction>();
        }
    }
}
