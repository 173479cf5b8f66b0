// Stand-in for AndroidX.Fragment.App: fragments and their lifecycle, the fragment manager with its
// transactions and back stack, dialog fragments, and the fragment pager adapter.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using StandIn;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        internal int ContainerId;
        internal string Tag;
        internal bool Created;
        internal bool Started;
        internal bool Resumed;

        public FragmentActivity Activity { get; internal set; }

        public Bundle Arguments { get; set; }

        public View View { get; internal set; }

        public bool IsAdded { get; internal set; }

        public FragmentManager FragmentManager => Activity?.SupportFragmentManager;

        public Resources Resources => Resources.Instance;

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void StartActivity(Intent intent) => Activity.StartActivity(intent);

        internal virtual void CreateView(ViewGroup container)
        {
            View = OnCreateView(LayoutInflater.From(Activity), container, null);
            if (View != null)
            {
                container?.AddView(View);
                OnViewCreated(View, null);
            }
            OnActivityCreated(null);
        }

        internal virtual void RemoveView()
        {
            OnDestroyView();
            View?.ParentGroup?.RemoveView(View);
            View = null;
        }
    }

    public class DialogFragment : Fragment
    {
        internal Dialog ShownDialog;

        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void Dismiss()
        {
            ShownDialog?.Dismiss();
        }

        internal override void CreateView(ViewGroup container)
        {
            ShownDialog = OnCreateDialog(null);
            var view = OnCreateView(LayoutInflater.From(Activity), null, null);
            if (view != null)
            {
                View = view;
                ShownDialog.SetContentView(view);
                OnViewCreated(view, null);
            }
            OnActivityCreated(null);
            ShownDialog.SetCancelable(Cancelable && ShownDialog.Cancelable);
            ShownDialog.DismissEvent += (s, e) =>
            {
                if (IsAdded)
                {
                    FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
                }
            };
        }

        internal override void RemoveView()
        {
            ShownDialog?.Dismiss();
            OnDestroyView();
            View = null;
        }

        public override void OnStart()
        {
            ShownDialog?.Show();
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager fragments;

        public virtual FragmentManager SupportFragmentManager => fragments ?? (fragments = new FragmentManager(this));

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.Dispatch(f => f.Started, f => { f.Started = true; f.OnStart(); });
        }

        protected override void OnResume()
        {
            base.OnResume();
            SupportFragmentManager.Dispatch(f => f.Resumed, f => { f.Resumed = true; f.OnResume(); });
        }

        protected override void OnPause()
        {
            SupportFragmentManager.Dispatch(f => !f.Resumed, f => { f.Resumed = false; f.OnPause(); });
            base.OnPause();
        }

        protected override void OnStop()
        {
            SupportFragmentManager.Dispatch(f => !f.Started, f => { f.Started = false; f.OnStop(); });
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            foreach (var f in SupportFragmentManager.Fragments.ToList())
            {
                SupportFragmentManager.Destroy(f);
            }
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0)
            {
                SupportFragmentManager.PopBackStack();
                return;
            }
            base.OnBackPressed();
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();

        internal FragmentManager(FragmentActivity activity)
        {
            this.activity = activity;
        }

        public IList<Fragment> Fragments => added.ToList();

        public int BackStackEntryCount => backStack.Count;

        public virtual FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public void PopBackStack()
        {
            Looper.Post(() => PopBackStackImmediate());
        }

        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0)
            {
                return false;
            }
            var transaction = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            foreach (var op in Enumerable.Reverse(transaction.Ops))
            {
                if (op.Add)
                {
                    Destroy(op.Fragment);
                    op.Replaced?.ForEach(f => Attach(f, op.ContainerId, f.Tag));
                }
                else
                {
                    Attach(op.Fragment, op.ContainerId, op.Fragment.Tag);
                }
            }
            return true;
        }

        internal void Dispatch(Func<Fragment, bool> done, Action<Fragment> step)
        {
            foreach (var f in added.ToList())
            {
                if (!done(f))
                {
                    step(f);
                }
            }
        }

        internal void Execute(FragmentTransaction transaction)
        {
            // A transaction that reaches a destroyed activity is dropped silently here, whereas
            // AndroidX throws IllegalStateException on Commit once its fragment manager is
            // destroyed.
            if (activity.IsDestroyed)
            {
                return;
            }
            foreach (var op in transaction.Ops)
            {
                op.Replaced?.AddRange(InContainer(op.ContainerId));
                op.Replaced?.ForEach(f => Remove(transaction, f));
                if (op.Add)
                {
                    Attach(op.Fragment, op.ContainerId, op.Tag);
                }
                else
                {
                    Remove(transaction, op.Fragment);
                }
            }
            if (transaction.OnBackStack)
            {
                backStack.Add(transaction);
            }
        }

        void Remove(FragmentTransaction transaction, Fragment f)
        {
            if (transaction.OnBackStack)
            {
                Detach(f);
            }
            else
            {
                Destroy(f);
            }
        }

        IEnumerable<Fragment> InContainer(int containerId) => added.Where(f => f.ContainerId == containerId && containerId != 0).ToList();

        void Attach(Fragment f, int containerId, string tag)
        {
            ViewGroup container = null;
            if (containerId != 0)
            {
                container = activity.FindViewById(containerId) as ViewGroup
                    ?? throw new Java.Lang.IllegalArgumentException("No view found for id " + Res.Describe(containerId) + " for fragment " + f.GetType().Name);
            }
            f.Activity = activity;
            f.ContainerId = containerId;
            f.Tag = tag;
            f.IsAdded = true;
            // A fragment that is already added is put in the list a second time here, where
            // AndroidX throws IllegalStateException for adding it again.
            added.Add(f);
            if (!f.Created)
            {
                f.OnAttach(activity);
                f.Created = true;
                f.OnCreate(null);
            }
            f.CreateView(container);
            if (activity.Stage >= Android.App.Activity.State.Started && activity.Stage <= Android.App.Activity.State.Resumed)
            {
                f.Started = true;
                f.OnStart();
            }
            if (activity.Stage == Android.App.Activity.State.Resumed)
            {
                f.Resumed = true;
                f.OnResume();
            }
        }

        void Detach(Fragment f)
        {
            if (!added.Remove(f))
            {
                return;
            }
            if (f.Resumed)
            {
                f.Resumed = false;
                f.OnPause();
            }
            if (f.Started)
            {
                f.Started = false;
                f.OnStop();
            }
            f.RemoveView();
            f.IsAdded = false;
        }

        internal void Destroy(Fragment f)
        {
            Detach(f);
            if (f.Created)
            {
                f.Created = false;
                f.OnDestroy();
                f.OnDetach();
            }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        internal sealed class Op
        {
            public bool Add;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
            public List<Fragment> Replaced;
        }

        readonly FragmentManager manager;
        internal readonly List<Op> Ops = new List<Op>();
        internal bool OnBackStack;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public virtual FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public virtual FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            Ops.Add(new Op { Add = true, Fragment = fragment, ContainerId = containerViewId, Tag = tag });
            return this;
        }

        public virtual FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        public virtual FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

        public virtual FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            Ops.Add(new Op { Add = true, Fragment = fragment, ContainerId = containerViewId, Tag = tag, Replaced = new List<Fragment>() });
            return this;
        }

        public virtual FragmentTransaction Remove(Fragment fragment)
        {
            Ops.Add(new Op { Add = false, Fragment = fragment, ContainerId = fragment.ContainerId, Tag = fragment.Tag });
            return this;
        }

        public virtual FragmentTransaction AddToBackStack(string name)
        {
            // The name is ignored in this stub; AndroidX keeps it with the back stack entry.
            OnBackStack = true;
            return this;
        }

        public virtual int Commit()
        {
            Looper.Post(() => manager.Execute(this));
            // The result is always 0 in this stub; AndroidX returns the back stack entry's id
            // after AddToBackStack and a negative number otherwise.
            return 0;
        }

        /// <summary>
        /// Same as Commit here, since this stub never checks for saved state; in AndroidX, Commit
        /// after the state is saved throws IllegalStateException and only this variant goes ahead.
        /// </summary>
        public virtual int CommitAllowingStateLoss() => Commit();

        /// <summary>
        /// A transaction marked with AddToBackStack runs and is pushed on the back stack here,
        /// where AndroidX refuses it in CommitNow with IllegalStateException.
        /// </summary>
        public virtual void CommitNow() => manager.Execute(this);
    }

    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        readonly Dictionary<int, Fragment> pages = new Dictionary<int, Fragment>();

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            Manager = fm;
        }

        internal FragmentManager Manager { get; }

        public abstract Fragment GetItem(int position);

        internal Fragment Page(int position)
        {
            if (!pages.TryGetValue(position, out var fragment))
            {
                pages[position] = fragment = GetItem(position);
            }
            return fragment;
        }
    }
}
