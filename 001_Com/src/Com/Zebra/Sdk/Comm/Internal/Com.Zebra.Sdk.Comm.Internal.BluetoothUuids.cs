/*
 * Exposes two Bluetooth channel identifier strings as C# constants that mirror fields of a Java
 * class, and wraps that Java class so it can be created from .NET through JNI. Because the values
 * are compile-time constants, reading them never calls into Java.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal {
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/BluetoothUuids", DoNotGenerateAcw=true)]
	public class BluetoothUuids : global::Java.Lang.Object {
		[global::Android.Runtime.Register ("PRINTING_CHANNEL_ID")]
		public const string PrintingChannelId = @"00001101-0000-1000-8000-00805F9B34FB";
		[global::Android.Runtime.Register ("STATUS_CHANNEL_ID")]
		public const string StatusChannelId = @"AEB33570-0B7B-11E3-8FFD-0800200C9A66";
		/// <summary>
		/// Holds the Java class reference; FindClass fills it on first use and returns the cached
		/// value on later calls.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass (@"com/zebra/sdk/comm/internal/BluetoothUuids", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BluetoothUuids); }
		}

		protected BluetoothUuids (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public BluetoothUuids () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already present when the object came through the activation constructor,
			// so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// A managed subclass needs its own Java peer type, so creation goes by the runtime
				// type and skips the cached constructor ID.
				if (GetType () != typeof (BluetoothUuids)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// The constructor method ID is looked up once and then reused from this static
				// field.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}
	}
}
