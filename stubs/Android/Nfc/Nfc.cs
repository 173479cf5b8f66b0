// Stand-in for Android.Nfc and Android.Nfc.Tech: the adapter's reader mode, the tag it finds and
// the NDEF text record on the tag. A tag is found only when the device is given `scan CODE` while
// the top activity has reader mode on; that tag carries CODE as its text record.
using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using StandIn;

namespace Android.Nfc
{
    [Flags]
    public enum NfcReaderFlags
    {
        NfcA = 0x1,
        NfcB = 0x2,
        NfcF = 0x4,
        NfcV = 0x8
    }

    public sealed class NfcAdapter : Java.Lang.Object
    {
        public interface IReaderCallback
        {
            void OnTagDiscovered(Tag tag);
        }

        static readonly NfcAdapter Default = new NfcAdapter();

        public static NfcAdapter GetDefaultAdapter(Context context) => Default;

        public void EnableReaderMode(Activity activity, IReaderCallback callback, NfcReaderFlags flags, Bundle extras) => Phone.NfcReader = (activity, callback);

        public void DisableReaderMode(Activity activity)
        {
            if (Phone.NfcReader.Activity == activity)
            {
                Phone.NfcReader = default;
            }
        }
    }

    public sealed class Tag : Java.Lang.Object
    {
        internal Tag(string text)
        {
            var language = Encoding.ASCII.GetBytes("en");
            // The well-known text record: a status byte with the language code's length, the
            // code, then the text in UTF-8.
            Message = new NdefMessage(new NdefRecord(new[] { (byte)language.Length }.Concat(language).Concat(Encoding.UTF8.GetBytes(text)).ToArray()));
        }

        internal NdefMessage Message { get; }
    }

    public sealed class NdefMessage : Java.Lang.Object
    {
        readonly NdefRecord[] records;

        internal NdefMessage(params NdefRecord[] records)
        {
            this.records = records;
        }

        public NdefRecord[] GetRecords() => records.ToArray();
    }

    public sealed class NdefRecord : Java.Lang.Object
    {
        readonly byte[] payload;

        internal NdefRecord(byte[] payload)
        {
            this.payload = payload;
        }

        public byte[] GetPayload() => payload.ToArray();
    }
}

namespace Android.Nfc.Tech
{
    public sealed class Ndef : Java.Lang.Object
    {
        readonly Tag tag;

        Ndef(Tag tag)
        {
            this.tag = tag;
        }

        public static Ndef Get(Tag tag) => tag == null ? null : new Ndef(tag);

        public NdefMessage CachedNdefMessage => tag.Message;
    }
}
