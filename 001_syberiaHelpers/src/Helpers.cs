/*
 * Cleans money text into a whole-number string, and forwards named events to App Center Analytics;
 * the two methods share no state.
 */
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using syberia.Model;

namespace syberia.Helpers
{
    public static class Helpers
    {
        /// <summary>
        /// "$1,234.56" → "1234": drops the currency signs and separators, and the cents.
        /// </summary>
        public static string StringCurrencyToIntegerString(string amount)
        {
            // Each NonUSCurrency symbol is stripped the same way as the dollar sign; with no such
            // symbol present, "$ 12.50" becomes " 12.50", is cut at the first point to " 12", and
            // trims to "12".
            var text = amount.Replace("$", string.Empty);
            foreach (var symbol in Constants.NonUSCurrency)
                text = text.Replace(symbol, string.Empty);

            var point = text.IndexOf('.');
            return (point < 0 ? text : text.Substring(0, point)).Trim();
        }

        /// <summary>
        /// Sends an analytics event; message is "text|user|manufacturer|name|model|idiom|version".
        /// </summary>
        public static void TrackEvent(string eventName, string message, AnalyticType type = AnalyticType.Event)
        {
            // The message and the name of the type go as the event's two properties; the type is
            // Event unless given.
            Analytics.TrackEvent(eventName, new Dictionary<string, string>
            {
                { "Message", message },
                { "Type", type.ToString() }
            });
        }
    }
}
