// Stand-in for Android.Widget's adapters and adapter views (Spinner,
// AutoCompleteTextView) and Filter. Adapters are asked for their rows the way a device asks
// them, so rows are on screen and can be selected or clicked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Java.Lang;
using StandIn;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public interface IFilterable : IJavaObject
    {
        Filter Filter { get; }
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual void NotifyDataSetChanged() => Changed?.Invoke();

        public virtual void NotifyDataSetInvalidated() => Changed?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => Box.Of(this[position]);
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly int resource;
        internal readonly List<object> Items;

        public ArrayAdapter(Context context, int resource, System.Collections.IList objects)
        {
            this.context = context;
            this.resource = resource;
            Items = objects.Cast<object>().ToList();
        }

        public override int Count => Items.Count;

        public override Java.Lang.Object GetItem(int position) => Box.Of(Items[position]);

        public override long GetItemId(int position) => position;

        /// <summary>
        /// This stub ignores the layout: it is neither stored nor used. Android inflates the
        /// Spinner's drop-down rows from it.
        /// </summary>
        public virtual void SetDropDownViewResource(int resource)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            // When the inflated layout is not itself a TextView, this stub looks for the text1
            // view inside it. Android's ArrayAdapter, given no text field id, throws
            // IllegalStateException instead.
            var textView = view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1);
            textView.Text = Items[position]?.ToString() ?? "";
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, objects.ToList())
        {
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        int selected = -1;
        int notified = -1;
        bool notifyPosted;
        BaseAdapter observed;
        internal readonly List<View> Rows = new List<View>();

        protected AdapterView(Context context) : base(context)
        {
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        internal IAdapter RawAdapter { get; private set; }

        public virtual int SelectedItemPosition => selected;

        public virtual Java.Lang.Object SelectedItem => selected >= 0 && selected < (RawAdapter?.Count ?? 0) ? RawAdapter.GetItem(selected) : null;

        internal void SetRawAdapter(IAdapter adapter)
        {
            if (observed != null)
            {
                observed.Changed -= Refresh;
            }
            RawAdapter = adapter;
            observed = adapter as BaseAdapter;
            if (observed != null)
            {
                observed.Changed += Refresh;
            }
            selected = -1;
            notified = -1;
            Refresh();
        }

        // Like a layout pass: rows are fetched again and a changed selection is reported once.
        internal void Refresh()
        {
            Rows.Clear();
            var count = RawAdapter?.Count ?? 0;
            for (var i = 0; i < count; i++)
            {
                // On every refresh, this stub builds each row, passing null as convertView.
                // Android builds only the rows in view and passes recycled rows back for reuse.
                var row = RawAdapter.GetView(i, null, this);
                row.ParentGroup = this;
                Rows.Add(row);
            }
            if (count == 0)
            {
                selected = -1;
            }
            else if (selected < 0 || selected >= count)
            {
                selected = 0;
            }
            PostSelectionNotice();
        }

        public virtual void SetSelection(int position)
        {
            selected = position;
            PostSelectionNotice();
        }

        void PostSelectionNotice()
        {
            if (notifyPosted)
            {
                return;
            }
            notifyPosted = true;
            Looper.Post(() =>
            {
                notifyPosted = false;
                if (selected != notified && selected >= 0)
                {
                    notified = selected;
                    ItemSelected?.Invoke(this, new ItemSelectedEventArgs(selected));
                }
            });
        }

        internal override string Describe()
        {
            if (selected < 0)
            {
                return "(empty)";
            }
            var state = $"{Screen.Quote(SelectedItem?.ToString())} #{selected} of {Rows.Count}";
            return Rows.Count > 10 ? state : state + ": " + string.Join(" | ", Rows.Select(r => Screen.Quote((r as TextView)?.Text)));
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context)
        {
        }

        public ISpinnerAdapter Adapter
        {
            get => (ISpinnerAdapter)RawAdapter;
            set => SetRawAdapter(value);
        }

        public void SetSelection(int position, bool animate) => SetSelection(position);
    }

    public class AutoCompleteTextView : EditText
    {
        IListAdapter adapter;
        BaseAdapter observed;
        bool blockCompletion;
        internal readonly List<View> Rows = new List<View>();

        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        /// <summary>
        /// This stub keeps values below 1 as given, while Android raises them to 1.
        /// </summary>
        public int Threshold { get; set; } = 2;

        internal bool DroppedDown { get; private set; }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                if (observed != null)
                {
                    observed.Changed -= Refresh;
                }
                adapter = value;
                observed = value as BaseAdapter;
                if (observed != null)
                {
                    observed.Changed += Refresh;
                }
            }
        }

        public void DismissDropDown()
        {
            DroppedDown = false;
            Rows.Clear();
        }

        void Refresh()
        {
            Rows.Clear();
            var count = adapter?.Count ?? 0;
            for (var i = 0; i < count; i++)
            {
                Rows.Add(adapter.GetView(i, null, null));
            }
            DroppedDown = count > 0 && IsFocused;
        }

        internal override void OnTextChangedInternal(string old)
        {
            if (blockCompletion || !IsFocused)
            {
                return;
            }
            if (adapter is IFilterable filterable && Text.Length >= Threshold)
            {
                filterable.Filter.InvokeFilter(Text);
            }
            else
            {
                DismissDropDown();
            }
        }

        // A tap on a suggestion: its text replaces the typed text, then ItemClick is raised.
        internal void PerformCompletion(int position)
        {
            var item = adapter.GetItem(position);
            var converted = adapter is IFilterable f ? f.Filter.ConvertResultToString(item) : item?.ToString();
            blockCompletion = true;
            try
            {
                Text = converted ?? "";
            }
            finally
            {
                blockCompletion = false;
            }
            DismissDropDown();
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(position));
        }
    }

    public abstract class Filter : Java.Lang.Object
    {
        int generation;
        Task worker = Task.CompletedTask;

        protected abstract FilterResults PerformFiltering(ICharSequence constraint);

        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);

        public virtual string ConvertResultToString(Java.Lang.Object resultValue) => resultValue?.ToString() ?? "";

        // Filtering runs off the UI thread on one worker, one request after another; only the
        // latest request's results are published.
        public void InvokeFilter(string constraint)
        {
            var mine = ++generation;
            var text = new Java.Lang.String(constraint);
            Looper.BeginWork();
            // In this stub every queued request still runs PerformFiltering, and only its
            // publishing is skipped. Android's Filter drops requests that have not started yet.
            worker = worker.ContinueWith(_ =>
            {
                try
                {
                    var results = PerformFiltering(text);
                    Looper.Post(() =>
                    {
                        if (mine == generation)
                        {
                            PublishResults(text, results);
                        }
                    });
                }
                catch (System.Exception e)
                {
                    Looper.Crash(e);
                }
                finally
                {
                    Looper.EndWork();
                }
            }, TaskScheduler.Default);
        }

        protected class FilterResults : Java.Lang.Object
        {
            public int Count { get; set; }

            public Java.Lang.Object Values { get; set; }
        }
    }
}
