// Stand-in for the rest of Android.Widget and Android.Webkit: layouts, images, the date and
// time pickers, toasts and the web view.
using System;
using Android.Content;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    public enum Orientation
    {
        Vertical = 1
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        internal string ImageName { get; private set; }

        public virtual void SetImageResource(int resId) => ImageName = Res.Name("drawable", resId) ?? Res.Name("mipmap", resId);

        internal override string Describe() => ImageName == null ? "" : "image=" + ImageName;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context)
        {
            foreach (var part in new[] { "day", "month", "year" })
            {
                AddView(new View(context) { IdName = part, Id = Res.AndroidId("id", part) });
            }
            MinDate = new DateTimeOffset(1900, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
            MaxDate = new DateTimeOffset(2100, 12, 31, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        }

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int DayOfMonth { get; private set; }

        public long MinDate { get; set; }

        public long MaxDate { get; set; }

        // Like the framework, a date outside MinDate..MaxDate is moved to the nearest bound.
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            var date = new DateTime(year, month + 1, 1).AddDays(dayOfMonth - 1);
            var min = DateTimeOffset.FromUnixTimeMilliseconds(MinDate).LocalDateTime.Date;
            var max = DateTimeOffset.FromUnixTimeMilliseconds(MaxDate).LocalDateTime.Date;
            date = date < min ? min : date > max ? max : date;
            Year = date.Year;
            Month = date.Month - 1;
            DayOfMonth = date.Day;
        }

        // The parts the code left visible (a month picker hides the day).
        internal override string Describe()
        {
            var parts = new[] { ("year", $"{Year:D4}"), ("month", $"{Month + 1:D2}"), ("day", $"{DayOfMonth:D2}") };
            return string.Join("-", System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(parts, p => Find(v => v.IdName == p.Item1)?.Visibility != ViewStates.Gone), p => p.Item2));
        }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context)
        {
        }

        public int Hour { get; set; }

        public int Minute { get; set; }

        internal override string Describe() => $"{Hour:D2}:{Minute:D2}";
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// The context and the duration are ignored here, unlike Android, where the duration sets
        /// how long the toast stays on screen.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        /// <summary>
        /// The position is ignored here; Android would move the toast by the gravity and offsets.
        /// </summary>
        public virtual void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public virtual void Show() => Phone.Note("toast " + Screen.Quote(text));
    }
}

namespace Android.Webkit
{
    public class WebView : Android.Views.View
    {
        public WebView(Context context) : base(context)
        {
        }

        public string Url { get; private set; }

        /// <summary>
        /// No page is fetched or shown here; only the address is kept, for Describe to print.
        /// </summary>
        public virtual void LoadUrl(string url) => Url = url;

        internal override string Describe() => Url == null ? "" : "url=" + Url;
    }
}
