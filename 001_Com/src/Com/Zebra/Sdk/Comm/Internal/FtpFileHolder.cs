/*
 * Wraps an existing Java instance of the registered class for managed code and holds only the
 * binding plumbing: the class lookup, the dispatch threshold and the wrapping constructor.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal {

	/// <summary>
	/// A file to send to a printer over FTP.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/FtpFileHolder", DoNotGenerateAcw=true)]
	public class FtpFileHolder : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/FtpFileHolder", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FtpFileHolder); }
		}

		/// <summary>
		/// The runtime calls this to bind an existing Java reference; transfer decides whether the
		/// wrapper takes ownership of that reference.
		/// </summary>
		protected FtpFileHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
