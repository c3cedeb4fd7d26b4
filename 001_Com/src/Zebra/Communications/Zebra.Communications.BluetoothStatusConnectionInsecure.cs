/*
 * Binds the Java class com/zebra/sdk/comm/BluetoothStatusConnectionInsecure as a managed subclass
 * of BluetoothStatusConnection. It declares only class lookup, threshold overrides and
 * constructors; the getters are inherited. Each constructor calls the base handle-wrapping
 * constructor with a zero handle, so the base creates no Java object and this class creates the
 * Insecure Java object itself. Because ThresholdType is overridden here, the inherited getters
 * treat this exact type as the bound type and make virtual Java calls for it.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnectionInsecure']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/BluetoothStatusConnectionInsecure", DoNotGenerateAcw=true)]
	public class BluetoothStatusConnectionInsecure : global::Zebra.Communications.BluetoothStatusConnection {

		/// <summary>
		/// Declared new so FindClass resolves the Insecure Java class and not the base class's
		/// cached one.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/BluetoothStatusConnectionInsecure", ref java_class_handle);
			}
		}

		/// <summary>
		/// These overrides make the inherited getters compare against this type. A managed subclass
		/// of it then gets nonvirtual calls on the Insecure Java class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BluetoothStatusConnectionInsecure); }
		}

		/// <summary>
		/// Wraps an existing Java handle by passing it straight to the base wrapper constructor.
		/// </summary>
		protected BluetoothStatusConnectionInsecure (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer) {}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnectionInsecure']/constructor[@name='BluetoothStatusConnectionInsecure' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.comm.internal.ConnectionInfo']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", "")]
		protected BluetoothStatusConnectionInsecure (global::Com.Zebra.Sdk.Comm.Internal.ConnectionInfo p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java peer already attached means the object exists, so nothing more is created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass goes through its own Java type found from GetType(). The exact
			// type uses the cached constructor ID below.
			if (GetType () != typeof (BluetoothStatusConnectionInsecure)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", new JValue (p0));
				return;
			}

			if (id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_ == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_, new JValue (p0));
			// Keeps p0 reachable until the Java constructor has finished using its handle.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Separate from the base class's field of the same name, because this ID belongs to the
		/// Insecure class's constructor.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnectionInsecure']/constructor[@name='BluetoothStatusConnectionInsecure' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public BluetoothStatusConnectionInsecure (string macAddress) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The Java string is needed by both branches and is deleted in each after
			// FinishCreateInstance.
			IntPtr native_macAddress = JNIEnv.NewString (macAddress);
			if (GetType () != typeof (BluetoothStatusConnectionInsecure)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_macAddress)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_macAddress));
				JNIEnv.DeleteLocalRef (native_macAddress);
				return;
			}

			// Resolved against the Insecure class on first use and reused by later instances.
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_macAddress)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_macAddress));
			JNIEnv.DeleteLocalRef (native_macAddress);
		}

		static IntPtr id_ctor_Ljava_lang_String_;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnectionInsecure']/constructor[@name='BluetoothStatusConnectionInsecure' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;II)V", "")]
		public BluetoothStatusConnectionInsecure (string macAddress, int maxTimeoutForRead, int timeToWaitForMoreData) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The two timeout ints are passed by value; only the MAC string's local reference
			// needs freeing.
			IntPtr native_macAddress = JNIEnv.NewString (macAddress);
			if (GetType () != typeof (BluetoothStatusConnectionInsecure)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;II)V", new JValue (native_macAddress), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;II)V", new JValue (native_macAddress), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
				JNIEnv.DeleteLocalRef (native_macAddress);
				return;
			}

			// Cached once, like the other constructor IDs in this class.
			if (id_ctor_Ljava_lang_String_II == IntPtr.Zero)
				id_ctor_Ljava_lang_String_II = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;II)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_II, new JValue (native_macAddress), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_II, new JValue (native_macAddress), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
			JNIEnv.DeleteLocalRef (native_macAddress);
		}

		static IntPtr id_ctor_Ljava_lang_String_II;
	}
}
