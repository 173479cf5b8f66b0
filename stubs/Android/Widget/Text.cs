// Stand-in for Android.Widget's text views (TextView, EditText, Button and the compound buttons)
// and for Android.Text, Android.Text.Method and Android.Telephony: text that is never null, hints,
// errors that clear when the text changes, input filters, text watchers and change events.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Java.Lang;
using StandIn;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        ClassNumber = 2,
        TextFlagCapCharacters = 4096
    }

    public interface ISpanned : ICharSequence
    {
    }

    public interface IEditable : ICharSequence
    {
        IEditable Replace(int st, int en, ICharSequence text);
    }

    public class SpannedString : Java.Lang.Object, ISpanned
    {
        readonly string text;

        public SpannedString(string text)
        {
            this.text = text ?? "";
        }

        public override string ToString() => text;
    }

    internal sealed class Editable : Java.Lang.Object, IEditable
    {
        internal string Text;

        public Editable(string text)
        {
            Text = text;
        }

        public IEditable Replace(int st, int en, ICharSequence text)
        {
            Text = Text.Substring(0, st) + text + Text.Substring(en);
            return this;
        }

        public override string ToString() => Text;
    }

    public interface IInputFilter : IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public interface ITextWatcher : IJavaObject
    {
        /// <summary>
        /// Android's text watcher also has BeforeTextChanged and OnTextChanged, but here
        /// AfterTextChanged is the only call a watcher gets.
        /// </summary>
        void AfterTextChanged(IEditable s);
    }

    /// <summary>
    /// Android's event arguments carry the new text, the start and the counts before and after the
    /// change; these carry nothing, so a handler has to read the view's Text.
    /// </summary>
    public class TextChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Telephony
{
    // Formats a number as it is typed the way a US phone shows it: ten digits become
    // (650) 555-1234 and eleven starting with 1 become 1 650-555-1234; anything else stays.
    public class PhoneNumberFormattingTextWatcher : Java.Lang.Object, ITextWatcher
    {
        /// <summary>
        /// Only the US rule is applied here, whatever the device's country. Android's watcher
        /// formats by the country of the default locale.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            var text = s.ToString();
            if (text.Any(c => !char.IsDigit(c) && c != ' ' && c != '(' && c != ')' && c != '-'))
            {
                return;
            }
            var digits = new string(text.Where(char.IsDigit).ToArray());
            string formatted = null;
            if (digits.Length == 10)
            {
                formatted = $"({digits.Substring(0, 3)}) {digits.Substring(3, 3)}-{digits.Substring(6)}";
            }
            else if (digits.Length == 11 && digits[0] == '1')
            {
                formatted = $"1 {digits.Substring(1, 3)}-{digits.Substring(4, 3)}-{digits.Substring(7)}";
            }
            if (formatted != null && formatted != text)
            {
                s.Replace(0, text.Length, new Java.Lang.String(formatted));
            }
        }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        string error;
        bool errorChanged;
        int changing;
        IInputFilter[] filters = new IInputFilter[0];
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();

        public TextView(Context context) : base(context)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get => text;
            // Android filters text that is set as a whole against an empty destination at 0..0.
            // Here the filters see the current text as the destination, with the span being
            // replaced running from 0 to its length.
            set => ChangeText(Filter(value ?? "", 0, text.Length));
        }

        public virtual string Hint { get; set; }

        public string Error
        {
            get => error;
            set
            {
                error = string.IsNullOrEmpty(value) ? null : value;
                errorChanged = true;
            }
        }

        public virtual InputTypes InputType { get; set; }

        public IMovementMethod MovementMethod { get; set; }

        public void SetError(string error, Drawable icon) => Error = error;

        /// <summary>
        /// The color is ignored here, unlike Android, which redraws the text in it.
        /// </summary>
        public void SetTextColor(Color color)
        {
        }

        public virtual void SetFilters(IInputFilter[] filters) => this.filters = filters?.ToArray() ?? new IInputFilter[0];

        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);

        // A key press: the character goes in at the end, through the input filters.
        internal void TypeChar(char c)
        {
            ChangeText(Filter(c.ToString(), text.Length, text.Length));
        }

        string Filter(string source, int dstart, int dend)
        {
            foreach (var filter in filters)
            {
                var result = filter.FilterFormatted(new Java.Lang.String(source), 0, source.Length, new SpannedString(text), dstart, dend);
                if (result != null)
                {
                    source = result.ToString();
                }
            }
            return text.Substring(0, dstart) + source + text.Substring(dend);
        }

        void ChangeText(string value)
        {
            if (value == text && changing > 0)
            {
                return;
            }
            var old = text;
            text = value;
            errorChanged = false;
            changing++;
            try
            {
                TextChanged?.Invoke(this, new TextChangedEventArgs());
                var editable = new Editable(text);
                foreach (var watcher in watchers.ToList())
                {
                    watcher.AfterTextChanged(editable);
                    if (editable.Text != text)
                    {
                        ChangeText(editable.Text);
                    }
                }
            }
            finally
            {
                changing--;
            }
            if (!errorChanged && old != value && this is EditText)
            {
                error = null;
            }
            OnTextChangedInternal(old);
        }

        internal virtual void OnTextChangedInternal(string old)
        {
        }

        internal override string Describe()
        {
            var parts = new List<string> { Screen.Quote(text) };
            if (text.Length == 0 && !string.IsNullOrEmpty(Hint))
            {
                parts.Add("hint=" + Screen.Quote(Hint));
            }
            if (error != null)
            {
                parts.Add("error=" + Screen.Quote(error));
            }
            return string.Join(" ", parts);
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        internal override bool Focusable => true;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        internal override string Describe() => (isChecked ? "[x] " : "[ ] ") + base.Describe();

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }
    }
}
