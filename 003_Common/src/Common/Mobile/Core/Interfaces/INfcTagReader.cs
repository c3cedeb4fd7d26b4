/*
 * NFC tag reader: availability and enabled checks, starting and stopping listening, a detection
 * event and NDEF text.
 */
using System;
using System.Threading.Tasks;
namespace Common.Mobile.Core.Interfaces
{
	public interface INfcTagReader
	{
		bool IsAvailable();
		Task<bool> IsEnabledAsync();
		Task StartListeningAsync();
		void StopListening();
		string GetNdefText();

		event EventHandler TagDetected;
	}
}
