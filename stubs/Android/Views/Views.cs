// Stand-in for Android.Views: the view tree (ids, visibility, enabled state, focus, clicks),
// the layout and menu inflaters that read the app's Resources/*.xml, and options menus.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using StandIn;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        Center = 17
    }

    [Flags]
    public enum SoftInput
    {
        AdjustResize = 16
    }

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public class View : Java.Lang.Object
    {
        ViewStates visibility;
        bool enabled = true;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; internal set; }

        public virtual int Id { get; set; }

        internal string IdName { get; set; }

        internal ViewGroup ParentGroup { get; set; }

        internal string BackgroundName { get; private set; }

        internal int ClickHandlerCount => clickHandlers?.GetInvocationList().Length ?? 0;

        EventHandler clickHandlers;

        public event EventHandler Click
        {
            add => clickHandlers += value;
            remove => clickHandlers -= value;
        }

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public virtual ViewStates Visibility
        {
            get => visibility;
            set => visibility = value;
        }

        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        public bool IsFocused => Phone.Focused == this;

        internal virtual bool Focusable => false;

        internal bool IsShown
        {
            get
            {
                for (var v = this; v != null; v = v.ParentGroup)
                {
                    if (v.Visibility != ViewStates.Visible)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public virtual bool PerformClick()
        {
            var handlers = clickHandlers;
            handlers?.Invoke(this, EventArgs.Empty);
            return handlers != null;
        }

        /// <summary>
        /// This stub always moves focus and returns true, even for a view that is not focusable,
        /// not enabled or not shown. Android returns false and leaves focus where it was in those
        /// cases.
        /// </summary>
        public virtual bool RequestFocus()
        {
            var old = Phone.Focused;
            if (old == this)
            {
                return true;
            }
            Phone.Focused = this;
            old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        public virtual void ClearFocus()
        {
            if (Phone.Focused == this)
            {
                Phone.Focused = null;
                FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
            }
        }

        public T FindViewById<T>(int id) where T : View
        {
            var view = FindViewById(id);
            if (view != null && !(view is T))
            {
                throw new InvalidCastException($"view {view.IdName} is {view.GetType().Name}, not {typeof(T).Name}");
            }
            return (T)view;
        }

        public View FindViewById(int id)
        {
            return id == 0 ? null : Find(v => Res.IsId(v, id));
        }

        internal virtual View Find(Func<View, bool> match)
        {
            return match(this) ? this : null;
        }

        /// <summary>
        /// A non-zero id that names neither a drawable nor a color leaves BackgroundName null here,
        /// while Android throws Resources.NotFoundException. No drawable is loaded; only its
        /// resource name is kept for the screen print.
        /// </summary>
        public virtual void SetBackgroundResource(int resid)
        {
            BackgroundName = Res.Name("drawable", resid) ?? Res.Name("color", resid);
        }

        // The state the screen print shows after the view's id and type.
        internal virtual string Describe() => "";

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }
    }

    public abstract class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        internal IReadOnlyList<View> Children => children;

        public virtual void AddView(View child)
        {
            if (child.ParentGroup != null)
            {
                throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
            }
            child.ParentGroup = this;
            children.Add(child);
        }

        public virtual void RemoveView(View child)
        {
            if (children.Remove(child))
            {
                child.ParentGroup = null;
                if (Phone.Focused != null && (Phone.Focused == child || child.Find(v => v == Phone.Focused) != null))
                {
                    Phone.Focused = null;
                }
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in children.ToList())
            {
                RemoveView(child);
            }
        }

        internal override View Find(Func<View, bool> match)
        {
            if (match(this))
            {
                return this;
            }
            foreach (var child in children)
            {
                var found = child.Find(match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        IMenuItem SetEnabled(bool enabled);
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem GetItem(int index);
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            return Inflater.Inflate(context, resource, root, attachToRoot);
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        internal MenuInflater()
        {
        }

        public virtual void Inflate(int menuRes, IMenu menu)
        {
            Inflater.InflateMenu(menuRes, (Menu)menu);
        }
    }
}
