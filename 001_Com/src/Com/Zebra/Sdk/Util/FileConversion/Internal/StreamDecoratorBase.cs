/*
 * Gives Java objects of the StreamDecoratorBase class a concrete managed wrapper whose overrides
 * call straight into Java. PrinterFileMetadata forwards to getPrinterFileMetadata and Read
 * forwards to read, each through a method ID that is looked up once and cached.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.FileConversion.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='StreamDecoratorBase']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/fileConversion/internal/StreamDecoratorBase", DoNotGenerateAcw=true)]
	internal class StreamDecoratorBaseInvoker : global::Com.Zebra.Sdk.Util.FileConversion.Internal.StreamDecoratorBase {

		public StreamDecoratorBaseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		protected override global::System.Type ThresholdType {
			get { return typeof (StreamDecoratorBaseInvoker); }
		}

		static IntPtr id_getPrinterFileMetadata;
#pragma warning disable 0649
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='StreamDecoratorBase']/method[@name='getPrinterFileMetadata' and count(parameter)=0]"
		public override unsafe global::Com.Zebra.Sdk.Util.Internal.PrinterFileMetadata PrinterFileMetadata {
			[Register ("getPrinterFileMetadata", "()Lcom/zebra/sdk/util/internal/PrinterFileMetadata;", "GetGetPrinterFileMetadataHandler")]
			get {
				// The ID is looked up on StreamDecoratorBase's Java class, and CallObjectMethod
				// dispatches virtually, so the Java subclass behind Handle supplies the result.
				if (id_getPrinterFileMetadata == IntPtr.Zero)
					id_getPrinterFileMetadata = JNIEnv.GetMethodID (StreamDecoratorBase.class_ref, "getPrinterFileMetadata", "()Lcom/zebra/sdk/util/internal/PrinterFileMetadata;");
				// The returned local reference passes to GetObject through TransferLocalRef, so no
				// delete is needed here.
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.PrinterFileMetadata> (JNIEnv.CallObjectMethod  (Handle, id_getPrinterFileMetadata), JniHandleOwnership.TransferLocalRef);
			}
		}
#pragma warning restore 0649

		static IntPtr id_read;
#pragma warning disable 0649
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='StreamDecoratorBase']/method[@name='read' and count(parameter)=0]"
		[Register ("read", "()I", "GetReadHandler")]
		public override unsafe int Read ()
		{
			if (id_read == IntPtr.Zero)
				id_read = JNIEnv.GetMethodID (StreamDecoratorBase.class_ref, "read", "()I");
			// Returns Java's int result from read() unchanged; no conversion or end-of-data
			// handling happens here.
			return JNIEnv.CallIntMethod  (Handle, id_read);
		}
#pragma warning restore 0649

	}
}
