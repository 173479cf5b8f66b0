// The device itself: its settings, the back stack of activities with their lifecycle, intents
// to other apps, the notes the screen shows (toasts, snackbars, crashes, opened links) and the
// requests that wait for a device command (scanner, fingerprint).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using AndroidX.Biometric;

namespace StandIn
{
    /// <summary>
    /// Runs an in-process device: Launch loads resources, starts the UI looper and posts the one
    /// MainLauncher activity, then StartActivity and Finish post to that looper, where Start,
    /// Remove and Settle move each activity through create, start, resume, pause, stop and destroy
    /// over the shared Stack, while the open scanner and biometric prompt count as waiting for the
    /// user so the looper can still go idle.
    /// </summary>
    public static class Phone
    {
        static readonly object NotesGate = new object();
        static readonly List<string> Notes = new List<string>();
        internal static readonly List<Activity> Stack = new List<Activity>();
        static TaskCompletionSource<ZXing.Result> scanner;
        static ZXing.BarcodeFormat scanFormat;

        public static bool Online { get; set; } = true;

        public static bool FingerEnrolled { get; set; } = true;

        public static bool KeyguardSecure { get; set; } = true;

        public static string DataDir { get; set; } = Path.Combine(Path.GetTempPath(), "vtp-device");

        // Intents for other apps (browser, dialer, calendar); true when the handler dealt with one.
        public static Func<Intent, bool> ExternalIntentHandler { get; set; }

        public static Activity Top => Stack.LastOrDefault(a => !a.IsDestroyed);

        internal static View Focused { get; set; }

        internal static Google.Android.Material.Snackbar.Snackbar Snackbar { get; set; }

        internal static BiometricPrompt Prompt { get; private set; }

        internal static string ScannerText { get; private set; }

        public static bool ScannerOpen => scanner != null;

        // The activity with NFC reader mode on and its callback, which `scan CODE` reaches.
        internal static (Activity Activity, Android.Nfc.NfcAdapter.IReaderCallback Callback) NfcReader { get; set; }

        public static void Note(string line)
        {
            lock (NotesGate)
            {
                Notes.Add(line);
            }
        }

        internal static List<string> TakeNotes()
        {
            lock (NotesGate)
            {
                var taken = Notes.ToList();
                Notes.Clear();
                return taken;
            }
        }

        public static void Launch(Assembly app)
        {
            // The phone's language is US English: dates and money read as they do in Orlando.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            Res.Load(app);
            var launcher = app.GetTypes()
                .Where(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttributes<ActivityAttribute>().Any(a => a.MainLauncher))
                .ToList();
            if (launcher.Count != 1)
            {
                throw new InvalidOperationException($"expected one activity with MainLauncher = true, found {launcher.Count}: {string.Join(", ", launcher.Select(t => t.Name))}");
            }
            Looper.Start();
            Looper.Post(() => Start(Android.App.Application.Instance, new Intent(Android.App.Application.Instance, launcher[0]), -1));
        }

        // Closes whatever a previous launch left (for a device started again in the same process).
        public static void Reset()
        {
            foreach (var activity in Enumerable.Reverse(Stack.ToList()))
            {
                Destroy(activity);
            }
            Stack.Clear();
            NfcReader = default;
            if (scanner != null)
            {
                CloseScanner(null);
            }
            if (Prompt != null)
            {
                ClosePrompt(Prompt);
            }
            Focused = null;
            Snackbar = null;
            TakeNotes();
        }

        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            Looper.Post(() => Start(from, intent, requestCode));
        }

        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
            {
                return;
            }
            activity.IsFinishing = true;
            Looper.Post(() => Remove(activity));
        }

        static void Start(Context from, Intent intent, int requestCode)
        {
            var type = intent.Component ?? Resolve(intent);
            // An intent that no activity of the app takes never throws here, unlike Android's
            // startActivity, which throws ActivityNotFoundException when nothing on the device
            // handles it; instead it goes to ExternalIntentHandler or becomes a note, and a caller
            // that asked for a result gets Canceled.
            if (type == null)
            {
                if (ExternalIntentHandler?.Invoke(intent) != true)
                {
                    Note("open " + Describe(intent));
                }
                if (requestCode >= 0 && from is Activity waiting)
                {
                    waiting.PendingResults.Add(() => waiting.PerformActivityResult(requestCode, Result.Canceled, null));
                }
                return;
            }
            var attribute = type.GetCustomAttributes<ActivityAttribute>().FirstOrDefault() ?? new ActivityAttribute();
            var singleTop = intent.Flags.HasFlag(ActivityFlags.SingleTop) || attribute.LaunchMode == LaunchMode.SingleTop;
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask | ActivityFlags.NewTask))
            {
                foreach (var old in Enumerable.Reverse(Stack.ToList()))
                {
                    Destroy(old);
                }
            }
            else if (intent.Flags.HasFlag(ActivityFlags.ClearTop))
            {
                var existing = Stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
                if (existing != null)
                {
                    foreach (var above in Stack.Skip(Stack.IndexOf(existing) + 1).ToList())
                    {
                        Destroy(above);
                    }
                    if (singleTop)
                    {
                        Deliver(existing, intent);
                        return;
                    }
                    Destroy(existing);
                }
            }
            else if (singleTop && Top?.GetType() == type && !Top.IsFinishing)
            {
                Deliver(Top, intent);
                return;
            }
            var previous = Top;
            if (previous != null && previous.Stage == Activity.State.Resumed)
            {
                previous.PerformPause();
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.NoHistory = attribute.NoHistory || intent.Flags.HasFlag(ActivityFlags.NoHistory);
            if (requestCode >= 0)
            {
                activity.ResultTo = from as Activity ?? previous;
                activity.RequestCode = requestCode;
            }
            Focused = null;
            Stack.Add(activity);
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
            {
                activity.PerformStart(false);
                activity.PerformResume();
            }
            Settle();
        }

        static void Deliver(Activity activity, Intent intent)
        {
            var resumed = activity.Stage == Activity.State.Resumed;
            if (resumed)
            {
                activity.PerformPause();
            }
            activity.PerformNewIntent(intent);
            Settle();
            if (resumed && activity.Stage == Activity.State.Paused)
            {
                activity.PerformResume();
            }
        }

        // Finishing: the activity leaves the stack, the one below comes back (with the result if
        // it asked for one), then the finished one stops and is destroyed.
        static void Remove(Activity activity)
        {
            if (activity.IsDestroyed || !Stack.Contains(activity))
            {
                return;
            }
            if (activity.Stage == Activity.State.Resumed)
            {
                activity.PerformPause();
            }
            Stack.Remove(activity);
            Return(activity);
            Focused = null;
            Settle();
            Destroy(activity);
        }

        static void Return(Activity activity)
        {
            if (activity.ResultTo != null && activity.RequestCode >= 0 && !activity.ResultTo.IsDestroyed)
            {
                var to = activity.ResultTo;
                var code = activity.RequestCode;
                var result = activity.ResultCode;
                var data = activity.ResultData;
                activity.ResultTo = null;
                to.PendingResults.Add(() => to.PerformActivityResult(code, result, data));
            }
        }

        static void Destroy(Activity activity)
        {
            activity.IsFinishing = true;
            if (activity.Stage == Activity.State.Resumed)
            {
                activity.PerformPause();
            }
            if (activity.Stage == Activity.State.Paused || activity.Stage == Activity.State.Started)
            {
                activity.PerformStop();
            }
            if (Stack.Remove(activity))
            {
                Return(activity);
            }
            if (!activity.IsDestroyed)
            {
                activity.PerformDestroy();
            }
        }

        // Brings the stack to rest: the top activity resumed, the ones below it stopped, and a
        // no-history activity gone once something covers it.
        static void Settle()
        {
            var top = Top;
            foreach (var below in Stack.Where(a => a != top).ToList())
            {
                if (below.NoHistory && !below.IsFinishing)
                {
                    Destroy(below);
                    continue;
                }
                if (below.Stage == Activity.State.Resumed)
                {
                    below.PerformPause();
                }
                if (below.Stage == Activity.State.Paused)
                {
                    below.PerformStop();
                }
            }
            if (top == null || top.IsFinishing)
            {
                return;
            }
            if (top.Stage == Activity.State.Stopped)
            {
                top.PerformStart(true);
            }
            if (top.Stage == Activity.State.Started || top.Stage == Activity.State.Paused)
            {
                top.PerformResume();
            }
        }

        static string Describe(Intent intent)
        {
            switch (intent.Data?.Scheme)
            {
                case "http":
                case "https": return "browser " + intent.Data;
                case "tel": return "dialer " + intent.Data;
                case "mailto": return "mail " + intent.Data;
                case "geo": return "maps " + intent.Data;
                case "content": return "calendar " + intent.Data;
                default: return "app for " + intent;
            }
        }

        // An implicit intent goes to the app's activity whose intent filter takes its scheme and
        // path; without one it is for another app.
        static Type Resolve(Intent intent)
        {
            if (intent.Data == null || Res.App == null)
            {
                return null;
            }
            var scheme = intent.Data.Scheme;
            var path = intent.Data.Path ?? "";
            foreach (var type in Res.App.GetTypes().Where(t => typeof(Activity).IsAssignableFrom(t)))
            {
                foreach (var filter in type.GetCustomAttributes<IntentFilterAttribute>())
                {
                    var schemes = (filter.DataSchemes ?? new string[0]).Concat(filter.DataScheme == null ? new string[0] : new[] { filter.DataScheme });
                    var paths = (filter.DataPaths ?? new string[0]).Concat(filter.DataPath == null ? new string[0] : new[] { filter.DataPath }).ToList();
                    // Only the action, the scheme and the end of the path are compared: unlike
                    // Android, the host, the categories (Android needs CATEGORY_DEFAULT for
                    // startActivity) and the MIME type are not checked, and a filter path matches
                    // any path that ends with it, where Android's path attribute must match the
                    // whole path.
                    if (filter.Actions.Contains(intent.Action) && schemes.Contains(scheme) && (paths.Count == 0 || paths.Any(p => path.EndsWith(p, StringComparison.Ordinal))))
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        // Opens the app on a link (e.g. the sign-in provider's redirect) as another app would.
        public static bool OpenUri(string uri)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri)).AddFlags(ActivityFlags.NewTask);
            var type = Resolve(intent);
            if (type == null)
            {
                return false;
            }
            intent.Component = type;
            StartActivity(Android.App.Application.Instance, intent, -1);
            return true;
        }

        internal static Task<ZXing.Result> OpenScanner(string topText, string bottomText, ZXing.BarcodeFormat format)
        {
            scanner?.TrySetResult(null);
            scanner = new TaskCompletionSource<ZXing.Result>();
            scanFormat = format;
            ScannerText = string.Join(" / ", new[] { topText, bottomText }.Where(t => !string.IsNullOrEmpty(t)));
            Looper.BeginWaitForUser();
            return scanner.Task;
        }

        internal static void CloseScanner(string code)
        {
            var pending = scanner ?? throw new InvalidOperationException("the scanner is not open");
            scanner = null;
            Looper.EndWaitForUser();
            pending.SetResult(code == null ? null : new ZXing.Result(code, null, null, scanFormat));
        }

        internal static void ShowPrompt(BiometricPrompt prompt)
        {
            if (Prompt == null)
            {
                Looper.BeginWaitForUser();
            }
            Prompt = prompt;
        }

        internal static void ClosePrompt(BiometricPrompt prompt)
        {
            if (Prompt == prompt)
            {
                Prompt = null;
                Looper.EndWaitForUser();
            }
        }

        internal static Java.Lang.Object SystemService(string name)
        {
            switch (name)
            {
                case Context.ConnectivityService: return new Android.Net.ConnectivityManager();
                case Context.NotificationService: return NotificationManager.Instance;
                case Context.KeyguardService: return new KeyguardManager();
                // Any service name other than these three gives null here, while Android returns a
                // manager for each of its system services.
                default: return null;
            }
        }
    }
}
