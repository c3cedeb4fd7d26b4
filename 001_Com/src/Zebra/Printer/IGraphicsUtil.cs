/*
 * Declares Java image operations: printing from an image object or a file path, and storing an
 * image object or file under a name on the device.
 */
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// Prints images or stores them on the printer.
	/// </summary>
	[Register ("com/zebra/sdk/printer/GraphicsUtil")]
	public partial interface IGraphicsUtil : global::Java.Lang.IObject
	{
		/// <summary>
		/// IIIIZ in the signature is four ints, then a boolean, matching x, y, width, height and
		/// insideFormat in that order.
		/// </summary>
		[Register ("printImage", "(Lcom/zebra/sdk/graphics/ZebraImageI;IIIIZ)V", "GetPrintImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZHandler")]
		void PrintImage (global::Zebra.Graphics.IZebraImageI image, int x, int y, int width, int height, bool insideFormat);

		/// <summary>
		/// (Ljava/lang/String;II)V takes a path and two ints, with no size or insideFormat.
		/// </summary>
		[Register ("printImage", "(Ljava/lang/String;II)V", "GetPrintImage_Ljava_lang_String_IIHandler")]
		void PrintImage (string imageFilePath, int x, int y);

		[Register ("printImage", "(Ljava/lang/String;IIIIZ)V", "GetPrintImage_Ljava_lang_String_IIIIZHandler")]
		void PrintImage (string imageFilePath, int x, int y, int width, int height, bool insideFormat);

		[Register ("storeImage", "(Ljava/lang/String;Lcom/zebra/sdk/graphics/ZebraImageI;II)V", "GetStoreImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_IIHandler")]
		void StoreImage (string deviceDriveAndFileName, global::Zebra.Graphics.IZebraImageI image, int width, int height);

		[Register ("storeImage", "(Ljava/lang/String;Ljava/lang/String;II)V", "GetStoreImage_Ljava_lang_String_Ljava_lang_String_IIHandler")]
		void StoreImage (string deviceDriveAndFileName, string imageFullPath, int width, int height);
	}
}
