// Prints what the device shows: the top activity's class and title, its action bar and menu,
// each visible view as `id Type "text"` with its state (list rows below their list), then open
// dialogs with their buttons, the scanner, NFC reader or fingerprint prompt, and the notes
// (toasts, links opened, crashes) that came since the last print.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static class Screen
    {
        public static string Quote(string text) => "\"" + (text ?? "").Replace("\n", "\\n") + "\"";

        public static string Print()
        {
            var output = new StringBuilder();
            var top = Phone.Top;
            if (top == null)
            {
                output.AppendLine("(no activity: the app is closed)");
            }
            else
            {
                output.AppendLine($"== {top.GetType().Name} {Quote(top.Title)}");
                if (top is AndroidX.AppCompat.App.AppCompatActivity compat && compat.SupportActionBar is AndroidX.AppCompat.App.SupportActionBar bar)
                {
                    output.AppendLine("  action bar" + (bar.HomeAsUp ? " [up]" : "") + " " + Quote(bar.Title));
                }
                var menu = top.OptionsMenu?.Items.Where(i => i.Visible).ToList();
                if (menu != null && menu.Count > 0)
                {
                    output.AppendLine("  menu: " + string.Join(" ", menu.Select(i => i.Name + " " + Quote(i.Title) + (i.Enabled ? "" : " disabled"))));
                }
                PrintChildren(output, top.Content, 1);
                foreach (var dialog in top.Dialogs.ToList())
                {
                    PrintDialog(output, dialog);
                }
            }
            if (Phone.ScannerOpen)
            {
                output.AppendLine("  [scanner open" + (string.IsNullOrEmpty(Phone.ScannerText) ? "" : ": " + Phone.ScannerText) + "] (scan CODE / back)");
            }
            if (top != null && Phone.NfcReader.Activity == top)
            {
                output.AppendLine("  [NFC reader on] (scan CODE)");
            }
            if (Phone.Prompt != null)
            {
                var info = Phone.Prompt.Info;
                output.AppendLine($"  [fingerprint {Quote(info.Title)} {Quote(info.Subtitle)}] (finger ok|fail)" + (info.NegativeButtonText == null ? "" : $" [{info.NegativeButtonText}]"));
            }
            foreach (var note in Phone.TakeNotes())
            {
                output.AppendLine("  " + note);
            }
            if (Looper.TimedOut)
            {
                output.AppendLine("  (the app was still busy when the screen was printed)");
            }
            return output.ToString();
        }

        static void PrintDialog(StringBuilder output, Dialog dialog)
        {
            var line = "  -- " + dialog.Kind;
            if (!string.IsNullOrEmpty(dialog.TitleText))
            {
                line += " " + Quote(dialog.TitleText);
            }
            if (!string.IsNullOrEmpty(dialog.MessageText))
            {
                line += ": " + Quote(dialog.MessageText);
            }
            output.AppendLine(line);
            PrintChildren(output, dialog.Window, 2);
            if (dialog.Buttons.Count > 0)
            {
                output.AppendLine("    " + string.Join(" ", dialog.Buttons.Select(b => "[" + b.Text + "]")));
            }
        }

        static void PrintChildren(StringBuilder output, ViewGroup group, int depth)
        {
            foreach (var child in group.Children)
            {
                Print(output, child, depth);
            }
        }

        static void Print(StringBuilder output, View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            var state = view.Describe();
            var shown = view.IdName != null || (state.Length > 0 && state != "\"\"") || view.ClickHandlerCount > 0;
            if (view is ViewGroup && !(view is AdapterView) && view.IdName == null && view.ClickHandlerCount == 0 && state.Length == 0)
            {
                shown = false;
            }
            if (shown)
            {
                var line = new StringBuilder(new string(' ', depth * 2));
                line.Append(view.IdName ?? "-").Append(' ').Append(view.GetType().Name);
                if (state.Length > 0)
                {
                    line.Append(' ').Append(state);
                }
                if (!view.Enabled)
                {
                    line.Append(" disabled");
                }
                if (view.IsFocused)
                {
                    line.Append(" focused");
                }
                if (view.BackgroundName != null)
                {
                    line.Append(" bg=").Append(view.BackgroundName);
                }
                output.AppendLine(line.ToString());
                depth++;
            }
            foreach (var (index, row) in Rows(view))
            {
                output.AppendLine(new string(' ', depth * 2) + "#" + index + " " + RowText(row));
            }
            if (view is ViewGroup group && !(view is AdapterView) && !(view is DatePicker))
            {
                PrintChildren(output, group, depth);
            }
        }

        internal static IEnumerable<(int, View)> Rows(View view)
        {
            IEnumerable<View> rows = null;
            if (view is AdapterView adapterView && !(view is Spinner))
            {
                rows = adapterView.Rows;
            }
            else if (view is AutoCompleteTextView auto && auto.DroppedDown)
            {
                rows = auto.Rows;
            }
            else if (view is AndroidX.RecyclerView.Widget.RecyclerView recycler)
            {
                rows = recycler.Holders.Select(h => h.ItemView);
            }
            return (rows ?? Enumerable.Empty<View>()).Select((row, i) => (i, row)).ToList();
        }

        // A row reads as the texts of its visible views.
        static string RowText(View row)
        {
            var texts = new List<string>();
            Collect(row, texts);
            return string.Join(" | ", texts);
        }

        static void Collect(View view, List<string> texts)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            if (view is TextView text && text.Text.Length > 0)
            {
                texts.Add(Quote(text.Text) + (view is CompoundButton c && c.Checked ? " [x]" : ""));
            }
            else if (view is ImageView image && image.Describe().Length > 0)
            {
                texts.Add(image.Describe());
            }
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    Collect(child, texts);
                }
            }
        }
    }

    internal static class Box
    {
        public static Java.Lang.Object Of(object value)
        {
            switch (value)
            {
                case null: return null;
                case Java.Lang.Object java: return java;
                case string text: return new Java.Lang.String(text);
                default: return new JavaBox(value);
            }
        }
    }
}
