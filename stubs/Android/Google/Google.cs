// Stand-in for Google's Android libraries: Material (bottom navigation, snackbar, bottom sheets),
// Play Services availability and the Firebase instance id.
using System;
using System.IO;
using Android.Content;
using Android.Views;
using StandIn;

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : global::Android.Views.ViewGroup
    {
        int selected;

        public BottomNavigationView(Context context) : base(context)
        {
        }

        internal StandIn.Menu Items { get; set; }

        internal int SelectedItemIdQuiet
        {
            set => selected = value;
        }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public virtual int SelectedItemId
        {
            get => selected;
            set
            {
                var item = Items?.FindItem(value);
                if (item != null)
                {
                    Select(item);
                }
            }
        }

        // Like the framework, the listener hears every selection, also of the item already shown.
        internal void Select(IMenuItem item)
        {
            var args = new NavigationItemSelectedEventArgs(true, item);
            NavigationItemSelected?.Invoke(this, args);
            if (args.Handled)
            {
                selected = item.ItemId;
            }
        }

        internal override string Describe()
        {
            var parts = new System.Collections.Generic.List<string>();
            for (var i = 0; i < (Items?.Size() ?? 0); i++)
            {
                var item = (MenuItem)Items.GetItem(i);
                parts.Add(item.Name + (item.ItemId == selected ? "*" : ""));
            }
            return "[" + string.Join(" ", parts) + "]";
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; }
        }
    }
}

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetDialog : AndroidX.AppCompat.App.AppCompatDialog
    {
        public BottomSheetDialog(Context context) : base(context)
        {
        }

        internal override string Kind => "bottom sheet";
    }

    public class BottomSheetDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        public override global::Android.App.Dialog OnCreateDialog(global::Android.OS.Bundle savedInstanceState) => new BottomSheetDialog(Activity);
    }
}

namespace Google.Android.Material.Snackbar
{
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthLong = 0;

        readonly global::Android.Views.View view;
        readonly string text;
        internal string ActionText;
        Action<global::Android.Views.View> action;

        Snackbar(global::Android.Views.View view, string text)
        {
            this.view = view;
            this.text = text;
        }

        /// <summary>
        /// The duration is ignored, so the snackbar stays until it is dismissed or replaced, while
        /// Android hides it after the duration.
        /// </summary>
        public static Snackbar Make(global::Android.Views.View view, string text, int duration) => new Snackbar(view, text);

        public Snackbar SetAction(string text, global::Android.Views.View.IOnClickListener listener)
        {
            // The action text is kept even with a null listener, whereas Android hides the action
            // when the listener is null.
            ActionText = text;
            action = v => listener?.OnClick(v);
            return this;
        }

        public virtual void Show()
        {
            Phone.Note("snackbar " + Screen.Quote(text) + (ActionText == null ? "" : " [" + ActionText + "]"));
            Phone.Snackbar = this;
        }

        public virtual void Dismiss()
        {
            if (Phone.Snackbar == this)
            {
                Phone.Snackbar = null;
            }
        }

        internal void PressAction()
        {
            Dismiss();
            action?.Invoke(view);
        }
    }
}

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Always Success in this stub, whatever the device, while Google's library checks the
        /// installed Play services.
        /// </summary>
        public virtual int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        /// <summary>
        /// Only ServiceMissing counts here; Google's library also treats other codes, such as a
        /// needed update or disabled services, as resolvable.
        /// </summary>
        public bool IsUserResolvableError(int errorCode) => errorCode == ConnectionResult.ServiceMissing;

        /// <summary>
        /// Any code but Success gives "SERVICE_MISSING" in this stub, whereas Google's library
        /// names each code.
        /// </summary>
        public string GetErrorString(int errorCode) => errorCode == ConnectionResult.Success ? "SUCCESS" : "SERVICE_MISSING";
    }
}

namespace Firebase.Iid
{
    // The push token of this device: made once and kept in the device's data folder.
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public virtual string Token
        {
            get
            {
                var path = Path.Combine(Phone.DataDir, ".push_token");
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(Phone.DataDir);
                    File.WriteAllText(path, Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(path);
            }
        }
    }
}

namespace Firebase.Messaging
{
    // A push message as the device hands it to the app (device command `push TEXT`).
    public class RemoteMessage : Java.Lang.Object
    {
    }

    public class FirebaseMessagingService : Java.Lang.Object
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }
}
