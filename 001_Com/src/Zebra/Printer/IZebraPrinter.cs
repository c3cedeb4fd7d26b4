/*
 * Combines the format, graphics and tools interfaces into one printer interface, so an
 * IZebraPrinter carries all their members. It adds a settable connection, status and language
 * properties, and file listing and sending.
 */
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// A printer reached through a connection: its status, its language, its files, and the format,
	/// graphics and tools operations.
	/// </summary>
	[Register ("com/zebra/sdk/printer/ZebraPrinter")]
	public partial interface IZebraPrinter : global::Zebra.Printer.IFormatUtil, global::Zebra.Printer.IGraphicsUtil, global::Zebra.Printer.IToolsUtil
	{
		/// <summary>
		/// A read-write property maps to two Java methods, so the getter and setter each carry
		/// their own Register attribute.
		/// </summary>
		global::Zebra.Communications.IConnection Connection {
			[Register ("getConnection", "()Lcom/zebra/sdk/comm/Connection;", "GetGetConnectionHandler")] get;
			[Register ("setConnection", "(Lcom/zebra/sdk/comm/Connection;)V", "GetSetConnection_Lcom_zebra_sdk_comm_Connection_Handler")] set;
		}

		/// <summary>
		/// Bound only to the Java getter, so the property is read-only here.
		/// </summary>
		[Register ("getCurrentStatus", "()Lcom/zebra/sdk/printer/PrinterStatus;", "GetGetCurrentStatusHandler")]
		global::Zebra.Printer.PrinterStatus CurrentStatus { get; }

		[Register ("getPrinterControlLanguage", "()Lcom/zebra/sdk/printer/PrinterLanguage;", "GetGetPrinterControlLanguageHandler")]
		global::Zebra.Printer.PrinterLanguage PrinterControlLanguage { get; }

		[Register ("retrieveFileNames", "()[Ljava/lang/String;", "GetRetrieveFileNamesHandler")]
		string[] RetrieveFileNames ();

		/// <summary>
		/// Takes a Java String[] and returns one; JNI separates it from the no-argument form by
		/// signature.
		/// </summary>
		[Register ("retrieveFileNames", "([Ljava/lang/String;)[Ljava/lang/String;", "GetRetrieveFileNames_arrayLjava_lang_String_Handler")]
		string[] RetrieveFileNames (string[] extensions);

		/// <summary>
		/// java.util.List crosses raw because generics are erased; the element type is given only
		/// on the managed side.
		/// </summary>
		[Register ("retrieveObjectsProperties", "()Ljava/util/List;", "GetRetrieveObjectsPropertiesHandler")]
		global::System.Collections.Generic.IList<global::Zebra.Printer.PrinterObjectProperties> RetrieveObjectsProperties ();

		[Register ("sendFileContents", "(Ljava/lang/String;)V", "GetSendFileContents_Ljava_lang_String_Handler")]
		void SendFileContents (string filePath);

		[Register ("sendFileContents", "(Ljava/lang/String;Lcom/zebra/sdk/device/ProgressMonitor;)V", "GetSendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_Handler")]
		void SendFileContents (string filePath, global::Zebra.Device.IProgressMonitor handler);
	}
}
