/*
 * Shows Android alert dialogs with caller-supplied titles, messages and button handlers.
 * ShowMessage gives an OK and a cancel button, ShowModalMessage a single non-cancelable OK button,
 * and ShowReviewMessage a non-cancelable, light-themed two-button dialog.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;
using AlertDialog = Android.App.AlertDialog;

namespace VTP.Droid.Utilities
{
    public class VtpAlertDialog
    {
        public static void ShowMessage(Context context, string title, string message, string okButtonText, System.EventHandler<DialogClickEventArgs> handler, string cancelButtonText = "Cancel", System.EventHandler<DialogClickEventArgs> cancelEventHandler = null)
        {
            // Only an AppCompatActivity context is checked for finishing; any other context goes
            // straight to building the dialog.
            var activity = context as AppCompatActivity;
            if (activity != null && activity.IsFinishing)
            {
                return;
            }
            var builder = new AlertDialog.Builder(context);
            var alert = builder.Create();
            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetInverseBackgroundForced(true);
            // Delegates are immutable, so the dismiss step is appended before SetButton to become
            // part of the handler passed in. The caller's handler runs first, then the dialog
            // closes; a null handler leaves just the dismiss.
            handler += (o, e) => alert.Dismiss();
            alert.SetButton(okButtonText, handler);
            EventHandler<DialogClickEventArgs> localHandler = (o, e) => alert.Dismiss();
            if (cancelEventHandler != null)
            {
                alert.SetButton2(cancelButtonText, cancelEventHandler);
                cancelEventHandler += localHandler;
            }
            else
            {
                alert.SetButton2(cancelButtonText, localHandler);
            }
            alert.Show();
        }
        public static void ShowModalMessage(Context context, string title, string message, string okButtonText, System.EventHandler<DialogClickEventArgs> handler)
        {
            var activity = context as AppCompatActivity;
            if (activity != null && activity.IsFinishing)
            {
                return;
            }
            var builder = new AlertDialog.Builder(context);
            var alert = builder.Create();
            alert.SetTitle(title);
            // Back presses and outside taps can't close it; only the OK button, which also
            // dismisses it, does.
            alert.SetCancelable(false);
            alert.SetMessage(message);
            alert.SetInverseBackgroundForced(true);
            handler += (o, e) => alert.Dismiss();
            alert.SetButton(okButtonText, handler);
            alert.Show();
        }
        public static void ShowReviewMessage(Context context, string title, string message, string okButtonText, System.EventHandler<DialogClickEventArgs> okHandler, string cancelButton, System.EventHandler<DialogClickEventArgs> cancelHandler)
        {
            // Casts the context to Activity, so a context that is not an Activity throws
            // InvalidCastException.
            if (((Activity)context).IsFinishing)
            {
                return;
            }
            var builder = new AlertDialog.Builder(context, Resource.Style.Theme_AppCompat_Light_Dialog_Alert);
            var alert = builder.Create();
            alert.SetTitle(title);
            alert.SetCancelable(false);
            alert.SetMessage(message);
            alert.SetInverseBackgroundForced(true);
            alert.SetButton(okButtonText, okHandler);
            // Cancel dismisses first, then calls cancelHandler if one was given.
            alert.SetButton2(cancelButton, (o, e) =>
            {
                alert.Dismiss();
                if (cancelHandler != null)
                {
                    cancelHandler(o, e);
                }
            });
            alert.Show();
        }
    }
}
