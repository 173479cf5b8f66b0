// Stand-in for Android.Graphics, Android.Graphics.Drawables and Android.Net: colours, blank
// drawables (no drawable file is read), URIs and a connectivity manager that reports the
// device online.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb)
        {
            ToArgb = argb;
        }

        public int ToArgb { get; }

        public static Color Black => Argb(255, 0, 0, 0);

        public static Color Red => Argb(255, 255, 0, 0);

        public static Color Blue => Argb(255, 0, 0, 255);

        public static Color Argb(int alpha, int red, int green, int blue) => new Color((alpha << 24) | (red << 16) | (green << 8) | blue);

        public static Color Rgb(int red, int green, int blue) => Argb(255, red, green, blue);

        public static Color ParseColor(string colorString)
        {
            // Looser than Android, whose parseColor needs the '#' and six or eight hex digits:
            // this stub also takes a missing '#' and 3- or 4-digit shorthand.
            var hex = colorString.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(Array.ConvertAll(hex.ToCharArray(), c => new string(c, 2)));
            }
            var value = uint.Parse(hex, NumberStyles.HexNumber);
            return new Color((int)(hex.Length == 6 ? value | 0xFF000000 : value));
        }

        public override string ToString() => "#" + ToArgb.ToString("X8");
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at 24 in this stub, while Android's base Drawable gives -1 for no intrinsic size.
        /// </summary>
        public virtual int IntrinsicHeight => 24;

        public virtual int IntrinsicWidth => 24;

        public void SetBounds(int left, int top, int right, int bottom)
        {
        }
    }

    internal sealed class BlankDrawable : Drawable
    {
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);

        public abstract string Scheme { get; }

        public abstract string Path { get; }

        sealed class StringUri : Uri
        {
            readonly string text;

            public StringUri(string text)
            {
                this.text = text;
            }

            public override string Scheme => text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null;

            public override string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var uri) ? uri.AbsolutePath : null;

            public override string ToString() => text;
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => StandIn.Phone.Online;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => StandIn.Phone.Online ? new NetworkInfo() : null;
    }
}
