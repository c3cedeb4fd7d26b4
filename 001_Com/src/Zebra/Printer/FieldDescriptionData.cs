/*
 * Managed wrapper for Java FieldDescriptionData objects, with no members of its own beyond the
 * Java class lookup and the wrapping constructor.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {

	/// <summary>
	/// One variable field of a stored format.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/FieldDescriptionData", DoNotGenerateAcw=true)]
	public class FieldDescriptionData : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/printer/FieldDescriptionData", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FieldDescriptionData); }
		}

		/// <summary>
		/// Called when a Java handle is wrapped; transfer tells the base whether it takes over the
		/// passed reference.
		/// </summary>
		protected FieldDescriptionData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
