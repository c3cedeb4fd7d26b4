/*
 * Declares Java format operations as a managed interface, with overloads that fill a stored
 * format's fields from a string array or from a map, and that read a format into a stream or a
 * byte array.
 */
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// Prints formats stored on the printer, filling their variable fields, and reads formats back.
	/// </summary>
	[Register ("com/zebra/sdk/printer/FormatUtil")]
	public partial interface IFormatUtil : global::Java.Lang.IObject
	{
		/// <summary>
		/// [Lcom/zebra/sdk/printer/FieldDescriptionData; is a Java array of that class, surfaced as
		/// a managed array.
		/// </summary>
		[Register ("getVariableFields", "(Ljava/lang/String;)[Lcom/zebra/sdk/printer/FieldDescriptionData;", "GetGetVariableFields_Ljava_lang_String_Handler")]
		global::Zebra.Printer.FieldDescriptionData[] GetVariableFields (string formatString);

		[Register ("printStoredFormat", "(Ljava/lang/String;[Ljava/lang/String;)V", "GetPrintStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		void PrintStoredFormat (string formatPathOnPrinter, string[] vars);

		[Register ("printStoredFormat", "(Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;)V", "GetPrintStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Handler")]
		void PrintStoredFormat (string formatPathOnPrinter, string[] vars, string encoding);

		/// <summary>
		/// Java generics are erased, so the signature shows a raw java.util.Map; the Integer and
		/// string types of p1 are stated only on the managed side.
		/// </summary>
		[Register ("printStoredFormat", "(Ljava/lang/String;Ljava/util/Map;)V", "GetPrintStoredFormat_Ljava_lang_String_Ljava_util_Map_Handler")]
		void PrintStoredFormat (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1);

		[Register ("printStoredFormat", "(Ljava/lang/String;Ljava/util/Map;Ljava/lang/String;)V", "GetPrintStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_Handler")]
		void PrintStoredFormat (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1, string p2);

		[Register ("retrieveFormatFromPrinter", "(Ljava/io/OutputStream;Ljava/lang/String;)V", "GetRetrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_Handler")]
		void RetrieveFormatFromPrinter (global::System.IO.Stream formatData, string formatPathOnPrinter);

		/// <summary>
		/// [B is a Java byte array; this overload returns a byte array instead of taking an
		/// OutputStream.
		/// </summary>
		[Register ("retrieveFormatFromPrinter", "(Ljava/lang/String;)[B", "GetRetrieveFormatFromPrinter_Ljava_lang_String_Handler")]
		byte[] RetrieveFormatFromPrinter (string formatPathOnPrinter);
	}
}
