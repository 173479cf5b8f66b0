/*
 * Shows a screen where the user enters or scans a transponder number, then goes on to the NFC
 * reader screen or, with no tag, to a locate screen. OnCreate inflates the layout, sets up the
 * toolbar with an up button and attaches three click handlers to views that the properties fetch
 * lazily. The scan handler configures the barcode scanner held for the activity's life, awaits a
 * result and either fills the entry field or shows a cancel toast. Permission results are passed
 * on to Xamarin.Essentials, which OnCreate initialises.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using System;
using VTP.Droid.Models;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Because orientation and keyboard changes are listed, the activity is not recreated on them,
    /// so the scanner and cached views survive.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, ScreenOrientation = ScreenOrientation.Portrait)]
    public class VerifyTransponderActivity : BaseActivity
    {
        private EditText _transponderNumberEditText;
        private Button _continueButton;
        private ImageButton _scanTransponderButton;
        private TextView _noVtpTagText;
        private ZXing.Mobile.MobileBarcodeScanner _scanner;

        /// <summary>
        /// Each property looks up its view on first access and caches it in the backing field, so
        /// it must not be read before SetContentView in OnCreate.
        /// </summary>
        public TextView NoVtpTagText { get => _noVtpTagText ?? (_noVtpTagText = FindViewById<TextView>(Resource.Id.noVtpTagText)); }
        public EditText TransponderNumberEditText { get => _transponderNumberEditText ?? (_transponderNumberEditText = FindViewById<EditText>(Resource.Id.transponderNumberEditText)); }

        public Button ContinueButton { get => _continueButton ?? (_continueButton = FindViewById<Button>(Resource.Id.continueButton)); }
        public ImageButton ScanTransponderButton { get => _scanTransponderButton ?? (_scanTransponderButton = FindViewById<ImageButton>(Resource.Id.scanTransponderButton)); }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_verify_transponder);
            // Essentials is initialised here so that the permission forwarding in
            // OnRequestPermissionsResult has a platform to report to.
            Xamarin.Essentials.Platform.Init(this.Application);

            // One scanner is created per activity and reused on every scan tap.
            _scanner = new ZXing.Mobile.MobileBarcodeScanner();

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);

            var toolbar_title = toolbar.FindViewById<AppCompatTextView>(Resource.Id.toolbar_title);
            toolbar_title.Text = "CONNECT PASS";

            SetSupportActionBar(toolbar);
            // The action bar may be missing, so the up button is only enabled when it exists.
            if (SupportActionBar != null)
            {
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            ScanTransponderButton.Click += ScanTransponderButton_Click;

            ContinueButton.Click += OnContinueButtonClick;

            NoVtpTagText.Click += OnNoVtpTagTextClick;
        }

        private void OnNoVtpTagTextClick(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(LocateVmActivity));
            StartActivity(intent);
        }

        private void OnContinueButtonClick(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(NfcReaderActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Runs as an async void event handler: the click returns at the await, and
        /// HandleScanResult runs once the scanner closes.
        /// </summary>
        private async void ScanTransponderButton_Click(object sender, EventArgs e)
        {
           _scanner.UseCustomOverlay = false;
            _scanner.TopText = "Place the Bar code on the red line";
            _scanner.BottomText = "Note: Re-check Transponder Number after you scan";

            ZXing.Mobile.MobileBarcodeScanningOptions options = new ZXing.Mobile.MobileBarcodeScanningOptions();

            options.TryHarder = true;
            options.UseNativeScanning = true;
            options.BuildBarcodeReader();
            options.BuildMultiFormatReader();
            // Waits 200 milliseconds between analysed camera frames.
            options.DelayBetweenAnalyzingFrames = 200;

            // Decoding is limited to these four formats.
            options.PossibleFormats.Add(ZXing.BarcodeFormat.CODE_128);
            options.PossibleFormats.Add(ZXing.BarcodeFormat.QR_CODE);
            options.PossibleFormats.Add(ZXing.BarcodeFormat.DATA_MATRIX);
            options.PossibleFormats.Add(ZXing.BarcodeFormat.EAN_13);

            var result = await _scanner.Scan(this, options);

            HandleScanResult(result);
        }

        private void HandleScanResult(ZXing.Result result)
        {
            string msg = "";

            // A null result or empty text is treated as a cancelled scan, and the field keeps its
            // old value.
            if (result != null && !string.IsNullOrEmpty(result.Text))
            {
                TransponderNumberEditText.Text = result.Text;
            }
            else
                msg = "Scanning Canceled!";

            // An empty message means the scan succeeded, so no toast is shown.
            if (msg != "")
                RunOnUiThread(() => Toast.MakeText(this, msg, ToastLength.Short).Show());
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Forwarding lets any permission request made through Xamarin.Essentials receive its
            // outcome.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home is the up arrow enabled in OnCreate; finishing closes this screen and returns
            // to the previous one.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
