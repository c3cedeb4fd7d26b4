/*
 * Declares Java firmware-update operations as a managed interface; each member's Register
 * attribute gives the Java method name and JNI signature it maps to.
 */
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// Sends a firmware file to a Link-OS printer and reports progress to the handler.
	/// </summary>
	[Register ("com/zebra/sdk/printer/FirmwareUpdaterLinkOs")]
	public partial interface IFirmwareUpdaterLinkOs : global::Java.Lang.IObject
	{
		/// <summary>
		/// The JNI signature reads: a String, a FirmwareUpdateHandler object, and V for a void
		/// return.
		/// </summary>
		[Register ("updateFirmware", "(Ljava/lang/String;Lcom/zebra/sdk/printer/FirmwareUpdateHandler;)V", "GetUpdateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler")]
		void UpdateFirmware (string firmwareFilePath, global::Zebra.Printer.IFirmwareUpdateHandler handler);

		/// <summary>
		/// J in the signature is a Java long, so timeout crosses as a 64-bit value; JNI tells this
		/// overload apart from the one above only by that extra J.
		/// </summary>
		[Register ("updateFirmware", "(Ljava/lang/String;JLcom/zebra/sdk/printer/FirmwareUpdateHandler;)V", "GetUpdateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler")]
		void UpdateFirmware (string firmwareFilePath, long timeout, global::Zebra.Printer.IFirmwareUpdateHandler handler);

		/// <summary>
		/// Same two shapes as updateFirmware, bound to a separately named Java method.
		/// </summary>
		[Register ("updateFirmwareUnconditionally", "(Ljava/lang/String;Lcom/zebra/sdk/printer/FirmwareUpdateHandler;)V", "GetUpdateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler")]
		void UpdateFirmwareUnconditionally (string firmwareFilePath, global::Zebra.Printer.IFirmwareUpdateHandler handler);

		[Register ("updateFirmwareUnconditionally", "(Ljava/lang/String;JLcom/zebra/sdk/printer/FirmwareUpdateHandler;)V", "GetUpdateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler")]
		void UpdateFirmwareUnconditionally (string firmwareFilePath, long timeout, global::Zebra.Printer.IFirmwareUpdateHandler handler);
	}
}
