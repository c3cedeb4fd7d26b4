/*
 * Binds an abstract Java base for connection reestablishers. It exposes three protected Java
 * fields as properties, two protected virtual methods, and an abstract ReestablishConnection that
 * BluetoothConnectionReestablisher overrides. Each property reads or writes the Java field
 * directly through a field ID resolved once, so no value is held on the managed side. Each method
 * has a handler getter and a native thunk so Java calls reach managed overrides, including those
 * of the abstract method. The JNI IDs and the class reference sit in static fields shared by every
 * instance and subclass.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='ConnectionReestablisherBase']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/ConnectionReestablisherBase", DoNotGenerateAcw=true)]
	public abstract class ConnectionReestablisherBase : global::Java.Lang.Object, global::Zebra.Communications.IConnectionReestablisher {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='ConnectionReestablisherBase']/field[@name='startTime']"
		[Register ("startTime")]
		protected long StartTime {
			// Every read goes to the Java long field startTime, so a value set from Java code is
			// seen at once. The field ID is resolved on first access and reused.
			get {
				if (startTime_jfieldId == IntPtr.Zero)
					startTime_jfieldId = JNIEnv.GetFieldID (class_ref, "startTime", "J");
				return JNIEnv.GetLongField (Handle, startTime_jfieldId);
			}
			// Writes go straight into the Java field; there is no managed copy to keep in sync.
			set {
				if (startTime_jfieldId == IntPtr.Zero)
					startTime_jfieldId = JNIEnv.GetFieldID (class_ref, "startTime", "J");
				JNIEnv.SetField (Handle, startTime_jfieldId, value);
			}
		}
		static IntPtr startTime_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='ConnectionReestablisherBase']/field[@name='thresholdTime']"
		[Register ("thresholdTime")]
		protected long ThresholdTime {
			// Uses the same lazy field-ID pattern as StartTime, for the Java long field
			// thresholdTime; the property and the Java field share one storage.
			get {
				if (thresholdTime_jfieldId == IntPtr.Zero)
					thresholdTime_jfieldId = JNIEnv.GetFieldID (class_ref, "thresholdTime", "J");
				return JNIEnv.GetLongField (Handle, thresholdTime_jfieldId);
			}
			set {
				if (thresholdTime_jfieldId == IntPtr.Zero)
					thresholdTime_jfieldId = JNIEnv.GetFieldID (class_ref, "thresholdTime", "J");
				JNIEnv.SetField (Handle, thresholdTime_jfieldId, value);
			}
		}
		static IntPtr thresholdTime_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='ConnectionReestablisherBase']/field[@name='zebraPrinterConnection']"
		[Register ("zebraPrinterConnection")]
		protected global::Zebra.Communications.IConnection ZebraPrinterConnection {
			// GetObjectField returns a new local reference. GetObject with TransferLocalRef hands
			// it to the returned wrapper, so the reference is not leaked on each read.
			get {
				if (zebraPrinterConnection_jfieldId == IntPtr.Zero)
					zebraPrinterConnection_jfieldId = JNIEnv.GetFieldID (class_ref, "zebraPrinterConnection", "Lcom/zebra/sdk/comm/Connection;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, zebraPrinterConnection_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// The managed value becomes a temporary local reference, is stored into the field, and
			// is then deleted. The Java field keeps its own reference to the object, so deleting
			// the temporary does not clear the field.
			set {
				if (zebraPrinterConnection_jfieldId == IntPtr.Zero)
					zebraPrinterConnection_jfieldId = JNIEnv.GetFieldID (class_ref, "zebraPrinterConnection", "Lcom/zebra/sdk/comm/Connection;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, zebraPrinterConnection_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		static IntPtr zebraPrinterConnection_jfieldId;

		internal static IntPtr java_class_handle;
		/// <summary>
		/// This class reference is used for every field and method ID in this type, even when the
		/// instance belongs to a subclass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/ConnectionReestablisherBase", ref java_class_handle);
			}
		}

		/// <summary>
		/// Calls made through a managed type other than this one go nonvirtually to this Java
		/// class's methods.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConnectionReestablisherBase); }
		}

		/// <summary>
		/// Wraps an existing Java object. BluetoothConnectionReestablisher chains to this
		/// constructor and passes no handle, so its own constructor creates the peer.
		/// </summary>
		protected ConnectionReestablisherBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor_Lcom_zebra_sdk_comm_Connection_J;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='ConnectionReestablisherBase']/constructor[@name='ConnectionReestablisherBase' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.comm.Connection'] and parameter[2][@type='long']]"
		[Register (".ctor", "(Lcom/zebra/sdk/comm/Connection;J)V", "")]
		protected unsafe ConnectionReestablisherBase (global::Zebra.Communications.IConnection p0, long p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early if a Java peer is already bound to this instance.
			if (Handle != IntPtr.Zero)
				return;

			// The class is abstract, so GetType() is always a subclass here. The Java type
			// registered for that subclass is created by constructor signature.
			if (GetType () != typeof (ConnectionReestablisherBase)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/comm/Connection;J)V", new JValue (p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/comm/Connection;J)V", new JValue (p0), new JValue (p1));
				return;
			}

			if (id_ctor_Lcom_zebra_sdk_comm_Connection_J == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_comm_Connection_J = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/Connection;J)V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_Connection_J, new JValue (p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_Connection_J, new JValue (p0), new JValue (p1));
		}

		static Delegate cb_timeoutCheck;
#pragma warning disable 0169
		/// <summary>
		/// Named in TimeoutCheck's Register attribute; the delegate is created once and reused.
		/// </summary>
		static Delegate GetTimeoutCheckHandler ()
		{
			if (cb_timeoutCheck == null)
				cb_timeoutCheck = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_TimeoutCheck);
			return cb_timeoutCheck;
		}

		/// <summary>
		/// Entry point for Java calls to timeoutCheck on a managed-derived peer: it finds the
		/// wrapper for the caller-owned reference and runs the managed override.
		/// </summary>
		static void n_TimeoutCheck (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Comm.Internal.ConnectionReestablisherBase __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.ConnectionReestablisherBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TimeoutCheck ();
		}
#pragma warning restore 0169

		static IntPtr id_timeoutCheck;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='ConnectionReestablisherBase']/method[@name='timeoutCheck' and count(parameter)=0]"
		[Register ("timeoutCheck", "()V", "GetTimeoutCheckHandler")]
		protected virtual unsafe void TimeoutCheck ()
		{
			if (id_timeoutCheck == IntPtr.Zero)
				id_timeoutCheck = JNIEnv.GetMethodID (class_ref, "timeoutCheck", "()V");
			try {

				// The exact type uses virtual dispatch in Java. A managed subclass gets a
				// nonvirtual call, so calling the base from an override reaches the Java code
				// rather than recursing.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_timeoutCheck);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "timeoutCheck", "()V"));
			} finally {
			}
		}

		static Delegate cb_waitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_;
#pragma warning disable 0169
		static Delegate GetWaitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_Handler ()
		{
			if (cb_waitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_ == null)
				cb_waitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WaitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_);
			return cb_waitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_;
		}

		static IntPtr n_WaitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Comm.Internal.ConnectionReestablisherBase __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.ConnectionReestablisherBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p0 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The override's string result is copied into a new Java string, and its local
			// reference is returned to the Java caller.
			IntPtr __ret = JNIEnv.NewString (__this.WaitForPrinterToComeOnlineViaSgdAndGetFwVer (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_waitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='ConnectionReestablisherBase']/method[@name='waitForPrinterToComeOnlineViaSgdAndGetFwVer' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.comm.Connection']]"
		[Register ("waitForPrinterToComeOnlineViaSgdAndGetFwVer", "(Lcom/zebra/sdk/comm/Connection;)Ljava/lang/String;", "GetWaitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_Handler")]
		protected virtual unsafe string WaitForPrinterToComeOnlineViaSgdAndGetFwVer (global::Zebra.Communications.IConnection p0)
		{
			if (id_waitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_waitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetMethodID (class_ref, "waitForPrinterToComeOnlineViaSgdAndGetFwVer", "(Lcom/zebra/sdk/comm/Connection;)Ljava/lang/String;");
			try {

				// GetString with TransferLocalRef copies the returned Java string and releases its
				// local reference. The connection argument is passed as its existing handle.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_waitForPrinterToComeOnlineViaSgdAndGetFwVer_Lcom_zebra_sdk_comm_Connection_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "waitForPrinterToComeOnlineViaSgdAndGetFwVer", "(Lcom/zebra/sdk/comm/Connection;)Ljava/lang/String;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_;
#pragma warning disable 0169
		static Delegate GetReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_Handler ()
		{
			// Built once, this delegate lets Java calls to the abstract reestablishConnection
			// reach a managed implementation.
			if (cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ == null)
				cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_);
			return cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_;
		}

		static void n_ReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_handler)
		{
			// Java calls to reestablishConnection on a managed-derived peer land here and run the
			// subclass's implementation of the abstract method; both references stay owned by the
			// Java caller.
			global::Com.Zebra.Sdk.Comm.Internal.ConnectionReestablisherBase __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.ConnectionReestablisherBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Printer.IPrinterReconnectionHandler handler = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IPrinterReconnectionHandler> (native_handler, JniHandleOwnership.DoNotTransfer);
			__this.ReestablishConnection (handler);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='ConnectionReestablisherBase']/method[@name='reestablishConnection' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.printer.PrinterReconnectionHandler']]"
		[Register ("reestablishConnection", "(Lcom/zebra/sdk/printer/PrinterReconnectionHandler;)V", "GetReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_Handler")]
		public abstract void ReestablishConnection (global::Zebra.Printer.IPrinterReconnectionHandler handler);

	}
}
