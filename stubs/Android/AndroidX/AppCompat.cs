// Stand-in for AndroidX.AppCompat (AppCompatActivity with its support action bar, the AppCompat
// AlertDialog and its Builder, Toolbar, AppCompatTextView) and AndroidX.Core (ContextCompat,
// FingerprintManagerCompat).
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Util.Concurrent;
using StandIn;

namespace AndroidX.AppCompat.App
{
    public abstract class ActionBar : Java.Lang.Object
    {
        public abstract void SetDisplayHomeAsUpEnabled(bool showHomeAsUp);

        public abstract void SetHomeButtonEnabled(bool enabled);
    }

    internal sealed class SupportActionBar : ActionBar
    {
        public bool HomeAsUp { get; private set; }

        public string Title { get; set; }

        public override void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;

        /// <summary>
        /// The call has no effect in this stub; in AppCompat it turns the home button in the bar's
        /// corner on or off.
        /// </summary>
        public override void SetHomeButtonEnabled(bool enabled)
        {
        }
    }

    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        ActionBar actionBar;

        public virtual ActionBar SupportActionBar => actionBar;

        public virtual void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            // The bar made here keeps only a copy of the activity title and is not tied to the
            // toolbar, unlike AppCompat, whose support action bar works through the toolbar it was
            // given.
            actionBar = toolbar == null ? null : new SupportActionBar { Title = Title };
        }
    }

    public class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context) : base(context)
        {
        }
    }

    public class AlertDialog : AppCompatDialog
    {
        protected AlertDialog(Context context) : base(context)
        {
        }

        public void SetMessage(string message)
        {
            MessageText = message;
        }

        public void SetView(View view) => SetContentView(view);

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public virtual Builder SetTitle(string title)
            {
                dialog.SetTitle(title);
                return this;
            }

            public virtual Builder SetMessage(string message)
            {
                dialog.SetMessage(message);
                return this;
            }

            public virtual Builder SetCancelable(bool cancelable)
            {
                dialog.SetCancelable(cancelable);
                return this;
            }

            public virtual Builder SetView(View view)
            {
                dialog.SetView(view);
                return this;
            }

            public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton(Android.App.AlertDialog.ButtonPositive, text, handler);
                return this;
            }

            public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton(Android.App.AlertDialog.ButtonNegative, text, handler);
                return this;
            }

            /// <summary>
            /// Each call gives back the one dialog this builder has filled, unlike AppCompat, where
            /// every Create makes a new dialog.
            /// </summary>
            public virtual AlertDialog Create() => dialog;

            public virtual AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    public class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public override Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState) => new AppCompatDialog(Activity);
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public string Title { get; set; }
    }

    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static IExecutor GetMainExecutor(Context context) => MainExecutor.Instance;
    }

    internal sealed class MainExecutor : Java.Lang.Object, IExecutor
    {
        internal static readonly MainExecutor Instance = new MainExecutor();

        public void Execute(Java.Lang.IRunnable command) => Looper.Post(command.Run);
    }
}

namespace AndroidX.Core.Hardware.Fingerprint
{
    public class FingerprintManagerCompat : Java.Lang.Object
    {
        public static FingerprintManagerCompat From(Context context) => new FingerprintManagerCompat();

        public bool IsHardwareDetected => true;

        public bool HasEnrolledFingerprints => Phone.FingerEnrolled;
    }
}
