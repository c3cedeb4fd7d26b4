/*
 * Wraps a Java InputStream subclass that is built from another stream and two ints. The
 * constructor adapts a .NET Stream into a Java InputStream and creates the Java object, while Read
 * forwards to Java's read(). GetReadHandler and n_Read form the path Java uses to reach a managed
 * override of Read. Read picks a virtual or non-virtual JNI call so that this path cannot loop
 * back into itself.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.FileConversion.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='ZebraImageHeaderPrependerStream']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/fileConversion/internal/ZebraImageHeaderPrependerStream", DoNotGenerateAcw=true)]
	public class ZebraImageHeaderPrependerStream : global::Java.IO.InputStream {

		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/fileConversion/internal/ZebraImageHeaderPrependerStream", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ZebraImageHeaderPrependerStream); }
		}

		protected ZebraImageHeaderPrependerStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='ZebraImageHeaderPrependerStream']/constructor[@name='ZebraImageHeaderPrependerStream' and count(parameter)=3 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Ljava/io/InputStream;II)V", "")]
		public unsafe ZebraImageHeaderPrependerStream (global::System.IO.Stream p0, int p1, int p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means this peer is already bound to a Java object, so no second
			// Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// InputStreamAdapter gives p0 a Java InputStream form; its local reference is deleted
			// in finally, whichever branch runs.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			try {
				// A managed subclass must create its own registered Java type, so the constructor
				// is found by signature on GetType() rather than through this class's cached ID.
				if (GetType () != typeof (ZebraImageHeaderPrependerStream)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/io/InputStream;II)V", new JValue (native_p0), new JValue (p1), new JValue (p2)),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/io/InputStream;II)V", new JValue (native_p0), new JValue (p1), new JValue (p2));
					return;
				}

				if (id_ctor_Ljava_io_InputStream_II == IntPtr.Zero)
					id_ctor_Ljava_io_InputStream_II = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/io/InputStream;II)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_io_InputStream_II, new JValue (native_p0), new JValue (p1), new JValue (p2)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_io_InputStream_II, new JValue (native_p0), new JValue (p1), new JValue (p2));
			} finally {
				// KeepAlive holds p0 until the Java constructor has run, so the stream can't be
				// collected during the call.
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate cb_read;
		static Delegate GetReadHandler ()
		{
			if (cb_read == null)
				cb_read = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_Read);
			return cb_read;
		}

		/// <summary>
		/// Java's entry into a managed read: DoNotTransfer leaves the caller's reference alone
		/// while the peer is found, then the peer's Read, possibly overridden, runs.
		/// </summary>
		static int n_Read (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.FileConversion.Internal.ZebraImageHeaderPrependerStream __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.ZebraImageHeaderPrependerStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Read ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='ZebraImageHeaderPrependerStream']/method[@name='read' and count(parameter)=0]"
		[Register ("read", "()I", "GetReadHandler")]
		public override unsafe int Read ()
		{
			if (id_read == IntPtr.Zero)
				id_read = JNIEnv.GetMethodID (class_ref, "read", "()I");
			// For this exact type a virtual call is fine; for a subclass, a virtual call would
			// land back in n_Read and the managed override, so the non-virtual call reaches the
			// Java class's own read. That branch looks up its method ID on every call.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_read);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "read", "()I"));
		}

		static IntPtr id_ctor_Ljava_io_InputStream_II;
		static IntPtr id_read;
		internal static IntPtr java_class_handle;
	}
}
