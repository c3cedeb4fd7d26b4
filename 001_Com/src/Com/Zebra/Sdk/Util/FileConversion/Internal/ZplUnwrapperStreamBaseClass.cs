/*
 * Abstract managed peer of a Java stream class that takes its metadata from the Java
 * implementation but asks managed subclasses for TypeToUnwrap through a callback. The
 * PrinterFileMetadata getter calls into Java, while Java's getTypeToUnwrap requests arrive at
 * n_GetTypeToUnwrap and go on to the override.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.FileConversion.Internal {

	/// <summary>
	/// A stream that takes the ZPL wrapping of one type off a printer file.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/util/fileConversion/internal/ZplUnwrapperStreamBase", DoNotGenerateAcw=true)]
	public abstract class ZplUnwrapperStreamBase : global::Com.Zebra.Sdk.Util.FileConversion.Internal.StreamDecoratorBase {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/util/fileConversion/internal/ZplUnwrapperStreamBase", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ZplUnwrapperStreamBase); }
		}

		protected ZplUnwrapperStreamBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Callback delegate built on the first request and cached for reuse.
		/// </summary>
		static Delegate cb_getTypeToUnwrap;
#pragma warning disable 0169
		static Delegate GetGetTypeToUnwrapHandler ()
		{
			if (cb_getTypeToUnwrap == null)
				cb_getTypeToUnwrap = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTypeToUnwrap);
			return cb_getTypeToUnwrap;
		}

		static IntPtr n_GetTypeToUnwrap (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.FileConversion.Internal.ZplUnwrapperStreamBase __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.ZplUnwrapperStreamBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local reference to the Java object behind the override's result.
			return JNIEnv.ToLocalJniHandle (__this.TypeToUnwrap);
		}
#pragma warning restore 0169

		/// <summary>
		/// Each managed subclass must supply this; because it is protected, only derived classes
		/// can read it.
		/// </summary>
		protected abstract global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType TypeToUnwrap {
			[Register ("getTypeToUnwrap", "()Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;", "GetGetTypeToUnwrapHandler")] get;
		}

		/// <summary>
		/// Method ID from this Java class, filled in on the first read.
		/// </summary>
		static IntPtr id_getPrinterFileMetadata;
		public override unsafe global::Com.Zebra.Sdk.Util.Internal.PrinterFileMetadata PrinterFileMetadata {
			[Register ("getPrinterFileMetadata", "()Lcom/zebra/sdk/util/internal/PrinterFileMetadata;", "GetGetPrinterFileMetadataHandler")]
			get {
				if (id_getPrinterFileMetadata == IntPtr.Zero)
					id_getPrinterFileMetadata = JNIEnv.GetMethodID (class_ref, "getPrinterFileMetadata", "()Lcom/zebra/sdk/util/internal/PrinterFileMetadata;");
				// When GetType() equals ThresholdType, the call is virtual and Java dispatch
				// chooses the implementation. For a managed subclass that keeps this
				// ThresholdType, GetType() differs, so the call is non-virtual on ThresholdClass
				// and reaches the Java method instead of re-entering a managed override. That
				// branch looks up its method ID on every call because ThresholdClass depends on
				// the runtime type. TransferLocalRef lets the wrapper free the returned local
				// reference.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.PrinterFileMetadata> (JNIEnv.CallObjectMethod (Handle, id_getPrinterFileMetadata), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.PrinterFileMetadata> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPrinterFileMetadata", "()Lcom/zebra/sdk/util/internal/PrinterFileMetadata;")), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
