/*
 * Writes an information-level message to the Android log under the given tag.
 */
using Android.Util;

namespace VTP.Droid.Utilities
{
    public static class VtpLogger
    {
        public static void LogInformation(string tag, string message) => Log.Info(tag, message);
    }
}
