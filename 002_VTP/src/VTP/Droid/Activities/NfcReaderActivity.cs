using System.Linq;
using System.Text;
using Android.App;
using Android.Content.PM;
using Android.Nfc;
using Android.Nfc.Tech;
using Android.OS;
using Android.Widget;
using CommonServiceLocator;
using syberia.Helpers;
using VTP.Droid.Models;
using VTP.Droid.ViewModels;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Connects the hang tag by NFC: the tag's number (its NDEF text record) is paired with the
    /// reserved trip, then the registration is complete. An empty or unreadable tag is refused.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class NfcReaderActivity : UpFinishesActivity, NfcAdapter.IReaderCallback
    {
        private static VerifyTransponderViewModel Transponder => ServiceLocator.Current.GetInstance<VerifyTransponderViewModel>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(NfcReaderActivity);
            this.ShowWithUp(Resource.Layout.NfcReaderLayout);
        }

        protected override void OnResume()
        {
            base.OnResume();
            NfcAdapter.GetDefaultAdapter(this)?.EnableReaderMode(this, this, NfcReaderFlags.NfcA | NfcReaderFlags.NfcB | NfcReaderFlags.NfcF | NfcReaderFlags.NfcV, null);
        }

        protected override void OnPause()
        {
            NfcAdapter.GetDefaultAdapter(this)?.DisableReaderMode(this);
            base.OnPause();
        }

        /// <summary>
        /// Called off the UI thread. A text record holds a status byte whose low six bits are the
        /// length of the language code that follows; the text comes after it.
        /// </summary>
        public void OnTagDiscovered(Tag tag)
        {
            var payload = Ndef.Get(tag)?.CachedNdefMessage?.GetRecords().FirstOrDefault()?.GetPayload();
            var skip = payload == null || payload.Length == 0 ? 0 : 1 + (payload[0] & 0x3F);
            var number = skip == 0 || skip > payload.Length ? null : Encoding.UTF8.GetString(payload, skip, payload.Length - skip);
            RunOnUiThread(() => OnTagRead(number));
        }

        private async void OnTagRead(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                Toast.MakeText(this, StringConstants.InvalidTransponder, ToastLength.Long).Show();
                return;
            }

            if ((await LocateVmActivity.PairTransponderAsync(this, number))?.IsAssigned == true)
            {
                Transponder.TransponderNumber = number.Trim();
                Transponder.VerifyTransponderDetailsCommand.Execute(null);
            }
        }
    }
}
