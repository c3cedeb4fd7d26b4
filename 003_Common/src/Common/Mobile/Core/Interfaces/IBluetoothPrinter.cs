/*
 * Bluetooth printing: lists devices as a string dictionary and prints from arrays of labels,
 * values and visibility flags, with an optional logo string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Mobile.Core.Interfaces
{
	public interface IBluetoothPrinter
	{
		Dictionary<string, string> GetBluetoothDevicesList();

		Task<bool> HandlePrintDynamicButtonClick(string[] labelsToPrintArray, string[] infoToPrintArray,
			bool[] fieldIsVisibleArray, string headerText, string footerText, bool includeContactInPrint, string logoZpl = null);
	}
}
