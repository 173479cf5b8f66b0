// Stand-in for Android.App.Activity and Application: the lifecycle callbacks, content views,
// options menus, results and the attributes the manifest is generated from. The back stack
// itself is kept by StandIn.Phone.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public string Theme { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public bool NoHistory { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public bool Exported { get; set; }

        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[] Categories { get; set; }

        public string DataScheme { get; set; }

        public string DataPath { get; set; }

        public string[] DataSchemes { get; set; }

        public string[] DataPaths { get; set; }
    }

    public class Application : ContextWrapper
    {
        internal static readonly Application Instance = new Application();

        public static Context Context => Instance;
    }

    public class Activity : ContextThemeWrapper
    {
        internal enum State
        {
            New,
            Created,
            Started,
            Resumed,
            Paused,
            Stopped,
            Destroyed
        }

        internal State Stage = State.New;
        internal Activity ResultTo;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal bool NoHistory;
        internal readonly List<Action> PendingResults = new List<Action>();
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        internal StandIn.Menu OptionsMenu;
        internal readonly FrameLayout Content;
        string title;

        public Activity()
        {
            Content = new FrameLayout(this) { IdName = "content", Id = Android.Resource.Id.Content };
        }

        public Application Application => Application.Instance;

        public virtual Intent Intent { get; set; }

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed => Stage == State.Destroyed;

        public virtual string Title
        {
            // With no title set, the stub uses the ActivityAttribute label or else the class name;
            // on Android an activity without a label shows the application label.
            get => title ?? GetType().GetCustomAttributes(typeof(ActivityAttribute), true).OfType<ActivityAttribute>().FirstOrDefault()?.Label ?? GetType().Name;
            set => title = value;
        }

        public virtual MenuInflater MenuInflater => new MenuInflater();

        public virtual void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            Inflater.Inflate(this, layoutResID, Content, true);
        }

        /// <summary>
        /// Only the content frame is searched in this stub; on Android the search covers the whole
        /// window's view tree.
        /// </summary>
        public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);

        public View FindViewById(int id) => Content.FindViewById(id);

        public void RunOnUiThread(Action action)
        {
            if (Looper.IsUiThread)
            {
                action();
            }
            else
            {
                Looper.Post(action);
            }
        }

        public virtual void Finish()
        {
            Phone.Finish(this);
        }

        public void SetResult(Result resultCode)
        {
            SetResult(resultCode, null);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            Phone.StartActivity(this, intent, requestCode);
        }

        public virtual void InvalidateOptionsMenu()
        {
            Looper.Post(() =>
            {
                if (Stage == State.Resumed && !IsFinishing)
                {
                    CreateOptionsMenu();
                }
            });
        }

        internal void CreateOptionsMenu()
        {
            var menu = new StandIn.Menu(this);
            var show = OnCreateOptionsMenu(menu);
            if (show)
            {
                // OnPrepareOptionsMenu runs only while the menu is built here, not each time the
                // menu is about to be shown as on Android.
                show = OnPrepareOptionsMenu(menu);
            }
            OptionsMenu = show ? menu : new StandIn.Menu(this);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        internal void PerformCreate(Bundle state)
        {
            Stage = State.Created;
            OnCreate(state);
        }

        internal void PerformStart(bool restart)
        {
            if (restart)
            {
                OnRestart();
            }
            OnStart();
            Stage = State.Started;
        }

        internal void PerformResume()
        {
            foreach (var result in PendingResults.ToList())
            {
                PendingResults.Remove(result);
                result();
            }
            OnResume();
            Stage = State.Resumed;
            if (OptionsMenu == null)
            {
                CreateOptionsMenu();
            }
        }

        internal void PerformPause()
        {
            OnPause();
            Stage = State.Paused;
        }

        internal void PerformStop()
        {
            if (!IsFinishing)
            {
                OnSaveInstanceState(new Bundle());
            }
            OnStop();
            Stage = State.Stopped;
        }

        internal void PerformDestroy()
        {
            foreach (var dialog in Dialogs.ToList())
            {
                dialog.Dismiss();
            }
            OnDestroy();
            Stage = State.Destroyed;
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }
}

namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 16908290;
            public const int Home = 16908332;
            public const int Text1 = 16908308;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}
