/*
 * Wraps the Java class PrinterFileUnwrapperStream, a StreamDecoratorBase built from a .NET Stream
 * and a PrinterWrappingType. The constructor adapts the Stream to a Java InputStream and creates
 * the Java object, taking a separate path when the runtime type is a managed subclass.
 * PrinterFileMetadata and Read forward to the Java getPrinterFileMetadata and read methods. The n_
 * callbacks carry calls the other way, from Java into managed overrides.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.FileConversion.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterFileUnwrapperStream']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/fileConversion/internal/PrinterFileUnwrapperStream", DoNotGenerateAcw=true)]
	public class PrinterFileUnwrapperStream : global::Com.Zebra.Sdk.Util.FileConversion.Internal.StreamDecoratorBase {

		/// <summary>
		/// `new` hides StreamDecoratorBase's handle, so this class resolves and keeps its own Java
		/// class reference.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/fileConversion/internal/PrinterFileUnwrapperStream", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterFileUnwrapperStream); }
		}

		protected PrinterFileUnwrapperStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_io_InputStream_Lcom_zebra_sdk_util_fileConversion_internal_PrinterWrappingType_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterFileUnwrapperStream']/constructor[@name='PrinterFileUnwrapperStream' and count(parameter)=2 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='com.zebra.sdk.util.fileConversion.internal.PrinterWrappingType']]"
		[Register (".ctor", "(Ljava/io/InputStream;Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;)V", "")]
		public unsafe PrinterFileUnwrapperStream (global::System.IO.Stream p0, global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already bound to this wrapper, so building a
			// second one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// InputStreamAdapter presents p0 to Java as a java.io.InputStream and returns a local
			// reference. The finally block deletes it after the Java constructor has run.
			var native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			
			try {
				// For a managed subclass, StartCreateInstance is given the subclass type, so the
				// Java object created is that subclass's Java peer and Java calls can reach its
				// overrides. The stored constructor ID below applies only to this exact class.
				if (GetType () != typeof (PrinterFileUnwrapperStream)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/io/InputStream;Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;)V", new JValue (native_p0), new JValue (p1)),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljava/io/InputStream;Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;)V", new JValue (native_p0), new JValue (p1));
					return;
				}
		
				if (id_ctor_Ljava_io_InputStream_Lcom_zebra_sdk_util_fileConversion_internal_PrinterWrappingType_ == IntPtr.Zero)
					id_ctor_Ljava_io_InputStream_Lcom_zebra_sdk_util_fileConversion_internal_PrinterWrappingType_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/io/InputStream;Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;)V");
				// StartCreateInstance allocates the Java object and SetHandle takes ownership of
				// its local reference. FinishCreateInstance then runs the Java constructor with
				// the same arguments, so the wrapper is bound before the constructor body runs.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_io_InputStream_Lcom_zebra_sdk_util_fileConversion_internal_PrinterWrappingType_, new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_io_InputStream_Lcom_zebra_sdk_util_fileConversion_internal_PrinterWrappingType_, new JValue (native_p0), new JValue (p1));
			} finally {
				// Runs on every path, including the early subclass return. KeepAlive keeps p0 and
				// p1 reachable until the Java constructor has used their handles.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_getPrinterFileMetadata;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the third Register argument on the getter below. The delegate is
		/// built once and then reused.
		/// </summary>
		static Delegate GetGetPrinterFileMetadataHandler ()
		{
			if (cb_getPrinterFileMetadata == null)
				cb_getPrinterFileMetadata = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPrinterFileMetadata);
			return cb_getPrinterFileMetadata;
		}

		/// <summary>
		/// Entry point when Java calls getPrinterFileMetadata on a managed subclass. It finds the
		/// existing wrapper without taking ownership (DoNotTransfer) and returns the override's
		/// result to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetPrinterFileMetadata (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileUnwrapperStream __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileUnwrapperStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.PrinterFileMetadata);
		}
#pragma warning restore 0169

		static IntPtr id_getPrinterFileMetadata;
		public override unsafe global::Com.Zebra.Sdk.Util.Internal.PrinterFileMetadata PrinterFileMetadata {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterFileUnwrapperStream']/method[@name='getPrinterFileMetadata' and count(parameter)=0]"
			[Register ("getPrinterFileMetadata", "()Lcom/zebra/sdk/util/internal/PrinterFileMetadata;", "GetGetPrinterFileMetadataHandler")]
			get {
				if (id_getPrinterFileMetadata == IntPtr.Zero)
					id_getPrinterFileMetadata = JNIEnv.GetMethodID (class_ref, "getPrinterFileMetadata", "()Lcom/zebra/sdk/util/internal/PrinterFileMetadata;");
				// An exact PrinterFileUnwrapperStream calls the Java method virtually. A managed
				// subclass instead calls the Java implementation nonvirtually, so a base call from
				// its override does not loop back into itself through Java.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.PrinterFileMetadata> (JNIEnv.CallObjectMethod  (Handle, id_getPrinterFileMetadata), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.PrinterFileMetadata> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPrinterFileMetadata", "()Lcom/zebra/sdk/util/internal/PrinterFileMetadata;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_read;
#pragma warning disable 0169
		static Delegate GetReadHandler ()
		{
			if (cb_read == null)
				cb_read = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_Read);
			return cb_read;
		}

		/// <summary>
		/// Same bridge as n_GetPrinterFileMetadata, but for read(); the int is returned to Java
		/// unchanged.
		/// </summary>
		static int n_Read (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileUnwrapperStream __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileUnwrapperStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Read ();
		}
#pragma warning restore 0169

		static IntPtr id_read;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterFileUnwrapperStream']/method[@name='read' and count(parameter)=0]"
		[Register ("read", "()I", "GetReadHandler")]
		public override unsafe int Read ()
		{
			if (id_read == IntPtr.Zero)
				id_read = JNIEnv.GetMethodID (class_ref, "read", "()I");
			// Java's read() gives one byte as 0 to 255, or -1 at end of stream. Dispatch uses the
			// same exact-type test as PrinterFileMetadata.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_read);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "read", "()I"));
		}

	}
}
