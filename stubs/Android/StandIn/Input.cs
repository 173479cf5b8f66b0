// What a person does on the device: taps, typing, choosing, Back and Up, and answering the
// scanner and the fingerprint prompt. Each runs on the UI thread; a wrong target throws.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static class Input
    {
        static Activity Top => Phone.Top ?? throw new InvalidOperationException("the app is closed");

        static Dialog TopDialog => Phone.Top?.Dialogs.LastOrDefault();

        // Windows from the front: open dialogs, newest first, then the activity.
        static IEnumerable<ViewGroup> Windows()
        {
            var top = Top;
            foreach (var dialog in Enumerable.Reverse(top.Dialogs.ToList()))
            {
                yield return dialog.Window;
            }
            yield return top.Content;
        }

        public static View Find(string name)
        {
            foreach (var window in Windows())
            {
                var view = window.Find(v => v.IdName == name && v.IsShown);
                if (view != null)
                {
                    return view;
                }
            }
            return null;
        }

        static View Require(string name)
        {
            var view = Find(name) ?? throw new ArgumentException($"no view '{name}' on screen");
            if (!view.Enabled)
            {
                throw new InvalidOperationException($"'{name}' is disabled");
            }
            return view;
        }

        public static void Click(string target)
        {
            if (Phone.Prompt != null && string.Equals(Phone.Prompt.Info.NegativeButtonText, target, StringComparison.OrdinalIgnoreCase))
            {
                Phone.Prompt.Abort(AndroidX.Biometric.BiometricPrompt.ErrorNegativeButton, target);
                return;
            }
            var dialog = TopDialog;
            var button = dialog?.Buttons.FirstOrDefault(b => string.Equals(b.Text, target, StringComparison.OrdinalIgnoreCase));
            if (button != null)
            {
                dialog.Press(button);
                return;
            }
            if (target.Contains('#'))
            {
                var parts = target.Split('#');
                ClickRow(Require(parts[0]), int.Parse(parts[1]));
                return;
            }
            var item = Top.OptionsMenu?.Items.FirstOrDefault(i => i.Name == target && i.Visible);
            if (item != null)
            {
                if (!item.Enabled)
                {
                    throw new InvalidOperationException($"menu item '{target}' is disabled");
                }
                Top.OnOptionsItemSelected(item);
                return;
            }
            foreach (var window in Windows())
            {
                if (window.Find(v => v is Google.Android.Material.BottomNavigation.BottomNavigationView n && n.IsShown && n.Items?.Items.Any(i => i.Name == target) == true) is Google.Android.Material.BottomNavigation.BottomNavigationView navigation)
                {
                    navigation.Select(navigation.Items.Items.First(i => i.Name == target));
                    return;
                }
            }
            if (Phone.Snackbar != null && string.Equals(Phone.Snackbar.ActionText, target, StringComparison.OrdinalIgnoreCase))
            {
                Phone.Snackbar.PressAction();
                return;
            }
            var view = Find(target) ?? Windows().Select(w => w.Find(v => v is TextView t && v.IsShown && string.Equals(t.Text, target, StringComparison.OrdinalIgnoreCase))).FirstOrDefault(v => v != null)
                ?? throw new ArgumentException($"no view, row, menu item or button '{target}' on screen");
            if (!view.Enabled)
            {
                throw new InvalidOperationException($"'{target}' is disabled");
            }
            Tap(view);
        }

        static void Tap(View view)
        {
            if (view.Focusable)
            {
                view.RequestFocus();
            }
            // A tap on a SwipeRefreshLayout starts its refresh through Pull, whereas on Android a
            // click does not refresh it and only the pull-down swipe does.
            if (view is AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout refresh)
            {
                refresh.Pull();
                return;
            }
            view.PerformClick();
        }

        static void ClickRow(View list, int index)
        {
            var rows = Screen.Rows(list).Select(r => r.Item2).ToList();
            // A spinner row is picked by SetSelection at once, without its drop-down being opened
            // first as it would be on a device.
            if (list is Spinner spinner)
            {
                SelectIndex(spinner, index);
                return;
            }
            if (index < 0 || index >= rows.Count)
            {
                throw new ArgumentException($"'{list.IdName}' has no row #{index} ({rows.Count} rows)");
            }
            switch (list)
            {
                case AutoCompleteTextView auto:
                    auto.PerformCompletion(index);
                    break;
                default:
                    rows[index].PerformClick();
                    break;
            }
        }

        static void SelectIndex(Spinner spinner, int index)
        {
            if (index < 0 || index >= spinner.Rows.Count)
            {
                throw new ArgumentException($"'{spinner.IdName}' has no item #{index} ({spinner.Rows.Count} items)");
            }
            spinner.SetSelection(index);
        }

        public static void Type(string name, string text)
        {
            if (!(Require(name) is TextView field) || !field.Focusable)
            {
                throw new ArgumentException($"'{name}' is not a text field");
            }
            field.RequestFocus();
            if (field.Text.Length > 0)
            {
                field.Text = "";
            }
            foreach (var c in text)
            {
                field.TypeChar(c);
            }
        }

        public static void Select(string name, string choice)
        {
            var view = Require(name);
            switch (view)
            {
                case Spinner spinner:
                    SelectIndex(spinner, Index(choice, spinner.Rows.Select(r => (r as TextView)?.Text ?? r.ToString()).ToList()));
                    break;
                case AutoCompleteTextView auto:
                    ClickRow(auto, Index(choice, auto.Rows.Select(r => (r as TextView)?.Text ?? "").ToList()));
                    break;
                case AndroidX.ViewPager.Widget.ViewPager pager:
                    pager.CurrentItem = int.Parse(choice);
                    break;
                case Google.Android.Material.BottomNavigation.BottomNavigationView navigation:
                    var items = navigation.Items.Items;
                    navigation.Select(items[Index(choice, items.Select(i => i.Name).ToList())]);
                    break;
                default:
                    throw new ArgumentException($"'{name}' is not a list, spinner or pager");
            }
        }

        // Digits are a position; text (e.g. "+44") picks the item that reads so (or the only one starting so).
        static int Index(string choice, IList<string> items)
        {
            if (int.TryParse(choice, System.Globalization.NumberStyles.None, null, out var index))
            {
                return index;
            }
            var exact = items.Select((t, i) => (t, i)).Where(x => string.Equals(x.t, choice, StringComparison.OrdinalIgnoreCase)).ToList();
            if (exact.Count > 0)
            {
                return exact[0].i;
            }
            var prefix = items.Select((t, i) => (t, i)).Where(x => x.t.StartsWith(choice, StringComparison.OrdinalIgnoreCase)).ToList();
            if (prefix.Count == 1)
            {
                return prefix[0].i;
            }
            throw new ArgumentException($"no single item '{choice}' among: {string.Join(", ", items)}");
        }

        public static void Check(string name, bool? on = null)
        {
            if (!(Require(name) is CompoundButton box))
            {
                throw new ArgumentException($"'{name}' is not a check box or switch");
            }
            if (on == null || box.Checked != on)
            {
                Tap(box);
            }
        }

        public static bool PickerOpen(Type kind) => TopDialog != null && kind.IsInstanceOfType(TopDialog);

        public static void SetDate(int year, int month, int day)
        {
            if (!(TopDialog is DatePickerDialog dialog))
            {
                throw new InvalidOperationException("no date picker is open");
            }
            // month is 1-based here, as 12 for December, while Android's DatePicker counts months
            // from 0, so UpdateDate gets 11.
            dialog.DatePicker.UpdateDate(year, month - 1, day);
            dialog.Press(dialog.Buttons.First(b => b.Which == AlertDialog.ButtonPositive));
        }

        public static void SetTime(int hour, int minute)
        {
            if (!(TopDialog is TimePickerDialog dialog))
            {
                throw new InvalidOperationException("no time picker is open");
            }
            var picker = (TimePicker)dialog.Window.Children[0];
            picker.Hour = hour;
            picker.Minute = minute;
            dialog.Press(dialog.Buttons.First(b => b.Which == AlertDialog.ButtonPositive));
        }

        public static void Up()
        {
            var top = Top;
            if (!(top is AndroidX.AppCompat.App.AppCompatActivity compat && compat.SupportActionBar is AndroidX.AppCompat.App.SupportActionBar bar && bar.HomeAsUp))
            {
                throw new InvalidOperationException("this screen has no Up button");
            }
            top.OnOptionsItemSelected(new MenuItem(Android.Resource.Id.Home, "home", "Navigate up"));
        }

        public static void Back()
        {
            if (Phone.ScannerOpen)
            {
                Phone.CloseScanner(null);
                return;
            }
            if (Phone.Prompt != null)
            {
                Phone.Prompt.Abort(AndroidX.Biometric.BiometricPrompt.ErrorUserCanceled, "Fingerprint operation cancelled by user.");
                return;
            }
            var dialog = TopDialog;
            if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Cancel();
                }
                return;
            }
            if (Phone.Focused is AutoCompleteTextView auto && auto.DroppedDown)
            {
                auto.DismissDropDown();
                return;
            }
            Top.OnBackPressed();
        }

        // The open camera scanner reads the code; otherwise an NFC reader on the top screen finds a
        // tag carrying it.
        public static void Scan(string code)
        {
            if (Phone.ScannerOpen)
            {
                Phone.CloseScanner(code);
                return;
            }
            var reader = Phone.NfcReader;
            if (reader.Callback == null || reader.Activity != Top)
            {
                throw new InvalidOperationException("neither the scanner nor an NFC reader is open");
            }
            reader.Callback.OnTagDiscovered(new Android.Nfc.Tag(code));
        }

        public static void Finger(bool ok)
        {
            var prompt = Phone.Prompt ?? throw new InvalidOperationException("no fingerprint prompt is open");
            prompt.Answer(ok);
        }
    }
}
