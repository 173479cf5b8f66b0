// Stand-in for Android.Content, Android.Content.PM, Android.Content.Res and Android.OS: contexts,
// intents with extras, bundles, the package manager, assets and resources read from the app's
// Resources/ and Assets/ folders.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using StandIn;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ClearTask = 0x00008000
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        public const string KeyguardService = "keyguard";

        public virtual Context ApplicationContext => Android.App.Application.Instance;

        public virtual AssetManager Assets => AssetManager.Instance;

        public virtual Resources Resources => Resources.Instance;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual string PackageName => StandIn.Res.PackageName;

        public Drawable GetDrawable(int id) => Resources.GetDrawable(id);

        public virtual Java.Lang.Object GetSystemService(string name) => Phone.SystemService(name);

        public virtual void StartActivity(Intent intent)
        {
            Phone.StartActivity(this, intent, -1);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }
    }

    public class ContextWrapper : Context
    {
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Intent()
        {
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        internal Type Component { get; set; }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string DataString => Data?.ToString();

        public ActivityFlags Flags { get; set; }

        /// <summary>
        /// The stored bundle itself is returned, so changes to it show up in the intent, whereas
        /// Android's getExtras returns a copy.
        /// </summary>
        public Bundle Extras { get; private set; }

        Bundle Bag => Extras ?? (Extras = new Bundle());

        public Intent SetClass(Context packageContext, Type type)
        {
            Component = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, bool value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent ReplaceExtras(Bundle extras)
        {
            Extras = extras == null ? null : new Bundle(extras);
            return this;
        }

        Intent Put(string name, object value)
        {
            Bag.Put(name, value);
            return this;
        }

        public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.Get<bool?>(name) ?? defaultValue;

        public int GetIntExtra(string name, int defaultValue) => Extras?.Get<int?>(name) ?? defaultValue;

        public string GetStringExtra(string name) => Extras?.Get<string>(name);

        /// <summary>
        /// The text differs from Android's, which lists the fields as act=, dat= and cmp= inside
        /// braces.
        /// </summary>
        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null)
            {
                parts.Add(Action);
            }
            if (Data != null)
            {
                parts.Add(Data.ToString());
            }
            if (Component != null)
            {
                parts.Add(Component.Name);
            }
            return string.Join(" ", parts);
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            PutAll(other);
        }

        internal void Put(string key, object value) => values[key] = value;

        internal T Get<T>(string key) => values.TryGetValue(key, out var value) && value is T t ? t : default;

        public void PutAll(Bundle other)
        {
            if (other != null)
            {
                foreach (var pair in other.values)
                {
                    values[pair.Key] = pair.Value;
                }
            }
        }

        public void PutBoolean(string key, bool value) => Put(key, value);

        public bool GetBoolean(string key) => GetBoolean(key, false);

        public bool GetBoolean(string key, bool defaultValue) => Get<bool?>(key) ?? defaultValue;
    }

    public enum BuildVersionCodes
    {
        Tiramisu = 33
    }

    public class Build : Java.Lang.Object
    {
        /// <summary>
        /// These are fixed values in this stub, while Android reports the running device's build.
        /// </summary>
        public static string Brand => "standin";

        public static string Device => "device";

        public static string Model => "StandIn Phone";

        public class VERSION : Java.Lang.Object
        {
            public static string Release => "13";

            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        KeyboardHidden = 0x20
    }

    public enum LaunchMode
    {
        SingleTop = 1
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public enum Permission
    {
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Only the app's own package is known here, so any other name throws, even one that
            // would be installed on a real device.
            if (packageName != StandIn.Res.PackageName)
            {
                throw new NameNotFoundException(packageName);
            }
            return new PackageInfo { VersionName = StandIn.Res.VersionName };
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        public Stream Open(string fileName)
        {
            var path = Path.Combine(StandIn.Res.AssetsDir, fileName);
            if (!File.Exists(path))
            {
                throw new Java.IO.FileNotFoundException(fileName);
            }
            return File.OpenRead(path);
        }
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public string GetString(int id)
        {
            var name = StandIn.Res.Name("string", id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
            return StandIn.Res.String(name) ?? throw new NotFoundException("string/" + name + " is not in values/*.xml");
        }

        public Android.Graphics.Color GetColor(int id)
        {
            var name = StandIn.Res.Name("color", id) ?? throw new NotFoundException("Color resource ID #0x" + id.ToString("x"));
            // A colour id with no value falls back to opaque black here ("#000000" parses to
            // 0xFF000000), while Android reads the value from the compiled resources.
            return Android.Graphics.Color.ParseColor(StandIn.Res.Value("color", name) ?? "#000000");
        }

        public Drawable GetDrawable(int id)
        {
            if (StandIn.Res.Name("drawable", id) == null && StandIn.Res.Name("mipmap", id) == null)
            {
                throw new NotFoundException("Drawable resource ID #0x" + id.ToString("x"));
            }
            // No image is read: any known drawable or mipmap id gives an empty drawable, whereas
            // Android loads that resource's image.
            return new BlankDrawable();
        }

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            return defPackage == "android" ? StandIn.Res.AndroidId(defType, name) : StandIn.Res.Find(defType, name);
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message)
        {
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}
