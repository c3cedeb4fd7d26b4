/*
 * Wraps the Java class PrinterPngToGrfConverterStream as a Java.IO.InputStream built from a .NET
 * Stream. The constructor adapts the Stream to a Java InputStream and creates the Java object in
 * the same two steps, StartCreateInstance then FinishCreateInstance, used by
 * PrinterFileUnwrapperStream. Read forwards to Java read(), and n_Read carries Java calls back
 * into managed overrides.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.FileConversion.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterPngToGrfConverterStream']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/fileConversion/internal/PrinterPngToGrfConverterStream", DoNotGenerateAcw=true)]
	public class PrinterPngToGrfConverterStream : global::Java.IO.InputStream {

		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Stored per class; `new` hides Java.IO.InputStream's own class_ref.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/fileConversion/internal/PrinterPngToGrfConverterStream", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterPngToGrfConverterStream); }
		}

		protected PrinterPngToGrfConverterStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_io_InputStream_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterPngToGrfConverterStream']/constructor[@name='PrinterPngToGrfConverterStream' and count(parameter)=1 and parameter[1][@type='java.io.InputStream']]"
		[Register (".ctor", "(Ljava/io/InputStream;)V", "")]
		public unsafe PrinterPngToGrfConverterStream (global::System.IO.Stream p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Leaves an already bound Java object in place instead of constructing another.
			if (Handle != IntPtr.Zero)
				return;

			// This local reference is valid only during the constructor. The finally block deletes
			// it and keeps p0 alive until the Java constructor has run.
			var native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			
			try {
				// For a managed subclass the Java object is created from the subclass type, so
				// Java read calls can reach its override.
				if (GetType () != typeof (PrinterPngToGrfConverterStream)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/io/InputStream;)V", new JValue (native_p0)),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljava/io/InputStream;)V", new JValue (native_p0));
					return;
				}
		
				if (id_ctor_Ljava_io_InputStream_ == IntPtr.Zero)
					id_ctor_Ljava_io_InputStream_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/io/InputStream;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_io_InputStream_, new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_io_InputStream_, new JValue (native_p0));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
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
		/// Java reaches a managed Read override here. DoNotTransfer looks up the existing wrapper
		/// without taking ownership of native__this.
		/// </summary>
		static int n_Read (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterPngToGrfConverterStream __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterPngToGrfConverterStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Read ();
		}
#pragma warning restore 0169

		static IntPtr id_read;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterPngToGrfConverterStream']/method[@name='read' and count(parameter)=0]"
		[Register ("read", "()I", "GetReadHandler")]
		public override unsafe int Read ()
		{
			if (id_read == IntPtr.Zero)
				id_read = JNIEnv.GetMethodID (class_ref, "read", "()I");
			// An exact instance makes a virtual Java call, while a subclass calls the Java read
			// nonvirtually, so an override that calls base.Read does not loop back into itself.
			// The result is a byte from 0 to 255, or -1 at end of stream.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_read);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "read", "()I"));
		}

	}
}
