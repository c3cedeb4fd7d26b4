/*
 * Gives Java objects of the ZplUnwrapperStreamBase class a concrete managed wrapper. Its one
 * override, TypeToUnwrap, calls the Java getter getTypeToUnwrap and returns the result as a
 * PrinterWrappingType enum peer.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.FileConversion.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='ZplUnwrapperStreamBase']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/fileConversion/internal/ZplUnwrapperStreamBase", DoNotGenerateAcw=true)]
	internal class ZplUnwrapperStreamBaseInvoker : global::Com.Zebra.Sdk.Util.FileConversion.Internal.ZplUnwrapperStreamBase {

		public ZplUnwrapperStreamBaseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		protected override global::System.Type ThresholdType {
			get { return typeof (ZplUnwrapperStreamBaseInvoker); }
		}

		static IntPtr id_getTypeToUnwrap;
#pragma warning disable 0649
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='ZplUnwrapperStreamBase']/method[@name='getTypeToUnwrap' and count(parameter)=0]"
		protected override unsafe global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType TypeToUnwrap {
			[Register ("getTypeToUnwrap", "()Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;", "GetGetTypeToUnwrapHandler")]
			get {
				// The method ID is looked up on ZplUnwrapperStreamBase's Java class and cached,
				// and the virtual call lets the actual Java subclass decide which constant comes
				// back.
				if (id_getTypeToUnwrap == IntPtr.Zero)
					id_getTypeToUnwrap = JNIEnv.GetMethodID (ZplUnwrapperStreamBase.class_ref, "getTypeToUnwrap", "()Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				// TransferLocalRef makes GetObject own the returned reference; the result is
				// wrapped as given, with no check of which constant it is.
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType> (JNIEnv.CallObjectMethod  (Handle, id_getTypeToUnwrap), JniHandleOwnership.TransferLocalRef);
			}
		}
#pragma warning restore 0649

	}
}
