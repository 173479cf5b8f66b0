// Stand-in for Android.App's dialogs (Dialog, AlertDialog and its Builder, the date and time
// picker dialogs) and its system managers (notifications, keyguard). A shown dialog sits on its
// activity's screen until a button, Back or the code dismisses it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        internal readonly List<DialogButton> Buttons = new List<DialogButton>();
        internal readonly FrameLayout Window;
        internal string TitleText;
        internal string MessageText;
        internal bool Cancelable = true;

        public Dialog(Context context)
        {
            Owner = context as Activity ?? Phone.Top;
            Window = new FrameLayout(context);
        }

        internal Activity Owner { get; }

        internal virtual string Kind => "dialog";

        public virtual bool IsShowing { get; private set; }

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }
            if (Owner == null || Owner.IsDestroyed)
            {
                throw new WindowManagerBadTokenException("Unable to add window -- is your activity running?");
            }
            IsShowing = true;
            Owner.Dialogs.Add(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            Owner.Dialogs.Remove(this);
            if (Phone.Focused != null && Window.Find(v => v == Phone.Focused) != null)
            {
                Phone.Focused = null;
            }
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        public virtual void SetTitle(string title)
        {
            TitleText = title;
        }

        public virtual void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public void SetContentView(View view)
        {
            Window.RemoveAllViews();
            Window.AddView(view);
        }

        internal void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            Buttons.RemoveAll(b => b.Which == which);
            Buttons.Add(new DialogButton(which, text, handler));
            Buttons.Sort((a, b) => a.Which.CompareTo(b.Which));
        }

        // Pressing a button runs its handler with this dialog as sender, then the dialog closes.
        internal virtual void Press(DialogButton button)
        {
            button.Handler?.Invoke(this, new DialogClickEventArgs());
            Dismiss();
        }
    }

    internal sealed class DialogButton
    {
        public DialogButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            Which = which;
            Text = text;
            Handler = handler;
        }

        public int Which { get; }

        public string Text { get; }

        public EventHandler<DialogClickEventArgs> Handler { get; }
    }

    public class WindowManagerBadTokenException : Java.Lang.RuntimeException
    {
        public WindowManagerBadTokenException(string message) : base(message)
        {
        }
    }

    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;

        protected AlertDialog(Context context) : base(context)
        {
        }

        public void SetMessage(string message)
        {
            MessageText = message;
        }

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonPositive, text, handler);

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonNegative, text, handler);

        /// <summary>
        /// Ignored in this stub, while Android's AlertDialog forces the inverted background when
        /// the flag is true.
        /// </summary>
        public void SetInverseBackgroundForced(bool forceInverseBackground)
        {
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Context context)
            {
                // The one dialog is made here and kept, so Create and Show hand back the same
                // instance on every call, whereas Android's builder makes a new AlertDialog on
                // each Create or Show.
                dialog = new AlertDialog(context);
            }

            /// <summary>
            /// The theme id is dropped in this stub, while Android styles the built dialog with
            /// that theme.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context)
            {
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

            public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton(ButtonPositive, text, handler);
                return this;
            }

            public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton(ButtonNegative, text, handler);
                return this;
            }

            public virtual AlertDialog Create() => dialog;

            public virtual AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : this(context, 0, listener, year, month, dayOfMonth)
        {
        }

        public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            SetContentView(DatePicker);
            SetButton(ButtonPositive, "OK", (s, e) => listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
            SetButton(ButtonNegative, "Cancel", null);
        }

        internal override string Kind => "date picker";

        public DatePicker DatePicker { get; }

        public interface IOnDateSetListener : IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        /// <summary>
        /// is24HourView is ignored here, whereas Android sets the picker to the 24-hour or 12-hour
        /// clock from it.
        /// </summary>
        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            var picker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
            SetContentView(picker);
            SetButton(ButtonPositive, "OK", (s, e) => listener?.OnTimeSet(picker, picker.Hour, picker.Minute));
            SetButton(ButtonNegative, "Cancel", null);
        }

        internal override string Kind => "time picker";

        public interface IOnTimeSetListener : IJavaObject
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }

    public enum NotificationImportance
    {
        Default = 3
    }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The id, name and importance are dropped in this stub; Android's channel keeps them.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }

        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        /// <summary>
        /// Does nothing in this stub, while Android registers the channel with the system.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }
    }

    public class KeyguardManager : Java.Lang.Object
    {
        public bool IsKeyguardSecure => Phone.KeyguardSecure;
    }
}
