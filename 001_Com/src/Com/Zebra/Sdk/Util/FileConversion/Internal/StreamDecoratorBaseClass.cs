/*
 * Abstract managed peer of a Java input stream that must report metadata about the file it reads.
 * Java calls to getPrinterFileMetadata reach the managed PrinterFileMetadata getter through the
 * cached handler and n_GetPrinterFileMetadata.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.FileConversion.Internal {

	/// <summary>
	/// An input stream that wraps another and converts the printer file it reads.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/util/fileConversion/internal/StreamDecoratorBase", DoNotGenerateAcw=true)]
	public abstract class StreamDecoratorBase : global::Java.IO.InputStream {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/util/fileConversion/internal/StreamDecoratorBase", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (StreamDecoratorBase); }
		}

		protected StreamDecoratorBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built on the first registration request and reused for every later one.
		/// </summary>
		static Delegate cb_getPrinterFileMetadata;
#pragma warning disable 0169
		static Delegate GetGetPrinterFileMetadataHandler ()
		{
			if (cb_getPrinterFileMetadata == null)
				cb_getPrinterFileMetadata = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPrinterFileMetadata);
			return cb_getPrinterFileMetadata;
		}

		static IntPtr n_GetPrinterFileMetadata (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer of the Java object without taking ownership of its reference.
			global::Com.Zebra.Sdk.Util.FileConversion.Internal.StreamDecoratorBase __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.StreamDecoratorBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference to the returned wrapper's
			// object, because the JNI return value must be a reference that Java owns.
			return JNIEnv.ToLocalJniHandle (__this.PrinterFileMetadata);
		}
#pragma warning restore 0169

		/// <summary>
		/// Subclasses supply the metadata; ZplUnwrapperStreamBase does so by calling the Java
		/// implementation.
		/// </summary>
		public abstract global::Com.Zebra.Sdk.Util.Internal.PrinterFileMetadata PrinterFileMetadata {
			[Register ("getPrinterFileMetadata", "()Lcom/zebra/sdk/util/internal/PrinterFileMetadata;", "GetGetPrinterFileMetadataHandler")] get;
		}
	}
}
