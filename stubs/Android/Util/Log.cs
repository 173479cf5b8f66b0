// Stand-in for Android.Util.Log, the device log: each entry is written to standard error as
// "priority/tag: message", the way logcat shows it.
using System;

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg) => Write("D", tag, msg);

        public static int Debug(string tag, string format, params object[] args) => Write("D", tag, string.Format(format, args));

        public static int Info(string tag, string msg) => Write("I", tag, msg);

        public static int Error(string tag, string msg) => Write("E", tag, msg);

        private static int Write(string priority, string tag, string msg)
        {
            var line = $"{priority}/{tag}: {msg}";
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}
