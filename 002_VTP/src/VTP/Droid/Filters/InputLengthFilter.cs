using System;
using System.Text.RegularExpressions;
using Android.Text;
using Java.Lang;

namespace VTP.Droid.Filters
{
    /// <summary>
    /// Lets an edit through only when the field's resulting text matches the pattern the screen
    /// gives through ZipCodeRegex (e.g. up to five digits for a US zip). Clearing the field is
    /// always allowed.
    /// </summary>
    public class InputLengthFilter : Java.Lang.Object, IInputFilter
    {
        public event Func<string> ZipCodeRegex;

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var pattern = ZipCodeRegex?.Invoke();
            var text = dest?.ToString() ?? string.Empty;
            var result = text.Substring(0, dstart) + (source?.ToString() ?? string.Empty).Substring(start, end - start) + text.Substring(dend);

            return pattern == null || result.Length == 0 || Regex.IsMatch(result, pattern)
                ? null
                : new Java.Lang.String(string.Empty);
        }
    }
}
