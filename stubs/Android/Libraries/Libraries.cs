// Stand-in for these Android-only libraries: Acr.UserDialogs, AndHUD, JimBobBennett's AppCompat
// navigation service, MvvmLight's Android DispatcherHelper, Xamarin.Essentials' Platform and
// ZXing.Net.Mobile's scanner (answered by the device's `scan` command).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using StandIn;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new DeviceUserDialogs();

        sealed class DeviceUserDialogs : IUserDialogs
        {
        }
    }
}

namespace AndroidHUD
{
    public enum MaskType
    {
        Black = 3
    }

    // The progress overlay: one at a time, shown over the current screen until dismissed.
    public class AndHUD
    {
        public static AndHUD Shared { get; set; } = new AndHUD();

        public Dialog CurrentDialog { get; set; }

        /// <summary>
        /// progress, maskType, clickCallback and centered are ignored here, whereas AndHUD draws
        /// the progress and calls clickCallback when the overlay is tapped.
        /// </summary>
        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, bool centered = true, Action cancelCallback = null)
        {
            Dismiss(context);
            var dialog = new HudDialog(context, status);
            dialog.SetCancelable(cancelCallback != null);
            dialog.CancelEvent += (s, e) => cancelCallback?.Invoke();
            dialog.Show();
            CurrentDialog = dialog;
            if (timeout.HasValue)
            {
                Looper.PostDelayed(() =>
                {
                    if (CurrentDialog == dialog)
                    {
                        Dismiss(context);
                    }
                }, (int)timeout.Value.TotalMilliseconds);
            }
        }

        public void Dismiss(Context context = null)
        {
            if (Looper.IsUiThread)
            {
                CurrentDialog?.Dismiss();
                CurrentDialog = null;
            }
            else
            {
                Looper.Post(() => Dismiss(context));
            }
        }

        sealed class HudDialog : Dialog
        {
            public HudDialog(Context context, string status) : base(context)
            {
                TitleText = status ?? "";
            }

            internal override string Kind => "progress";
        }
    }
}

namespace JimBobBennett.MvvmLight.AppCompat
{
    public class AppCompatNavigationService : GalaSoft.MvvmLight.Views.INavigationService
    {
        public const string RootPageKey = "-- ROOT --";
        readonly Dictionary<string, Type> pages = new Dictionary<string, Type>();

        public string CurrentPageKey
        {
            get
            {
                var top = Phone.Top?.GetType();
                return pages.FirstOrDefault(p => p.Value == top).Key ?? RootPageKey;
            }
        }

        public void Configure(string key, Type activityType) => pages[key] = activityType;

        public void GoBack() => Phone.Top?.Finish();

        public void NavigateTo(string pageKey) => NavigateTo(pageKey, null);

        /// <summary>
        /// parameter is dropped here, unlike the library's service, which hands it to the started
        /// activity.
        /// </summary>
        public void NavigateTo(string pageKey, object parameter)
        {
            if (!pages.TryGetValue(pageKey, out var type))
            {
                throw new ArgumentException("No such page: " + pageKey, nameof(pageKey));
            }
            var from = (Context)Phone.Top ?? Android.App.Application.Context;
            from.StartActivity(new Intent(from, type));
        }
    }
}

namespace GalaSoft.MvvmLight.Threading
{
    public static class DispatcherHelper
    {
        public static void Initialize()
        {
        }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle)
        {
        }

        public static void Init(Application application)
        {
        }

        /// <summary>
        /// This is empty here, while Xamarin.Essentials uses these results to finish pending
        /// permission requests.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<ZXing.BarcodeFormat> PossibleFormats { get; set; } = new List<ZXing.BarcodeFormat>();

        public bool? TryHarder { get; set; }

        public bool UseNativeScanning { get; set; }

        public int DelayBetweenAnalyzingFrames { get; set; }

        public ZXing.BarcodeReaderGeneric BuildBarcodeReader() => new ZXing.BarcodeReaderGeneric();

        public ZXing.MultiFormatReader BuildMultiFormatReader() => new ZXing.MultiFormatReader();
    }

    // The camera scanner: the screen shows it open until the device is given `scan CODE`
    // (or Back, which cancels with a null result).
    public class MobileBarcodeScanner
    {
        public string TopText { get; set; }

        public string BottomText { get; set; }

        public bool UseCustomOverlay { get; set; }

        public Task<ZXing.Result> Scan(Context context, MobileBarcodeScanningOptions options)
        {
            // Only the first listed format is used (QR code if none is listed), unlike ZXing's
            // scanner, which accepts any listed format.
            var format = options?.PossibleFormats?.FirstOrDefault() ?? ZXing.BarcodeFormat.QR_CODE;
            return Phone.OpenScanner(TopText, BottomText, format);
        }
    }
}
