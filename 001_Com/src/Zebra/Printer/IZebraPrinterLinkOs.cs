/*
 * Binds a Java Link-OS printer interface into C#. It merges the base printer interface with the
 * alert, firmware, font, format, profile, tools and settings interfaces. It also adds members for
 * device details and for files on the printer. Each Register attribute pairs a member with its
 * Java method name, its JNI signature and the name of the connector handler that routes calls.
 * Overloads that share a Java name differ only by signature: forms ending in [B return the file as
 * a byte array, and forms ending in V write it into the caller's stream.
 */
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// A Link-OS printer: a printer that also has settings, alerts, firmware updates, fonts, profiles
	/// and files on its drives.
	/// </summary>
	[Register ("com/zebra/sdk/printer/ZebraPrinterLinkOs")]
	public partial interface IZebraPrinterLinkOs : global::Zebra.Printer.IZebraPrinter, global::Zebra.Printer.IAlertProvider, global::Zebra.Printer.IFirmwareUpdaterLinkOs, global::Zebra.Printer.IFontUtil, global::Zebra.Printer.IFormatUtilLinkOs, global::Zebra.Printer.IProfileUtil, global::Zebra.Printer.IToolsUtilLinkOs, global::Zebra.Settings.ISettingsProvider
	{
		/// <summary>
		/// Maps to the Java pair getGetCommunityName and setGetCommunityName, which take or give a
		/// java.lang.String; the property keeps that Java name as it stands.
		/// </summary>
		string GetCommunityName {
			[Register ("getGetCommunityName", "()Ljava/lang/String;", "GetGetGetCommunityNameHandler")] get;
			[Register ("setGetCommunityName", "(Ljava/lang/String;)V", "GetSetGetCommunityName_Ljava_lang_String_Handler")] set;
		}

		[Register ("getLinkOsInformation", "()Lcom/zebra/sdk/printer/LinkOsInformation;", "GetGetLinkOsInformationHandler")]
		global::Zebra.Printer.LinkOsInformation LinkOsInformation { get; }

		/// <summary>
		/// The Java side returns a java.util.List, shown here as an IList of TcpPortStatus
		/// wrappers; StorageInfo below has the same shape.
		/// </summary>
		[Register ("getPortStatus", "()Ljava/util/List;", "GetGetPortStatusHandler")]
		global::System.Collections.Generic.IList<global::Zebra.Printer.TcpPortStatus> PortStatus { get; }

		[Register ("getStorageInfo", "()Ljava/util/List;", "GetGetStorageInfoHandler")]
		global::System.Collections.Generic.IList<global::Zebra.Printer.StorageInfo> StorageInfo { get; }

		[Register ("deleteFile", "(Ljava/lang/String;)V", "GetDeleteFile_Ljava_lang_String_Handler")]
		void DeleteFile (string filePath);

		/// <summary>
		/// The C# Stream stands in for the java.io.OutputStream in the signature; nothing is
		/// returned, and the bytes go into destinationStream.
		/// </summary>
		[Register ("getObjectFromPrinter", "(Ljava/io/OutputStream;Ljava/lang/String;)V", "GetGetObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_Handler")]
		void GetObjectFromPrinter (global::System.IO.Stream destinationStream, string filePath);

		[Register ("getObjectFromPrinter", "(Ljava/lang/String;)[B", "GetGetObjectFromPrinter_Ljava_lang_String_Handler")]
		byte[] GetObjectFromPrinter (string filePath);

		/// <summary>
		/// Same shape as the stream form of GetObjectFromPrinter, with one more String, the FTP
		/// password, before the closing V.
		/// </summary>
		[Register ("getObjectFromPrinterViaFtp", "(Ljava/io/OutputStream;Ljava/lang/String;Ljava/lang/String;)V", "GetGetObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_Handler")]
		void GetObjectFromPrinterViaFtp (global::System.IO.Stream destinationStream, string filePath, string ftpPassword);

		[Register ("getObjectFromPrinterViaFtp", "(Ljava/lang/String;Ljava/lang/String;)[B", "GetGetObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_Handler")]
		byte[] GetObjectFromPrinterViaFtp (string filePath, string ftpPassword);

		[Register ("getPrinterDownloadableObjectFromPrinter", "(Ljava/lang/String;)[B", "GetGetPrinterDownloadableObjectFromPrinter_Ljava_lang_String_Handler")]
		byte[] GetPrinterDownloadableObjectFromPrinter (string filePath);

		[Register ("storeFileOnPrinter", "([BLjava/lang/String;)V", "GetStoreFileOnPrinter_arrayBLjava_lang_String_Handler")]
		void StoreFileOnPrinter (byte[] fileContents, string fileNameOnPrinter);

		[Register ("storeFileOnPrinter", "(Ljava/lang/String;)V", "GetStoreFileOnPrinter_Ljava_lang_String_Handler")]
		void StoreFileOnPrinter (string filePath);

		[Register ("storeFileOnPrinter", "(Ljava/lang/String;Ljava/lang/String;)V", "GetStoreFileOnPrinter_Ljava_lang_String_Ljava_lang_String_Handler")]
		void StoreFileOnPrinter (string filePath, string fileNameOnPrinter);
	}
}
