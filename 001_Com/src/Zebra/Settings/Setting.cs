/*
 * Holds a Java Setting object for the values of the AllSettings map; the class adds no members
 * beyond the JNI lookup and the threshold overrides.
 */
using System;
using Android.Runtime;

namespace Zebra.Settings {

	/// <summary>
	/// One setting of a device.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/settings/Setting", DoNotGenerateAcw=true)]
	public class Setting : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/settings/Setting", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Setting); }
		}

		/// <summary>
		/// Protected, so code outside the class and its subclasses cannot build one directly.
		/// </summary>
		protected Setting (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
