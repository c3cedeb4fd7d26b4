// Stand-in for Mono.Android's Android.Nfc namespace: the phone's NFC adapter (a device), which is on, its
// reader mode, tags and NDEF messages. A tag held to the phone comes from a test's or a driver's own call
// (NfcAdapter.HoldTag, the stand-in's surface): while an activity has reader mode on, its callback is told of
// the tag on a thread of its own, as Android's binder thread tells it; with no reader, nothing reads it.
using System;
using System.Text;
using System.Threading.Tasks;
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
        private static readonly NfcAdapter Adapter = new NfcAdapter();

        private Activity _readerActivity;
        private IReaderCallback _reader;

        private NfcAdapter()
        {
        }

        public static NfcAdapter GetDefaultAdapter(Context context) => Adapter;

        public bool IsEnabled => true;

        public void EnableReaderMode(Activity activity, IReaderCallback callback, NfcReaderFlags flags, Bundle extras)
        {
            lock (this)
                (_readerActivity, _reader) = (activity, callback);
        }

        public void DisableReaderMode(Activity activity)
        {
            lock (this)
                if (_readerActivity == activity)
                    (_readerActivity, _reader) = (null, null);
        }

        /// <summary>
        /// The user holds a tag carrying the NDEF message to the phone: the reader, if any, is told
        /// of it; the task ends when it has been told (false: no reader took it).
        /// </summary>
        public static Task<bool> HoldTag(NdefMessage message)
        {
            IReaderCallback reader;
            lock (Adapter)
                reader = Adapter._reader;
            if (reader == null)
                return Task.FromResult(false);
            return Task.Run(() =>
            {
                reader.OnTagDiscovered(new Tag(message));
                return true;
            });
        }

        public interface IReaderCallback : IJavaObject
        {
            void OnTagDiscovered(Tag tag);
        }
    }

    [Register("android/nfc/Tag", DoNotGenerateAcw = true)]
    public sealed partial class Tag : Java.Lang.Object
    {
        internal Tag(NdefMessage message)
        {
            Message = message;
        }

        internal NdefMessage Message { get; }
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

        /// <summary>
        /// A well-known text record: a status byte (UTF-8, the language code's length), the language
        /// code, then the text.
        /// </summary>
        public static NdefRecord CreateTextRecord(string languageCode, string text)
        {
            var language = Encoding.ASCII.GetBytes(languageCode);
            var body = Encoding.UTF8.GetBytes(text);
            var payload = new byte[1 + language.Length + body.Length];
            payload[0] = (byte)language.Length;
            language.CopyTo(payload, 1);
            body.CopyTo(payload, 1 + language.Length);
            return new NdefRecord(TnfWellKnown, RtdText, new byte[0], payload);
        }
    }
}

namespace Android.Nfc.Tech
{
    [Register("android/nfc/tech/Ndef", DoNotGenerateAcw = true)]
    public sealed partial class Ndef : Java.Lang.Object
    {
        private Ndef(NdefMessage message)
        {
            CachedNdefMessage = message;
        }

        /// <summary>
        /// The tag's NDEF side, or null when it has none.
        /// </summary>
        public static Ndef Get(Tag tag) => tag?.Message == null ? null : new Ndef(tag.Message);

        public NdefMessage CachedNdefMessage { get; }
    }
}
