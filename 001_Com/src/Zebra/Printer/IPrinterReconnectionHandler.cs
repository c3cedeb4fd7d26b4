using Android.Runtime;

namespace Zebra.Printer {

	/// <summary>
	/// Told when a printer is back online, with its firmware version.
	/// </summary>
	[Register ("com/zebra/sdk/printer/PrinterReconnectionHandler")]
	public partial interface IPrinterReconnectionHandler : global::Java.Lang.IObject
	{
		[Register ("printerOnline", "(Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;Ljava/lang/String;)V", "GetPrinterOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_Handler")]
		void PrinterOnline (global::Zebra.Printer.IZebraPrinterLinkOs printer, string firmwareVersion);
	}
}
