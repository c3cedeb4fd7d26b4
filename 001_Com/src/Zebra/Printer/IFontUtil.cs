/*
 * Declares two Java font-download methods, each overloaded to take either an input stream or a
 * file path, plus a path on the printer.
 */
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// Sends TrueType fonts to the printer, from a stream or a file.
	/// </summary>
	[Register ("com/zebra/sdk/printer/FontUtil")]
	public partial interface IFontUtil : global::Java.Lang.IObject
	{
		/// <summary>
		/// The Java parameter is a java.io.InputStream; the managed member exposes it as
		/// System.IO.Stream.
		/// </summary>
		[Register ("downloadTteFont", "(Ljava/io/InputStream;Ljava/lang/String;)V", "GetDownloadTteFont_Ljava_io_InputStream_Ljava_lang_String_Handler")]
		void DownloadTteFont (global::System.IO.Stream sourceInputStream, string pathOnPrinter);

		/// <summary>
		/// Only the first parameter's Java type differs from the stream overload, and that is what
		/// the signature string tells apart.
		/// </summary>
		[Register ("downloadTteFont", "(Ljava/lang/String;Ljava/lang/String;)V", "GetDownloadTteFont_Ljava_lang_String_Ljava_lang_String_Handler")]
		void DownloadTteFont (string sourceFilePath, string pathOnPrinter);

		[Register ("downloadTtfFont", "(Ljava/io/InputStream;Ljava/lang/String;)V", "GetDownloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_Handler")]
		void DownloadTtfFont (global::System.IO.Stream sourceInputStream, string pathOnPrinter);

		[Register ("downloadTtfFont", "(Ljava/lang/String;Ljava/lang/String;)V", "GetDownloadTtfFont_Ljava_lang_String_Ljava_lang_String_Handler")]
		void DownloadTtfFont (string sourceFilePath, string pathOnPrinter);
	}
}
