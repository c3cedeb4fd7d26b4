// Stand-in for Mono.Android's Android.Nfc namespace: the adapter, tags and NDEF messages. A device: this
// one has no NFC chip, so there is no default adapter and no tag is ever read.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Nfc
{
    [Flags]
    public enum NfcReaderFlags
    {
        NfcA = 0x1,
        NfcB = 0x2,
        NfcF = 0x4,
        NfcV = 0x8,
    }

    [Register("android/nfc/NfcAdapter", DoNotGenerateAcw = true)]
    public sealed partial class NfcAdapter : Java.Lang.Object
    {
        private NfcAdapter()
        {
        }

        public static NfcAdapter GetDefaultAdapter(Context context) => null;

        public bool IsEnabled => false;

        public void EnableReaderMode(Activity activity, IReaderCallback callback, NfcReaderFlags flags, Bundle extras)
        {
        }

        public void DisableReaderMode(Activity activity)
        {
        }

        public interface IReaderCallback : IJavaObject
        {
            void OnTagDiscovered(Tag tag);
        }
    }

    [Register("android/nfc/Tag", DoNotGenerateAcw = true)]
    public sealed partial class Tag : Java.Lang.Object
    {
        private Tag()
        {
        }
    }

    [Register("android/nfc/NdefMessage", DoNotGenerateAcw = true)]
    public sealed partial class NdefMessage : Java.Lang.Object
    {
        private readonly NdefRecord[] _records;

        public NdefMessage(NdefRecord[] records)
        {
            _records = records;
        }

        public NdefRecord[] GetRecords() => _records;
    }

    [Register("android/nfc/NdefRecord", DoNotGenerateAcw = true)]
    public sealed partial class NdefRecord : Java.Lang.Object
    {
        public const short TnfWellKnown = 1;

        public static readonly byte[] RtdText = { (byte)'T' };

        private readonly byte[] _type;
        private readonly byte[] _payload;

        public NdefRecord(short tnf, byte[] type, byte[] id, byte[] payload)
        {
            Tnf = tnf;
            _type = type;
            _payload = payload;
        }

        public short Tnf { get; }

        public byte[] GetTypeInfo() => _type;

        public byte[] GetPayload() => _payload;
    }
}

namespace Android.Nfc.Tech
{
    [Register("android/nfc/tech/Ndef", DoNotGenerateAcw = true)]
    public sealed partial class Ndef : Java.Lang.Object
    {
        private Ndef()
        {
        }

        /// <summary>
        /// The tag's NDEF side, or null when it has none.
        /// </summary>
        public static Ndef Get(Tag tag) => null;

        public NdefMessage CachedNdefMessage { get; }
    }
}
