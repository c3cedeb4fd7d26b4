/*
 * Outcome of an IBarcodeScanner scan: a timeout flag plus the scanned text.
 */
namespace Common.Mobile.Core.Interfaces
{
	public class BarcodeScanResult
	{
		public bool HasTimmedOut { get; set; }
		public string Text { get; set; }
	}
}
