/*
 * Wraps a Java reestablisher class so managed code can build one from an IConnection and a long,
 * and ask it to reestablish a connection through a reconnection handler. The constructor creates
 * the Java peer and stores its handle. ReestablishConnection then forwards to the Java method
 * through JNI. A handler getter and a native thunk let Java calls reach a managed subclass's
 * override. The class reference and the method IDs are looked up once and kept in static fields
 * shared by all instances.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='BluetoothConnectionReestablisher']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/BluetoothConnectionReestablisher", DoNotGenerateAcw=true)]
	public class BluetoothConnectionReestablisher : global::Com.Zebra.Sdk.Comm.Internal.ConnectionReestablisherBase, global::Zebra.Communications.IConnectionReestablisher {

		internal new static IntPtr java_class_handle;
		/// <summary>
		/// The new modifier hides the base class's reference, so this type resolves its IDs against
		/// its own Java class. FindClass fills java_class_handle on first use and returns the
		/// cached reference afterwards.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/BluetoothConnectionReestablisher", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let each call tell whether the instance is exactly this
		/// managed type. If it is a managed subclass, calls go nonvirtually to this Java class's
		/// code instead of dispatching back into the managed override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BluetoothConnectionReestablisher); }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer says whether the wrapper
		/// takes over the given reference.
		/// </summary>
		protected BluetoothConnectionReestablisher (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor_Lcom_zebra_sdk_comm_Connection_J;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='BluetoothConnectionReestablisher']/constructor[@name='BluetoothConnectionReestablisher' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.comm.Connection'] and parameter[2][@type='long']]"
		[Register (".ctor", "(Lcom/zebra/sdk/comm/Connection;J)V", "")]
		public unsafe BluetoothConnectionReestablisher (global::Zebra.Communications.IConnection p0, long p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java peer is bound, so construction stops here
			// rather than creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a managed subclass, the Java type registered for that subclass is
				// instantiated by constructor signature, so its Java side can route overridden
				// methods back to managed code.
				if (GetType () != typeof (BluetoothConnectionReestablisher)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/comm/Connection;J)V", new JValue (p0), new JValue (p1)),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/comm/Connection;J)V", new JValue (p0), new JValue (p1));
					return;
				}

				// For the exact type, the constructor ID is cached on first use.
				// StartCreateInstance allocates the object and FinishCreateInstance runs the
				// constructor with the same arguments.
				if (id_ctor_Lcom_zebra_sdk_comm_Connection_J == IntPtr.Zero)
					id_ctor_Lcom_zebra_sdk_comm_Connection_J = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/Connection;J)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_Connection_J, new JValue (p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_Connection_J, new JValue (p0), new JValue (p1));
			} finally {
				// Keeps the managed connection wrapper reachable until the JNI calls that used its
				// handle have finished.
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of ReestablishConnection. The delegate is built once and
		/// then reused.
		/// </summary>
		static Delegate GetReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_Handler ()
		{
			if (cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ == null)
				cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_);
			return cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_;
		}

		static void n_ReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both references belong to the Java caller, hence DoNotTransfer; the call then runs
			// the managed ReestablishConnection.
			global::Com.Zebra.Sdk.Comm.Internal.BluetoothConnectionReestablisher __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.BluetoothConnectionReestablisher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Printer.IPrinterReconnectionHandler p0 = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IPrinterReconnectionHandler> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReestablishConnection (p0);
		}
#pragma warning restore 0169

		static IntPtr id_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='BluetoothConnectionReestablisher']/method[@name='reestablishConnection' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.printer.PrinterReconnectionHandler']]"
		[Register ("reestablishConnection", "(Lcom/zebra/sdk/printer/PrinterReconnectionHandler;)V", "GetReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_Handler")]
		public override unsafe void ReestablishConnection (global::Zebra.Printer.IPrinterReconnectionHandler p0)
		{
			if (id_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ == IntPtr.Zero)
				id_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ = JNIEnv.GetMethodID (class_ref, "reestablishConnection", "(Lcom/zebra/sdk/printer/PrinterReconnectionHandler;)V");
			try {

				// When the instance is exactly this type, the call is virtual. Otherwise it is a
				// nonvirtual call to this class's Java method, whose ID is looked up on every such
				// call rather than cached.
				if (GetType () == ThresholdType)
					  JNIEnv.CallVoidMethod  (Handle, id_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_, new JValue (p0));
				else
					  JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "reestablishConnection", "(Lcom/zebra/sdk/printer/PrinterReconnectionHandler;)V"), new JValue (p0));
			} finally {
				// Keeps the handler wrapper alive until the Java call returns.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
