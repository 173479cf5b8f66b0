// Stand-in for AndroidX.RecyclerView, AndroidX.SwipeRefreshLayout, AndroidX.ViewPager and
// AndroidX.Biometric: recycler rows made by the adapter's own view holders, pull-to-refresh,
// paged fragments, and a biometric prompt that is answered by the device's `finger` command.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Java.Lang;
using Java.Util.Concurrent;
using StandIn;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        bool layoutPosted;
        internal readonly List<ViewHolder> Holders = new List<ViewHolder>();

        public RecyclerView(Context context) : base(context)
        {
        }

        public virtual void SetAdapter(Adapter adapter)
        {
            this.adapter = adapter;
            RequestLayout();
        }

        /// <summary>
        /// The layout manager is ignored and rows are built without one, while a real RecyclerView
        /// lays out no rows until a layout manager is set.
        /// </summary>
        public virtual void SetLayoutManager(LayoutManager layout)
        {
        }

        public virtual void AddItemDecoration(ItemDecoration decor)
        {
        }

        void RequestLayout()
        {
            if (layoutPosted)
            {
                return;
            }
            layoutPosted = true;
            Looper.Post(() =>
            {
                layoutPosted = false;
                // Every item gets a newly created and bound holder, whether on screen or not,
                // unlike RecyclerView, which binds only the rows in view and recycles holders.
                Holders.Clear();
                var count = adapter?.ItemCount ?? 0;
                for (var i = 0; i < count; i++)
                {
                    var holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                    holder.ItemView.ParentGroup = this;
                    holder.Position = i;
                    adapter.OnBindViewHolder(holder, i);
                    Holders.Add(holder);
                }
            });
        }

        internal override string Describe() => Holders.Count + " rows";

        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public virtual int GetItemViewType(int position) => 0;
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; set; }

            internal int Position { get; set; } = -1;

            public int AdapterPosition => Position;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public DividerItemDecoration(Context context, int orientation)
        {
        }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public event EventHandler Refresh;

        public virtual bool Refreshing { get; set; }

        // The pull gesture: the spinner shows and the listener is told.
        internal void Pull()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }

        internal override string Describe() => Refreshing ? "refreshing" : "";
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
    }

    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int current;
        AndroidX.Fragment.App.Fragment shown;
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();

        public ViewPager(Context context) : base(context)
        {
        }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                current = 0;
                ShowPage();
            }
        }

        public int CurrentItem
        {
            get => current;
            set => SetCurrentItem(value, true);
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            var count = adapter?.Count ?? 0;
            item = System.Math.Max(0, System.Math.Min(item, count - 1));
            if (item == current || count == 0)
            {
                return;
            }
            current = item;
            ShowPage();
            foreach (var listener in listeners.ToList())
            {
                // Only OnPageSelected is called here and smoothScroll is not used; ViewPager also
                // reports scrolling through OnPageScrolled and OnPageScrollStateChanged.
                listener.OnPageSelected(item);
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => listeners.Remove(listener);

        void ShowPage()
        {
            if (adapter is AndroidX.Fragment.App.FragmentPagerAdapter pages && adapter.Count > 0)
            {
                var next = pages.Page(current);
                if (next == shown)
                {
                    return;
                }
                var transaction = pages.Manager.BeginTransaction();
                if (shown != null)
                {
                    // The page left behind is removed and so destroyed, and its cached fragment
                    // goes through OnAttach and OnCreate again when shown later, whereas
                    // FragmentPagerAdapter only detaches it, so OnDestroy is not called.
                    transaction.Remove(shown);
                }
                shown = next;
                transaction.Add(Id, next).CommitNow();
            }
        }

        internal override string Describe() => adapter == null ? "" : $"page {current + 1}/{adapter.Count}";

        public interface IOnPageChangeListener : IJavaObject, Java.Interop.IJavaPeerable
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }
    }
}

namespace AndroidX.Biometric
{
    public class BiometricManager : Java.Lang.Object
    {
        public const int BiometricSuccess = 0;
        public const int BiometricErrorNoneEnrolled = 11;

        public static BiometricManager From(Context context) => new BiometricManager();

        public virtual int CanAuthenticate() => Phone.FingerEnrolled ? BiometricSuccess : BiometricErrorNoneEnrolled;

        public static class Authenticators
        {
            public const int BiometricStrong = 15;
        }
    }

    public class BiometricPrompt : Java.Lang.Object
    {
        public const int ErrorUserCanceled = 10;
        public const int ErrorNoBiometrics = 11;
        public const int ErrorNegativeButton = 13;

        readonly IExecutor executor;
        readonly AuthenticationCallback callback;

        public BiometricPrompt(AndroidX.Fragment.App.FragmentActivity activity, IExecutor executor, AuthenticationCallback callback)
        {
            this.executor = executor;
            this.callback = callback;
        }

        internal PromptInfo Info { get; private set; }

        public virtual void Authenticate(PromptInfo info)
        {
            if (!Phone.FingerEnrolled)
            {
                Run(() => callback.OnAuthenticationError(ErrorNoBiometrics, new Java.Lang.String("No fingerprints enrolled.")));
                return;
            }
            Info = info;
            Phone.ShowPrompt(this);
        }

        void Run(Action action) => executor.Execute(new Runnable(action));

        internal void Answer(bool ok)
        {
            if (ok)
            {
                Phone.ClosePrompt(this);
                Run(() => callback.OnAuthenticationSucceeded(new AuthenticationResult()));
            }
            else
            {
                Phone.Note("fingerprint: Not recognized. Try again.");
                Run(callback.OnAuthenticationFailed);
            }
        }

        internal void Abort(int code, string message)
        {
            Phone.ClosePrompt(this);
            Run(() => callback.OnAuthenticationError(code, new Java.Lang.String(message)));
        }

        sealed class Runnable : Java.Lang.Object, IRunnable
        {
            readonly Action action;

            public Runnable(Action action)
            {
                this.action = action;
            }

            public void Run() => action();
        }

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(int errorCode, ICharSequence errString)
            {
            }

            public virtual void OnAuthenticationFailed()
            {
            }

            public virtual void OnAuthenticationSucceeded(AuthenticationResult result)
            {
            }
        }

        public class AuthenticationResult : Java.Lang.Object
        {
        }

        public class PromptInfo : Java.Lang.Object
        {
            internal string Title;
            internal string Subtitle;
            internal string NegativeButtonText;

            public class Builder : Java.Lang.Object
            {
                readonly PromptInfo info = new PromptInfo();

                /// <summary>
                /// No check is made here; the AndroidX Build throws IllegalArgumentException when
                /// no negative button text is set and device credentials are not allowed.
                /// </summary>
                public virtual PromptInfo Build() => info;

                public virtual Builder SetTitle(string title)
                {
                    info.Title = title;
                    return this;
                }

                public virtual Builder SetSubtitle(string subtitle)
                {
                    info.Subtitle = subtitle;
                    return this;
                }

                public virtual Builder SetNegativeButtonText(string negativeButtonText)
                {
                    info.NegativeButtonText = negativeButtonText;
                    return this;
                }

                /// <summary>
                /// This setting and the allowed authenticators below are ignored in this stub, so
                /// any enrolled finger is taken the same way; in AndroidX they shape the prompt and
                /// the authenticators it accepts.
                /// </summary>
                public virtual Builder SetConfirmationRequired(bool confirmationRequired) => this;

                public virtual Builder SetAllowedAuthenticators(int allowedAuthenticators) => this;
            }
        }
    }
}
