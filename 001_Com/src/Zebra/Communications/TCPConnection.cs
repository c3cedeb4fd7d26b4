/*
 * Wraps a Java TCP connection class for managed code through JNI. Each constructor creates the
 * matching Java object and binds it to this wrapper, and each property getter calls the Java
 * getter through a cached method ID. The static cb_/n_ pairs work the other way, letting Java call
 * managed overrides of the same getters through the handler names given in each Register
 * attribute. ThresholdClass and ThresholdType together decide whether a getter makes an ordinary
 * virtual call or a nonvirtual call into this class's own Java code. The class handle and method
 * IDs are looked up on first use and reused afterwards.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpConnection']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/TcpConnection", DoNotGenerateAcw=true)]
	public class TcpConnection : global::Zebra.Communications.ConnectionA, global::Zebra.Communications.IIpAddressable
	{
		/// <summary>The default tcp port used when printing with <see cref="Zebra.Communications.PrintMode.Cpcl" />.</summary>
		[global::Android.Runtime.RegisterAttribute ("DEFAULT_CPCL_TCP_PORT")]
		public new const int DefaultCpclTcpPort = (int) 6101;
		/// <summary>The default tcp port used when printing with <see cref="Zebra.Communications.PrintMode.Zpl" />.</summary>
		[global::Android.Runtime.RegisterAttribute ("DEFAULT_ZPL_TCP_PORT")]
		public new const int DefaultZplTcpPort = (int) 9100;
		/// <summary>
		/// Holds the Java class reference that FindClass fills on the first read of class_ref. The
		/// new modifier hides the base's field, so this class keeps its own lookup.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/TcpConnection", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, marks which level of the hierarchy these getters bind to; a
		/// derived wrapper overrides both with its own class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (TcpConnection); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference.
		/// </summary>
		protected TcpConnection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Holds the Java constructor ID for the (String, int, int, int) signature, resolved the
		/// first time an exact TcpConnection is built.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_III;
// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpConnection']/constructor[@name='TcpConnection' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;III)V", "")]
		public unsafe TcpConnection (string address, int port, int maxTimeoutForRead, int timeToWaitForMoreData) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this wrapper, so creating
			// another would leave two Java objects behind one managed peer.
			if (Handle != IntPtr.Zero)
				return;

			// Turns the managed address into a Java string local reference, which is passed as the
			// first argument and released after the constructor runs.
			IntPtr native_address = JNIEnv.NewString (address);
			// For a managed subclass, the object is created from the subclass's own Java type,
			// found through GetType(), so Java calls can reach the subclass's overrides; the
			// signature string selects the constructor.
			if (GetType () != typeof (TcpConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;III)V", new JValue (native_address), new JValue (port), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
						JniHandleOwnership.TransferLocalRef);
				// SetHandle binds the allocated Java object to this wrapper before
				// FinishCreateInstance runs the Java constructor with the same four arguments.
				// Because of this order, any call back into managed code during construction finds
				// this instance.
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;III)V", new JValue (native_address), new JValue (port), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
				// Releases the string here because the early return skips the release at the end
				// of the constructor.
				JNIEnv.DeleteLocalRef (native_address);
				return;
			}
			// For an exact TcpConnection, the constructor ID is resolved on class_ref once and
			// reused by later constructions.
			if (id_ctor_Ljava_lang_String_III == IntPtr.Zero)
				id_ctor_Ljava_lang_String_III = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;III)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_III, new JValue (native_address), new JValue (port), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
					JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the handle that SetHandle has just bound, using the
			// cached constructor ID.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_III, new JValue (native_address), new JValue (port), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
			JNIEnv.DeleteLocalRef (native_address);
		}

		static IntPtr id_ctor_Ljava_lang_String_I;
// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpConnection']/constructor[@name='TcpConnection' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;I)V", "")]
		public unsafe TcpConnection (string address, int port) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_address = JNIEnv.NewString (address);
			if (GetType () != typeof (TcpConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;I)V", new JValue (native_address), new JValue (port)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;I)V", new JValue (native_address), new JValue (port));
				JNIEnv.DeleteLocalRef (native_address);
				return;
			}
			// Follows the four-argument path above with only the address and port; the first
			// construction caches this ID.
			if (id_ctor_Ljava_lang_String_I == IntPtr.Zero)
				id_ctor_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;I)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_I, new JValue (native_address), new JValue (port)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_I, new JValue (native_address), new JValue (port));
			JNIEnv.DeleteLocalRef (native_address);
		}

		static IntPtr id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpConnection']/constructor[@name='TcpConnection' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.comm.internal.ConnectionInfo']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", "")]
		protected unsafe TcpConnection (global::Com.Zebra.Sdk.Comm.Internal.ConnectionInfo p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (TcpConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", new JValue (p0));
				return;
			}
			// This constructor takes p0 as an object argument, so no string is created and nothing
			// needs deleting.
			if (id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_ == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_, new JValue (p0));
			// Keeps p0 reachable until FinishCreateInstance has passed its Java object across, so
			// the garbage collector cannot release it during the call.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Stores the delegate that GetGetAddressHandler creates on its first call; Java reaches
		/// n_GetAddress through it when getAddress is called on an object backed by a managed
		/// subclass.
		/// </summary>
		static Delegate cb_getAddress;
#pragma warning disable 0169
		static Delegate GetGetAddressHandler ()
		{
			if (cb_getAddress == null)
				cb_getAddress = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAddress);
			return cb_getAddress;
		}

		/// <summary>
		/// Entry point from Java. It finds the managed wrapper for the Java this without taking
		/// ownership of the reference, reads the virtual Address so a managed override is honored,
		/// and returns the result as a new Java string.
		/// </summary>
		static IntPtr n_GetAddress (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.TcpConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.TcpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Address);
		}
#pragma warning restore 0169

		static IntPtr id_getAddress;
		public virtual unsafe string Address {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpConnection']/method[@name='getAddress' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getAddress", "()Ljava/lang/String;", "GetGetAddressHandler")]
			get {
				if (id_getAddress == IntPtr.Zero)
					id_getAddress = JNIEnv.GetMethodID (class_ref, "getAddress", "()Ljava/lang/String;");
				// An exact TcpConnection makes an ordinary virtual Java call. A managed subclass
				// instead calls this class's Java getAddress nonvirtually, looking up the ID on
				// each call, because a virtual call would come back through n_GetAddress and a
				// managed override that calls base.Address would call itself again. GetString
				// converts the result and releases its local reference.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getAddress), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAddress", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getConnectionBuilderPrefix;
#pragma warning disable 0169
		static Delegate GetGetConnectionBuilderPrefixHandler ()
		{
			if (cb_getConnectionBuilderPrefix == null)
				cb_getConnectionBuilderPrefix = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionBuilderPrefix);
			return cb_getConnectionBuilderPrefix;
		}

		static IntPtr n_GetConnectionBuilderPrefix (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.TcpConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.TcpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ConnectionBuilderPrefix);
		}
#pragma warning restore 0169

		static IntPtr id_getConnectionBuilderPrefix;
		/// <summary>
		/// Uses the same binding as Address: a virtual call through the cached ID for an exact
		/// type, and a nonvirtual call otherwise. Because it is protected, only subclasses read it
		/// from managed code.
		/// </summary>
		protected virtual unsafe string ConnectionBuilderPrefix {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpConnection']/method[@name='getConnectionBuilderPrefix' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getConnectionBuilderPrefix", "()Ljava/lang/String;", "GetGetConnectionBuilderPrefixHandler")]
			get {
				if (id_getConnectionBuilderPrefix == IntPtr.Zero)
					id_getConnectionBuilderPrefix = JNIEnv.GetMethodID (class_ref, "getConnectionBuilderPrefix", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getConnectionBuilderPrefix), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getConnectionBuilderPrefix", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getDefaultPort;
#pragma warning disable 0169
		static Delegate GetGetDefaultPortHandler ()
		{
			if (cb_getDefaultPort == null)
				cb_getDefaultPort = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDefaultPort);
			return cb_getDefaultPort;
		}

		static int n_GetDefaultPort (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.TcpConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.TcpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int result goes straight back to Java with no string conversion.
			return __this.DefaultPort;
		}
#pragma warning restore 0169

		static IntPtr id_getDefaultPort;
		protected virtual unsafe int DefaultPort {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpConnection']/method[@name='getDefaultPort' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDefaultPort", "()I", "GetGetDefaultPortHandler")]
			get {
				if (id_getDefaultPort == IntPtr.Zero)
					id_getDefaultPort = JNIEnv.GetMethodID (class_ref, "getDefaultPort", "()I");
				// CallIntMethod returns a primitive, so no local reference is created and nothing
				// needs releasing.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getDefaultPort);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDefaultPort", "()I"));
			}
		}

		static Delegate cb_getPortNumber;
#pragma warning disable 0169
		static Delegate GetGetPortNumberHandler ()
		{
			if (cb_getPortNumber == null)
				cb_getPortNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPortNumber);
			return cb_getPortNumber;
		}

		static IntPtr n_GetPortNumber (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.TcpConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.TcpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PortNumber);
		}
#pragma warning restore 0169

		static IntPtr id_getPortNumber;
		/// <summary>
		/// The Java getter returns the port as a string, not an int, so callers that need a number
		/// must parse it.
		/// </summary>
		public virtual unsafe string PortNumber {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpConnection']/method[@name='getPortNumber' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getPortNumber", "()Ljava/lang/String;", "GetGetPortNumberHandler")]
			get {
				if (id_getPortNumber == IntPtr.Zero)
					id_getPortNumber = JNIEnv.GetMethodID (class_ref, "getPortNumber", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPortNumber), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPortNumber", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getSimpleConnectionName;
#pragma warning disable 0169
		static Delegate GetGetSimpleConnectionNameHandler ()
		{
			if (cb_getSimpleConnectionName == null)
				cb_getSimpleConnectionName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSimpleConnectionName);
			return cb_getSimpleConnectionName;
		}

		static IntPtr n_GetSimpleConnectionName (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.TcpConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.TcpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SimpleConnectionName);
		}
#pragma warning restore 0169

		static IntPtr id_getSimpleConnectionName;
		/// <summary>
		/// Overrides the base's SimpleConnectionName, so code holding a ConnectionA reference to a
		/// TCP connection reads this class's Java getter.
		/// </summary>
		public override unsafe string SimpleConnectionName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpConnection']/method[@name='getSimpleConnectionName' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSimpleConnectionName", "()Ljava/lang/String;", "GetGetSimpleConnectionNameHandler")]
			get {
				if (id_getSimpleConnectionName == IntPtr.Zero)
					id_getSimpleConnectionName = JNIEnv.GetMethodID (class_ref, "getSimpleConnectionName", "()Ljava/lang/String;");
				// Uses the same split as the other getters: a virtual call for an exact type, and
				// a nonvirtual call on ThresholdClass for managed subclasses.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSimpleConnectionName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSimpleConnectionName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
