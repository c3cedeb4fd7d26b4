using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Nfc;
using Android.Nfc.Tech;
using Common.Mobile.Core.Interfaces;
using Plugin.CurrentActivity;
using Application = Android.App.Application;

namespace TalroNor.Mobile.Droid.Core
{
    /// <summary>
    /// Reads guard-tour NFC tags: while listening, the current activity is in reader mode, and a tag
    /// whose NDEF message holds a text record raises TagDetected with that text kept for GetNdefText.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class NfcTagReader : Java.Lang.Object, INfcTagReader, NfcAdapter.IReaderCallback
    {
        private const NfcReaderFlags ReaderFlags = NfcReaderFlags.NfcA | NfcReaderFlags.NfcB | NfcReaderFlags.NfcF | NfcReaderFlags.NfcV;

        private string _ndefText;

        public event EventHandler TagDetected;

        private static NfcAdapter Adapter => NfcAdapter.GetDefaultAdapter(Application.Context);

        public bool IsAvailable()
        {
            return Adapter != null;
        }

        public Task<bool> IsEnabledAsync()
        {
            return Task.FromResult(Adapter?.IsEnabled == true);
        }

        public Task StartListeningAsync()
        {
            Adapter?.EnableReaderMode(CrossCurrentActivity.Current.Activity, this, ReaderFlags, null);
            return Task.CompletedTask;
        }

        public void StopListening()
        {
            Adapter?.DisableReaderMode(CrossCurrentActivity.Current.Activity);
        }

        public string GetNdefText()
        {
            return _ndefText;
        }

        public void OnTagDiscovered(Tag tag)
        {
            var record = Ndef.Get(tag)?.CachedNdefMessage?.GetRecords()
                .FirstOrDefault(r => r.Tnf == NdefRecord.TnfWellKnown && r.GetTypeInfo().SequenceEqual(NdefRecord.RtdText));
            if (record == null)
            {
                return;
            }

            _ndefText = ReadText(record.GetPayload());
            TagDetected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// An NDEF text record's payload: a status byte (bit 7 set for UTF-16, the low six bits the
        /// length of the language code), the language code, then the text.
        /// </summary>
        private static string ReadText(byte[] payload)
        {
            var status = payload[0];
            var encoding = (status & 0x80) == 0 ? Encoding.UTF8 : Encoding.BigEndianUnicode;
            var languageLength = status & 0x3F;
            return encoding.GetString(payload, 1 + languageLength, payload.Length - 1 - languageLength);
        }
    }
}
