using System;

namespace VTP.Droid.Extensions
{
    public static class DateTimeExtensions
    {
        private static readonly TimeZoneInfo Eastern = TimeZoneInfo.FindSystemTimeZoneById("America/New_York");

        /// <summary>
        /// The same moment on US Eastern (Orlando) clocks, daylight saving included. A time of
        /// unspecified kind is taken as local time.
        /// </summary>
        public static DateTime EasternTime(this DateTime dateTime)
        {
            return TimeZoneInfo.ConvertTime(dateTime, Eastern);
        }

        /// <summary>
        /// A card is good through the last day of its expiry month.
        /// </summary>
        public static DateTime CreditCardExpiryDate(this DateTime dateTime, int month, int year)
        {
            return new DateTime(year, month, DateTime.DaysInMonth(year, month));
        }
    }
}
