/*
 * Scanner with a settable title and top and bottom text; the general scan and the driver's-license
 * scan both return BarcodeScanResult.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Common.Mobile.Core.Interfaces
{
	public interface IBarcodeScanner
	{
		string ScanTitle { get; set; }
		string TopText { get; set; }
		string BottomText { get; set; }

		Task<BarcodeScanResult> Scan();
		Task<BarcodeScanResult> ScanDriversLicense();
	}
}
