// Stand-in for Mono.Android's Java bridge: Java.Lang, Java.Interop, Java.Util, Java.Net and
// Android.Runtime. Java objects are plain .NET objects here; a Java string is a wrapped string.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
    }
}

namespace Java.Lang
{
    public interface ICharSequence : Android.Runtime.IJavaObject, Java.Interop.IJavaPeerable
    {
    }

    public class Object : Android.Runtime.IJavaObject, Java.Interop.IJavaPeerable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// This is empty, so disposing frees nothing. In Mono.Android, Dispose releases the
        /// object's JNI reference to its Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value ?? "";
        }

        public override string ToString() => value;
    }

    public class Throwable : System.Exception
    {
        public Throwable(string message) : base(message)
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception(string message) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}

namespace Java.Util
{
    public class ArrayList : Java.Lang.Object, IEnumerable
    {
        readonly List<object> items;

        public ArrayList(ICollection c)
        {
            items = new List<object>();
            foreach (var item in c)
            {
                items.Add(item);
            }
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        DayOfMonth = 5,
        HourOfDay = 11,
        Minute = 12,
        Second = 13
    }

    public abstract class Calendar : Java.Lang.Object
    {
        DateTime time = DateTime.Now;

        public static Calendar Instance => new GregorianCalendar();

        public long TimeInMillis
        {
            get => new DateTimeOffset(time).ToUnixTimeMilliseconds();
            set => time = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;
        }

        public int Get(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Year: return time.Year;
                case CalendarField.Month: return time.Month - 1;
                case CalendarField.DayOfMonth: return time.Day;
                case CalendarField.HourOfDay: return time.Hour;
                case CalendarField.Minute: return time.Minute;
                case CalendarField.Second: return time.Second;
                default: throw new ArgumentException("field " + field);
            }
        }

        // Like Java's lenient calendar, an out-of-range value rolls into the next field.
        public void Set(CalendarField field, int value)
        {
            switch (field)
            {
                case CalendarField.Year: time = time.AddYears(value - time.Year); break;
                // Month goes through DateTime.AddMonths, which clamps the day. From January 31,
                // Set(Month, 1) gives February 28 or 29, where Java's lenient Calendar rolls
                // February 31 over to March 2 or 3. Year clamps February 29 to February 28 in the
                // same way, where Java would roll it to March 1.
                case CalendarField.Month: time = time.AddMonths(value - (time.Month - 1)); break;
                case CalendarField.DayOfMonth: time = time.AddDays(value - time.Day); break;
                case CalendarField.HourOfDay: time = time.AddHours(value - time.Hour); break;
                case CalendarField.Minute: time = time.AddMinutes(value - time.Minute); break;
                case CalendarField.Second: time = time.AddSeconds(value - time.Second); break;
                default: throw new ArgumentException("field " + field);
            }
        }
    }

    public class GregorianCalendar : Calendar
    {
    }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor : Android.Runtime.IJavaObject
    {
        void Execute(Java.Lang.IRunnable command);
    }
}

namespace Java.Lang
{
    public interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }
}

namespace StandIn
{
    // Wraps a .NET value handed to Android as a Java object (adapter items, filter results).
    public sealed class JavaBox : Java.Lang.Object
    {
        public JavaBox(object instance)
        {
            Instance = instance;
        }

        public object Instance { get; }

        public override string ToString() => Instance?.ToString() ?? "";
    }
}

namespace Java.Net
{
    // Only imported by the app; holds no type it uses.
    internal static class NamespaceMarker
    {
    }
}

namespace Android.Icu.Util
{
    public abstract class Calendar : Java.Lang.Object
    {
    }
}

namespace Android.Views.Animations
{
    internal static class NamespaceMarker
    {
    }
}
