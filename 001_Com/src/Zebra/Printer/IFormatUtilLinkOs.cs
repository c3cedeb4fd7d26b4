/*
 * Declares four Java overloads of one stored-format printing method, taking a path string with
 * either one map of strings or a map of images plus a map of strings, each optionally followed by
 * another string.
 */
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// Prints a stored format whose variable fields may be filled with images as well as text.
	/// </summary>
	[Register ("com/zebra/sdk/printer/FormatUtilLinkOs")]
	public partial interface IFormatUtilLinkOs : global::Java.Lang.IObject
	{
		/// <summary>
		/// Both maps show as raw java.util.Map in the signature, so JNI cannot tell the image map
		/// from the string map; only their order in the parameter list separates them.
		/// </summary>
		[Register ("printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V", "GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Handler")]
		void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI> p1, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p2);

		[Register ("printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/lang/String;)V", "GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_Handler")]
		void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI> p1, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p2, string p3);

		/// <summary>
		/// Shares its Java name with the overloads above; the one-map signature is what selects
		/// this method.
		/// </summary>
		[Register ("printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;)V", "GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Handler")]
		void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1);

		[Register ("printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;Ljava/lang/String;)V", "GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_Handler")]
		void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1, string p2);
	}
}
