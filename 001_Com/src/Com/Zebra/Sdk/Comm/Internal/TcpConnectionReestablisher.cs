/*
 * Exposes a Java TCP printer-reconnection class and two of its nested discovery handlers to .NET
 * through JNI. Each wrapper member looks up its Java method or field ID once, caches it in a
 * static field, and then calls into the Java object behind Handle, converting strings and objects
 * to JNI references and freeing temporary local references afterwards. The n_ methods, paired with
 * the Get...Handler factories named in the Register attributes, are the entry points Java uses to
 * reach managed overrides of the virtual members. In those entry points, DoNotTransfer means Java
 * keeps ownership of the incoming references. Every call on a TcpConnectionReestablisher first
 * compares the runtime type with ThresholdType to choose between virtual and non-virtual Java
 * dispatch.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal {
	/// <summary>
	///  <para> This class is used to reestablish a Tcp connection to the printer.</para>
	/// </summary>
	/// <java-name>
	/// com/zebra/sdk/comm/internal/TcpConnectionReestablisher
	/// </java-name>
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/TcpConnectionReestablisher", DoNotGenerateAcw=true)]
	public class TcpConnectionReestablisher : global::Com.Zebra.Sdk.Comm.Internal.ConnectionReestablisherBase, global::Zebra.Communications.IConnectionReestablisher {
		/// <summary>
		/// Cached JNI class reference for the Java class. It starts as zero and is filled by
		/// FindClass on first use. The new modifier hides the base class's own cache so each
		/// wrapper type resolves its own Java class.
		/// </summary>
		internal  new static IntPtr java_class_handle;
		/// <summary>
		/// Every method and constructor uses this as the class for ID lookups and non-virtual
		/// calls, so it must name exactly the Java class in the Register attribute.
		/// </summary>
		internal  new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/TcpConnectionReestablisher", ref java_class_handle);
			}
		}
		
		/// <summary>
		/// ThresholdClass and ThresholdType tell the shared dispatch code which Java class and
		/// managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (TcpConnectionReestablisher); }
		}

		/// <summary>
		/// Used when an existing Java object needs a managed peer. The transfer value decides
		/// whether this wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected TcpConnectionReestablisher (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method ID of the Java constructor that takes a connection and a long, resolved lazily on
		/// the first exact-type construction.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_comm_Connection_J;
		[global::Android.Runtime.Register (".ctor", "(Lcom/zebra/sdk/comm/Connection;J)V", "")]
		public unsafe TcpConnectionReestablisher (global::Zebra.Communications.IConnection p0, long p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means a Java object is already attached to this peer, so
			// creating another one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// JNI signature of the constructor. It takes a Connection object and a long (J) and
			// returns void (V).
			const string __id = "(Lcom/zebra/sdk/comm/Connection;J)V";
			
			// A managed subclass has its own Java class, so the instance is created from GetType()
			// and the signature rather than from this class's cached constructor ID.
			if (GetType () != typeof (TcpConnectionReestablisher)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, new JValue (p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				// Creation has two steps. StartCreateInstance allocates the object and hands this
				// peer the local reference, and FinishCreateInstance runs the Java constructor
				// with the same arguments.
				JNIEnv.FinishCreateInstance (Handle, __id, new JValue (p0), new JValue (p1));
				return;
			}

			// The ID lookup is done once. Later exact-type constructions reuse the cached value.
			if (id_ctor_Lcom_zebra_sdk_comm_Connection_J == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_comm_Connection_J = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/Connection;J)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_Connection_J, new JValue (p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_Connection_J, new JValue (p0), new JValue (p1));
			// Keeps the managed connection wrapper reachable until the Java constructor has
			// returned, so its JNI handle stays valid for the whole call.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached delegate that lets Java call the managed ConnectionAddress getter. It is created
		/// at most once by the handler factory below.
		/// </summary>
		static Delegate cb_getConnectionAddress;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute of ConnectionAddress. It wraps
		/// n_GetConnectionAddress with JNINativeWrapper on first request and returns the cached
		/// delegate afterwards.
		/// </summary>
		static Delegate GetGetConnectionAddressHandler ()
		{
			if (cb_getConnectionAddress == null)
				cb_getConnectionAddress = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionAddress);
			return cb_getConnectionAddress;
		}

		/// <summary>
		/// Java-to-managed entry point. It finds the managed peer for native__this without taking
		/// ownership and returns the property value as a new Java string reference for Java to
		/// consume.
		/// </summary>
		static IntPtr n_GetConnectionAddress (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ConnectionAddress);
		}
#pragma warning restore 0169

		static IntPtr id_getConnectionAddress;
		/// <summary>
		/// Reads the Java getConnectionAddress result and converts the returned Java string into a
		/// managed string. GetString with TransferLocalRef frees the local reference.
		/// </summary>
		protected virtual unsafe string ConnectionAddress {
			[global::Android.Runtime.Register ("getConnectionAddress", "()Ljava/lang/String;", "GetGetConnectionAddressHandler")]
			get {
				if (id_getConnectionAddress == IntPtr.Zero)
					id_getConnectionAddress = JNIEnv.GetMethodID (class_ref, "getConnectionAddress", "()Ljava/lang/String;");
				// For an exact TcpConnectionReestablisher the call is virtual, so Java may
				// dispatch to an override. For a managed subclass, a virtual call would re-enter
				// the subclass override through the n_ callback. The non-virtual call against
				// ThresholdClass reaches this class's Java implementation, which is what a base
				// call from the override expects.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getConnectionAddress), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getConnectionAddress", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed route into ConnectionPortNumber.
		/// </summary>
		static Delegate cb_getConnectionPortNumber;
#pragma warning disable 0169
		static Delegate GetGetConnectionPortNumberHandler ()
		{
			if (cb_getConnectionPortNumber == null)
				cb_getConnectionPortNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionPortNumber);
			return cb_getConnectionPortNumber;
		}

		/// <summary>
		/// Java-to-managed entry for the port getter. It looks up the peer without taking ownership
		/// and returns the string as a new Java reference.
		/// </summary>
		static IntPtr n_GetConnectionPortNumber (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ConnectionPortNumber);
		}
#pragma warning restore 0169

		static IntPtr id_getConnectionPortNumber;
		/// <summary>
		/// The port is typed as a Java String in the signature, so it reaches managed code as text
		/// rather than as a number.
		/// </summary>
		protected virtual unsafe string ConnectionPortNumber {
			[global::Android.Runtime.Register ("getConnectionPortNumber", "()Ljava/lang/String;", "GetGetConnectionPortNumberHandler")]
			get {
				if (id_getConnectionPortNumber == IntPtr.Zero)
					id_getConnectionPortNumber = JNIEnv.GetMethodID (class_ref, "getConnectionPortNumber", "()Ljava/lang/String;");
				// Uses the same split between virtual and non-virtual dispatch as
				// ConnectionAddress. Subclasses calling base therefore reach the Java
				// implementation.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getConnectionPortNumber), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getConnectionPortNumber", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for Java calls into the managed GetNewConnection override.
		/// </summary>
		static Delegate cb_getNewConnection_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetNewConnection_Ljava_lang_String_Handler ()
		{
			if (cb_getNewConnection_Ljava_lang_String_ == null)
				cb_getNewConnection_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetNewConnection_Ljava_lang_String_);
			return cb_getNewConnection_Ljava_lang_String_;
		}

		/// <summary>
		/// Java passes the string argument without transferring it. The returned managed connection
		/// is turned into a local JNI reference that Java receives as the result.
		/// </summary>
		static IntPtr n_GetNewConnection_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetNewConnection (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_getNewConnection_Ljava_lang_String_;
		[global::Android.Runtime.Register ("getNewConnection", "(Ljava/lang/String;)Lcom/zebra/sdk/comm/Connection;", "GetGetNewConnection_Ljava_lang_String_Handler")]
		protected virtual unsafe global::Zebra.Communications.IConnection GetNewConnection (string p0)
		{
			if (id_getNewConnection_Ljava_lang_String_ == IntPtr.Zero)
				id_getNewConnection_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getNewConnection", "(Ljava/lang/String;)Lcom/zebra/sdk/comm/Connection;");
			// The string is copied into a Java string whose local reference must be released after
			// the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Zebra.Communications.IConnection __ret;
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (JNIEnv.CallObjectMethod  (Handle, id_getNewConnection_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNewConnection", "(Ljava/lang/String;)Lcom/zebra/sdk/comm/Connection;"), new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Frees the argument's local reference once either dispatch branch has returned.
			// Without this, repeated calls would build up local references in the current JNI
			// frame.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed route into GetPrinterMacAddressViaDiscovery.
		/// </summary>
		static Delegate cb_getPrinterMacAddressViaDiscovery_J;
#pragma warning disable 0169
		static Delegate GetGetPrinterMacAddressViaDiscovery_JHandler ()
		{
			if (cb_getPrinterMacAddressViaDiscovery_J == null)
				cb_getPrinterMacAddressViaDiscovery_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr>) n_GetPrinterMacAddressViaDiscovery_J);
			return cb_getPrinterMacAddressViaDiscovery_J;
		}

		/// <summary>
		/// The long argument arrives as a plain value, so only the peer needs lookup before the
		/// returned string is converted for Java.
		/// </summary>
		static IntPtr n_GetPrinterMacAddressViaDiscovery_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetPrinterMacAddressViaDiscovery (p0));
		}
#pragma warning restore 0169

		static IntPtr id_getPrinterMacAddressViaDiscovery_J;
		[global::Android.Runtime.Register ("getPrinterMacAddressViaDiscovery", "(J)Ljava/lang/String;", "GetGetPrinterMacAddressViaDiscovery_JHandler")]
		protected virtual unsafe string GetPrinterMacAddressViaDiscovery (long p0)
		{
			if (id_getPrinterMacAddressViaDiscovery_J == IntPtr.Zero)
				id_getPrinterMacAddressViaDiscovery_J = JNIEnv.GetMethodID (class_ref, "getPrinterMacAddressViaDiscovery", "(J)Ljava/lang/String;");
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getPrinterMacAddressViaDiscovery_J, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPrinterMacAddressViaDiscovery", "(J)Ljava/lang/String;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for Java calls into the managed GetUpdatedFwVersion override.
		/// </summary>
		static Delegate cb_getUpdatedFwVersion_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetUpdatedFwVersion_Ljava_lang_String_Handler ()
		{
			if (cb_getUpdatedFwVersion_Ljava_lang_String_ == null)
				cb_getUpdatedFwVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetUpdatedFwVersion_Ljava_lang_String_);
			return cb_getUpdatedFwVersion_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the incoming Java string without taking ownership, calls the managed method,
		/// and returns its result as a new Java string.
		/// </summary>
		static IntPtr n_GetUpdatedFwVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetUpdatedFwVersion (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_getUpdatedFwVersion_Ljava_lang_String_;
		[global::Android.Runtime.Register ("getUpdatedFwVersion", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetUpdatedFwVersion_Ljava_lang_String_Handler")]
		protected virtual unsafe string GetUpdatedFwVersion (string p0)
		{
			if (id_getUpdatedFwVersion_Ljava_lang_String_ == IntPtr.Zero)
				id_getUpdatedFwVersion_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getUpdatedFwVersion", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getUpdatedFwVersion_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getUpdatedFwVersion", "(Ljava/lang/String;)Ljava/lang/String;"), new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Releases the argument's local reference after the call, whichever dispatch branch
			// ran.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed route into ReestablishConnection. It is an Action
		/// because the Java method returns void.
		/// </summary>
		static Delegate cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_;
#pragma warning disable 0169
		static Delegate GetReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_Handler ()
		{
			if (cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ == null)
				cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_);
			return cb_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_;
		}

		/// <summary>
		/// Wraps the incoming handler reference as a managed IPrinterReconnectionHandler without
		/// taking ownership, then invokes the managed override.
		/// </summary>
		static void n_ReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Printer.IPrinterReconnectionHandler p0 = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IPrinterReconnectionHandler> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReestablishConnection (p0);
		}
#pragma warning restore 0169

		static IntPtr id_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_;
		[global::Android.Runtime.Register ("reestablishConnection", "(Lcom/zebra/sdk/printer/PrinterReconnectionHandler;)V", "GetReestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_Handler")]
		public override unsafe void ReestablishConnection (global::Zebra.Printer.IPrinterReconnectionHandler p0)
		{
			if (id_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ == IntPtr.Zero)
				id_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_ = JNIEnv.GetMethodID (class_ref, "reestablishConnection", "(Lcom/zebra/sdk/printer/PrinterReconnectionHandler;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_reestablishConnection_Lcom_zebra_sdk_printer_PrinterReconnectionHandler_, new JValue (p0));
			else {
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "reestablishConnection", "(Lcom/zebra/sdk/printer/PrinterReconnectionHandler;)V"), new JValue (p0));
				// Keeps the managed handler wrapper alive until the non-virtual Java call has
				// finished.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for Java calls into the managed WaitForConnectionToSucceed override.
		/// </summary>
		static Delegate cb_waitForConnectionToSucceed_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetWaitForConnectionToSucceed_Ljava_lang_String_Handler ()
		{
			if (cb_waitForConnectionToSucceed_Ljava_lang_String_ == null)
				cb_waitForConnectionToSucceed_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_WaitForConnectionToSucceed_Ljava_lang_String_);
			return cb_waitForConnectionToSucceed_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string argument without taking ownership and runs the managed method.
		/// Nothing is returned to Java.
		/// </summary>
		static void n_WaitForConnectionToSucceed_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.WaitForConnectionToSucceed (p0);
		}
#pragma warning restore 0169

		static IntPtr id_waitForConnectionToSucceed_Ljava_lang_String_;
		[global::Android.Runtime.Register ("waitForConnectionToSucceed", "(Ljava/lang/String;)V", "GetWaitForConnectionToSucceed_Ljava_lang_String_Handler")]
		protected virtual unsafe void WaitForConnectionToSucceed (string p0)
		{
			if (id_waitForConnectionToSucceed_Ljava_lang_String_ == IntPtr.Zero)
				id_waitForConnectionToSucceed_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "waitForConnectionToSucceed", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_waitForConnectionToSucceed_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "waitForConnectionToSucceed", "(Ljava/lang/String;)V"), new JValue (native_p0));
			// Releases the argument's local reference created above.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for Java calls into the managed
		/// WaitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery override.
		/// </summary>
		static Delegate cb_waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetWaitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_Handler ()
		{
			if (cb_waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_ == null)
				cb_waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WaitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_);
			return cb_waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point from Java. It converts the string argument, calls the managed method, and
		/// returns its string result as a new Java reference.
		/// </summary>
		static IntPtr n_WaitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.WaitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_;
		[global::Android.Runtime.Register ("waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery", "(Ljava/lang/String;)Ljava/lang/String;", "GetWaitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_Handler")]
		protected virtual unsafe string WaitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery (string p0)
		{
			if (id_waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_ == IntPtr.Zero)
				id_waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "waitForPrinterToComeOnlineViaSnmpAndSubnetDiscovery", "(Ljava/lang/String;)Ljava/lang/String;"), new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Frees the argument's local reference before returning the converted result.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
		
		/// <summary>
		///  <para> An implementation of a DiscoveryHandler used to do a discovery on an entire subnet to see if a printer has come back online.</para>
		/// </summary>
		/// <java-name>
		/// com/zebra/sdk/comm/internal/TcpConnectionReestablisher$FullSubnetDiscoveryHandler
		/// </java-name>
		[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/TcpConnectionReestablisher$FullSubnetDiscoveryHandler", DoNotGenerateAcw=true)]
		public sealed class FullSubnetDiscoveryHandler : global::Java.Lang.Object, global::Zebra.Printer.Discovery.IDiscoveryHandler {

			/// <summary>
			/// Class reference cache for the nested Java class. Its JNI name uses $ to join the
			/// outer and inner class names.
			/// </summary>
			internal  new static IntPtr java_class_handle;
			internal  new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/TcpConnectionReestablisher$FullSubnetDiscoveryHandler", ref java_class_handle);
				}
			}
			
			/// <summary>
			/// Used by the dispatch plumbing inherited from Java.Lang.Object. This class's own
			/// methods below always call virtually.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (FullSubnetDiscoveryHandler); }
			}

			/// <summary>
			/// Wraps an existing Java handler object. It is internal, so only code in this assembly
			/// can attach a wrapper this way.
			/// </summary>
			internal FullSubnetDiscoveryHandler (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Field ID of the Java address field, resolved on the first get or set.
			/// </summary>
			static IntPtr address_jfieldId;

			[global::Android.Runtime.Register ("address")]
			public unsafe string Address {
				// Reads the Java String field directly, without a method call. The local reference
				// returned by GetObjectField is freed by GetString.
				get {
					if (address_jfieldId == IntPtr.Zero)
						address_jfieldId = JNIEnv.GetFieldID (class_ref, "address", "Ljava/lang/String;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, address_jfieldId);
					return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
				}
				// Writes a new Java string into the field. The field keeps its own reference to
				// the object, so the temporary local reference can be deleted right after
				// SetField.
				set {
					if (address_jfieldId == IntPtr.Zero)
						address_jfieldId = JNIEnv.GetFieldID (class_ref, "address", "Ljava/lang/String;");
					IntPtr native_value = JNIEnv.NewString (value);
					JNIEnv.SetField (Handle, address_jfieldId, native_value);
					JNIEnv.DeleteLocalRef (native_value);
					 
				}
			}

			/// <summary>
			/// Field ID for isFinished. Its JNI type Z is boolean, so it is read and written as a
			/// primitive with no references to free.
			/// </summary>
			static IntPtr isFinished_jfieldId;

			[global::Android.Runtime.Register ("isFinished")]
			public unsafe bool IsFinished {
				// Reads the Java boolean field directly from the object behind Handle.
				get {
					if (isFinished_jfieldId == IntPtr.Zero)
						isFinished_jfieldId = JNIEnv.GetFieldID (class_ref, "isFinished", "Z");
					return JNIEnv.GetBooleanField (Handle, isFinished_jfieldId);
				}
				// Writes the Java boolean field directly, bypassing any Java method.
				set {
					if (isFinished_jfieldId == IntPtr.Zero)
						isFinished_jfieldId = JNIEnv.GetFieldID (class_ref, "isFinished", "Z");
					JNIEnv.SetField (Handle, isFinished_jfieldId, value);
				}
			}

			/// <summary>
			/// Method ID of the Java constructor that takes the outer reestablisher and a string,
			/// resolved once.
			/// </summary>
			static IntPtr id_ctor_Lcom_zebra_sdk_comm_internal_TcpConnectionReestablisher_Ljava_lang_String_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='TcpConnectionReestablisher.FullSubnetDiscoveryHandler']/constructor[@name='TcpConnectionReestablisher.FullSubnetDiscoveryHandler' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.comm.internal.TcpConnectionReestablisher'] and parameter[2][@type='java.lang.String']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/zebra/sdk/comm/internal/TcpConnectionReestablisher;Ljava/lang/String;)V", "")]
			public unsafe FullSubnetDiscoveryHandler (global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher __self, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle that is already set means a Java object exists for this peer, so
				// nothing is created.
				if (Handle != IntPtr.Zero)
					return;

				// The string argument is converted before either creation path, and each path
				// deletes it before returning.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				// Builds the signature from the declaring type's JNI name. For this class it
				// resolves to the same signature as the Register attribute, with the outer class
				// as the first parameter and a String as the second, as a non-static Java inner
				// class constructor expects.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";Ljava/lang/String;)V";
				
				// Branch for a runtime type other than FullSubnetDiscoveryHandler. It creates the
				// Java object by type and signature instead of by the cached ID.
				if (GetType () != typeof (FullSubnetDiscoveryHandler)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), __id, new JValue (__self), new JValue (native_p1)),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, __id, new JValue (__self), new JValue (native_p1));
					JNIEnv.DeleteLocalRef (native_p1);
					return;
				}

				// Caches the constructor ID on first use for later constructions.
				if (id_ctor_Lcom_zebra_sdk_comm_internal_TcpConnectionReestablisher_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Lcom_zebra_sdk_comm_internal_TcpConnectionReestablisher_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/internal/TcpConnectionReestablisher;Ljava/lang/String;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_TcpConnectionReestablisher_Ljava_lang_String_, new JValue (__self), new JValue (native_p1)),
						JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the allocated object, passing the outer
				// reestablisher as the enclosing instance.
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_TcpConnectionReestablisher_Ljava_lang_String_, new JValue (__self), new JValue (native_p1));
				// Releases the string's local reference. The Java object now holds whatever it
				// kept from the argument.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the outer reestablisher's managed wrapper reachable until the Java
				// constructor has finished using its handle.
				GC.KeepAlive (__self);
			}

			/// <summary>
			/// The empty connector in the Register attribute means Java has no route back into
			/// managed code for this method. The call is always virtual on the Java object.
			/// </summary>
			static IntPtr id_discoveryError_Ljava_lang_String_;
			[global::Android.Runtime.Register ("discoveryError", "(Ljava/lang/String;)V", "")]
			public unsafe void DiscoveryError (string p0)
			{
				if (id_discoveryError_Ljava_lang_String_ == IntPtr.Zero)
					id_discoveryError_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "discoveryError", "(Ljava/lang/String;)V");
				// The message string is turned into a local reference for the duration of the call
				// and deleted afterwards.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JNIEnv.CallVoidMethod (Handle, id_discoveryError_Ljava_lang_String_, new JValue (native_p0));
				JNIEnv.DeleteLocalRef (native_p0);
			}

			/// <summary>
			/// Calls Java discoveryFinished with no arguments, caching the method ID on first use.
			/// </summary>
			static IntPtr id_discoveryFinished;
			[global::Android.Runtime.Register ("discoveryFinished", "()V", "")]
			public unsafe void DiscoveryFinished ()
			{
				if (id_discoveryFinished == IntPtr.Zero)
					id_discoveryFinished = JNIEnv.GetMethodID (class_ref, "discoveryFinished", "()V");
				JNIEnv.CallVoidMethod (Handle, id_discoveryFinished);
			}

			/// <summary>
			/// Forwards a discovered printer to the Java handler. The printer wrapper's handle is
			/// passed as the argument.
			/// </summary>
			static IntPtr id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_;
			[global::Android.Runtime.Register ("foundPrinter", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V", "")]
			public unsafe void FoundPrinter (global::Zebra.Printer.Discovery.DiscoveredPrinter p0)
			{
				if (id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ == IntPtr.Zero)
					id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ = JNIEnv.GetMethodID (class_ref, "foundPrinter", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V");
				JNIEnv.CallVoidMethod (Handle, id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_, new JValue (p0));
				// Keeps the printer wrapper alive until the Java call returns, so its handle
				// cannot be released mid-call.
				GC.KeepAlive (p0);
			}
		}

		
		/// <summary>
		///  <para> An implementation of a DiscoveryHandler that is used to either do a Snmp or Subnet discovery to capture the MacAddress of a printer. </para>
		/// </summary>
		/// <java-name>
		/// com/zebra/sdk/comm/internal/TcpConnectionReestablisher$SinglePrinterDiscoveryHandler
		/// </java-name>
		[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/TcpConnectionReestablisher$SinglePrinterDiscoveryHandler", DoNotGenerateAcw=true)]
		public sealed class SinglePrinterDiscoveryHandler : global::Java.Lang.Object, global::Zebra.Printer.Discovery.IDiscoveryHandler {

			/// <summary>
			/// Class reference cache for the SinglePrinterDiscoveryHandler nested Java class,
			/// filled on first access.
			/// </summary>
			internal  new static IntPtr java_class_handle;
			internal  new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/TcpConnectionReestablisher$SinglePrinterDiscoveryHandler", ref java_class_handle);
				}
			}
			
			/// <summary>
			/// Reports this wrapper's Java class and managed type to the inherited Java.Lang.Object
			/// plumbing.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (SinglePrinterDiscoveryHandler); }
			}

			/// <summary>
			/// The only constructor here. It attaches a managed wrapper to an existing Java handler
			/// reference rather than creating a new Java object.
			/// </summary>
			internal SinglePrinterDiscoveryHandler (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Field ID for this class's own isFinished field. It is separate from
			/// FullSubnetDiscoveryHandler's cache because field IDs belong to a class.
			/// </summary>
			static IntPtr isFinished_jfieldId;

			[global::Android.Runtime.Register ("isFinished")]
			public unsafe bool IsFinished {
				// Reads the Java boolean field directly.
				get {
					if (isFinished_jfieldId == IntPtr.Zero)
						isFinished_jfieldId = JNIEnv.GetFieldID (class_ref, "isFinished", "Z");
					return JNIEnv.GetBooleanField (Handle, isFinished_jfieldId);
				}
				// Sets the Java boolean field directly. As a primitive it needs no reference
				// cleanup.
				set {
					if (isFinished_jfieldId == IntPtr.Zero)
						isFinished_jfieldId = JNIEnv.GetFieldID (class_ref, "isFinished", "Z");
					JNIEnv.SetField (Handle, isFinished_jfieldId, value);
				}
			}

			/// <summary>
			/// Field ID for the Java printer field, of type DiscoveredPrinter.
			/// </summary>
			static IntPtr printer_jfieldId;

			[global::Android.Runtime.Register ("printer")]
			public unsafe global::Zebra.Printer.Discovery.DiscoveredPrinter Printer {
				// Reads the object field and wraps it as a managed DiscoveredPrinter, taking over
				// the local reference. A null Java field yields a null wrapper.
				get {
					if (printer_jfieldId == IntPtr.Zero)
						printer_jfieldId = JNIEnv.GetFieldID (class_ref, "printer", "Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, printer_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Zebra.Printer.Discovery.DiscoveredPrinter> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				// Stores a printer object into the Java field. ToLocalJniHandle gives a local
				// reference that is deleted once the field holds its own reference.
				set {
					if (printer_jfieldId == IntPtr.Zero)
						printer_jfieldId = JNIEnv.GetFieldID (class_ref, "printer", "Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;");
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetField (Handle, printer_jfieldId, native_value);
					JNIEnv.DeleteLocalRef (native_value);
					 
				}
			}

			/// <summary>
			/// Forwards an error message string to Java discoveryError. The string's local
			/// reference is freed after the call.
			/// </summary>
			static IntPtr id_discoveryError_Ljava_lang_String_;
			[global::Android.Runtime.Register ("discoveryError", "(Ljava/lang/String;)V", "")]
			public unsafe void DiscoveryError (string p0)
			{
				if (id_discoveryError_Ljava_lang_String_ == IntPtr.Zero)
					id_discoveryError_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "discoveryError", "(Ljava/lang/String;)V");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JNIEnv.CallVoidMethod (Handle, id_discoveryError_Ljava_lang_String_, new JValue (native_p0));
				JNIEnv.DeleteLocalRef (native_p0);
			}

			/// <summary>
			/// Signals the end of discovery to the Java handler through discoveryFinished.
			/// </summary>
			static IntPtr id_discoveryFinished;
			[global::Android.Runtime.Register ("discoveryFinished", "()V", "")]
			public unsafe void DiscoveryFinished ()
			{
				if (id_discoveryFinished == IntPtr.Zero)
					id_discoveryFinished = JNIEnv.GetMethodID (class_ref, "discoveryFinished", "()V");
				JNIEnv.CallVoidMethod (Handle, id_discoveryFinished);
			}

			/// <summary>
			/// Passes a discovered printer to Java foundPrinter and keeps the argument wrapper
			/// alive until the call returns.
			/// </summary>
			static IntPtr id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_;
			[global::Android.Runtime.Register ("foundPrinter", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V", "")]
			public unsafe void FoundPrinter (global::Zebra.Printer.Discovery.DiscoveredPrinter p0)
			{
				if (id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ == IntPtr.Zero)
					id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ = JNIEnv.GetMethodID (class_ref, "foundPrinter", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V");
				JNIEnv.CallVoidMethod (Handle, id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_, new JValue (p0));
				GC.KeepAlive (p0);
			}
		}
	}
}
#pragma warning restore 1591
