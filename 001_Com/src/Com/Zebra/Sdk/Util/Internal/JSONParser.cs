/*
 * Binds a Java object of the registered class to a managed wrapper; managed code can receive and
 * pass instances, but no methods are called on them here.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {

	/// <summary>
	/// Reads the JSON replies of the printer.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/JSONParser", DoNotGenerateAcw=true)]
	public class JSONParser : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/util/internal/JSONParser", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (JSONParser); }
		}

		/// <summary>
		/// Used when the runtime meets a Java reference of this class and needs a managed wrapper
		/// for it.
		/// </summary>
		protected JSONParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
