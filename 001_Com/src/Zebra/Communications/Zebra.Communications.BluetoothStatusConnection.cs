/*
 * Exposes the Java class com/zebra/sdk/comm/BluetoothStatusConnection to managed code through JNI.
 * Constructors create the Java object and attach its handle. Field properties read and write Java
 * fields through cached field IDs, and the getters call Java methods through cached method IDs.
 * Each ID is looked up once on first use and kept in a static field, so later calls skip the
 * lookup. Java strings cross the boundary as local references, which are either handed to
 * GetString to release or deleted right after use. The static n_ methods let Java call back into a
 * managed subclass that overrides a getter.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnection']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/BluetoothStatusConnection", DoNotGenerateAcw=true)]
	public class BluetoothStatusConnection : global::Zebra.Communications.ConnectionStatusA {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnection']/field[@name='CONNECTION_STRING_ID']"
		[global::Android.Runtime.Register ("CONNECTION_STRING_ID")]
		protected static new unsafe string ConnectionStringId {
			// The static field ID is resolved only on first access; a zero ID means it has not
			// been looked up yet.
			get {
				if (CONNECTION_STRING_ID_jfieldId == IntPtr.Zero)
					CONNECTION_STRING_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CONNECTION_STRING_ID", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CONNECTION_STRING_ID_jfieldId);
				// TransferLocalRef lets GetString release the local reference from
				// GetStaticObjectField once it has copied the text into a managed string.
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CONNECTION_STRING_ID_jfieldId == IntPtr.Zero)
					CONNECTION_STRING_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CONNECTION_STRING_ID", "Ljava/lang/String;");
				// The Java field keeps its own reference to the new string, so the local reference
				// can be deleted once SetStaticField returns. Without the delete, a slot in the
				// thread's local reference table stays taken.
				IntPtr __tmp = JNIEnv.NewString (value);
				JNIEnv.SetStaticField (class_ref, CONNECTION_STRING_ID_jfieldId, __tmp);
				JNIEnv.DeleteLocalRef (__tmp);
			}
		}
		/// <summary>
		/// Cached JNI field ID shared by the getter and setter above; it is zero until first use.
		/// </summary>
		static IntPtr CONNECTION_STRING_ID_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnection']/field[@name='macAddress']"
		[global::Android.Runtime.Register ("macAddress")]
		protected unsafe string MacAddress {
			get {
				if (macAddress_jfieldId == IntPtr.Zero)
					macAddress_jfieldId = JNIEnv.GetFieldID (class_ref, "macAddress", "Ljava/lang/String;");
				// This is an instance field, so it is read from this object's Handle and not from
				// the class.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, macAddress_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (macAddress_jfieldId == IntPtr.Zero)
					macAddress_jfieldId = JNIEnv.GetFieldID (class_ref, "macAddress", "Ljava/lang/String;");
				// The same local-reference handling as the static setter: create the string, store
				// it, then delete the temporary reference.
				IntPtr __tmp = JNIEnv.NewString (value);
				JNIEnv.SetField (Handle, macAddress_jfieldId, __tmp);
				JNIEnv.DeleteLocalRef (__tmp);
			}
		}
		static IntPtr macAddress_jfieldId;

		/// <summary>
		/// Cache that FindClass fills on first use. It is declared new so this type resolves its
		/// own Java class and not its base class's.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/BluetoothStatusConnection", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, this tells the getters which Java class this binding stands
		/// for. Any managed type other than ThresholdType is treated as a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BluetoothStatusConnection); }
		}

		/// <summary>
		/// Wraps an existing Java handle without creating a new object; transfer says whether this
		/// wrapper takes over the reference.
		/// </summary>
		protected BluetoothStatusConnection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnection']/constructor[@name='BluetoothStatusConnection' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public BluetoothStatusConnection (string macAddress) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already attached means the Java peer exists, so the rest is skipped
			// and no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// The MAC address becomes a Java string before either branch, and both branches delete
			// that local reference after the Java constructor has run.
			IntPtr native_macAddress = JNIEnv.NewString (macAddress);
			// A managed subclass is created through its own Java type, found from GetType(), so
			// Java-side calls reach its overrides. The signature string picks the matching Java
			// constructor.
			if (GetType () != typeof (BluetoothStatusConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_macAddress)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_macAddress));
				JNIEnv.DeleteLocalRef (native_macAddress);
				return;
			}

			// For the exact type, the constructor ID is resolved once and reused by later
			// instances.
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			// StartCreateInstance allocates the Java object and SetHandle attaches it before
			// FinishCreateInstance runs the Java constructor. The wrapper therefore already owns
			// the handle while the constructor runs.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_macAddress)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_macAddress));
			JNIEnv.DeleteLocalRef (native_macAddress);
		}

		static IntPtr id_ctor_Ljava_lang_String_;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnection']/constructor[@name='BluetoothStatusConnection' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.comm.internal.ConnectionInfo']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", "")]
		protected BluetoothStatusConnection (global::Com.Zebra.Sdk.Comm.Internal.ConnectionInfo p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Same subclass-or-exact split as the string constructor; p0 is already a Java object,
			// so no temporary string is made or freed.
			if (GetType () != typeof (BluetoothStatusConnection)) {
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
			// Keeps p0 reachable until the Java constructor has returned, so its wrapper cannot be
			// collected and its handle released while Java still uses it.
			GC.KeepAlive (p0);
		}

		static IntPtr id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnection']/constructor[@name='BluetoothStatusConnection' and count(parameter)=4 and parameter[1][@type='com.zebra.sdk.comm.internal.ZebraConnector'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/zebra/sdk/comm/internal/ZebraConnector;Ljava/lang/String;II)V", "")]
		protected BluetoothStatusConnection (global::Com.Zebra.Sdk.Comm.Internal.IZebraConnector p0, string p1, int p2, int p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Only the string argument needs a temporary Java reference; p0 is passed as its
			// existing handle, and the two ints are passed by value.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			if (GetType () != typeof (BluetoothStatusConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/comm/internal/ZebraConnector;Ljava/lang/String;II)V", new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/comm/internal/ZebraConnector;Ljava/lang/String;II)V", new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3));
				JNIEnv.DeleteLocalRef (native_p1);
				return;
			}

			if (id_ctor_Lcom_zebra_sdk_comm_internal_ZebraConnector_Ljava_lang_String_II == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_comm_internal_ZebraConnector_Ljava_lang_String_II = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/internal/ZebraConnector;Ljava/lang/String;II)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_ZebraConnector_Ljava_lang_String_II, new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_ZebraConnector_Ljava_lang_String_II, new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3));
			JNIEnv.DeleteLocalRef (native_p1);
			// p0 is kept alive for the same reason as in the ConnectionInfo constructor.
			GC.KeepAlive (p0);
		}

		static IntPtr id_ctor_Lcom_zebra_sdk_comm_internal_ZebraConnector_Ljava_lang_String_II;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnection']/constructor[@name='BluetoothStatusConnection' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;II)V", "")]
		public BluetoothStatusConnection (string macAddress, int maxTimeoutForRead, int timeToWaitForMoreData) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The two timeout ints are passed by value in JValue and need no cleanup; only the MAC
			// string's local reference is freed afterwards.
			IntPtr native_macAddress = JNIEnv.NewString (macAddress);
			if (GetType () != typeof (BluetoothStatusConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;II)V", new JValue (native_macAddress), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;II)V", new JValue (native_macAddress), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
				JNIEnv.DeleteLocalRef (native_macAddress);
				return;
			}

			if (id_ctor_Ljava_lang_String_II == IntPtr.Zero)
				id_ctor_Ljava_lang_String_II = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;II)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_II, new JValue (native_macAddress), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_II, new JValue (native_macAddress), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
			JNIEnv.DeleteLocalRef (native_macAddress);
		}

		static IntPtr id_ctor_Ljava_lang_String_II;

		/// <summary>
		/// Built once by the handler below and held in a static field, so the delegate is not
		/// collected while Java may still call it.
		/// </summary>
		static Delegate cb_getFriendlyName;

		/// <summary>
		/// The Register attribute on FriendlyName's getter names this method. The runtime uses it
		/// to bind the Java method getFriendlyName to n_GetFriendlyName when a managed subclass
		/// overrides the property.
		/// </summary>
		static Delegate GetGetFriendlyNameHandler ()
		{
			if (cb_getFriendlyName == null)
				cb_getFriendlyName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFriendlyName);
			return cb_getFriendlyName;
		}

		/// <summary>
		/// Entry point from Java. It finds the managed wrapper without taking ownership of the
		/// caller's reference, reads the possibly overridden property, and returns a new Java
		/// string as a local reference.
		/// </summary>
		static IntPtr n_GetFriendlyName (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.BluetoothStatusConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.BluetoothStatusConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FriendlyName);
		}

		static IntPtr id_getFriendlyName;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnection']/method[@name='getFriendlyName' and count(parameter)=0]"
		public virtual unsafe string FriendlyName {
			[global::Android.Runtime.Register ("getFriendlyName", "()Ljava/lang/String;", "GetGetFriendlyNameHandler")]
			get {
				if (id_getFriendlyName == IntPtr.Zero)
					id_getFriendlyName = JNIEnv.GetMethodID (class_ref, "getFriendlyName", "()Ljava/lang/String;");

				// For an object of exactly this type, a virtual Java call is enough. For a managed
				// subclass, a nonvirtual call on ThresholdClass runs the Java implementation
				// directly. A virtual call would instead route back through n_GetFriendlyName into
				// the managed override and recurse when that override calls base.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getFriendlyName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFriendlyName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getMACAddress;

		static Delegate GetGetMACAddressHandler ()
		{
			if (cb_getMACAddress == null)
				cb_getMACAddress = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMACAddress);
			return cb_getMACAddress;
		}

		/// <summary>
		/// Same callback path as n_GetFriendlyName, serving getMACAddress for managed overrides of
		/// MACAddress.
		/// </summary>
		static IntPtr n_GetMACAddress (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.BluetoothStatusConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.BluetoothStatusConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MACAddress);
		}

		static IntPtr id_getMACAddress;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnection']/method[@name='getMACAddress' and count(parameter)=0]"
		public virtual unsafe string MACAddress {
			[global::Android.Runtime.Register ("getMACAddress", "()Ljava/lang/String;", "GetGetMACAddressHandler")]
			get {
				if (id_getMACAddress == IntPtr.Zero)
					id_getMACAddress = JNIEnv.GetMethodID (class_ref, "getMACAddress", "()Ljava/lang/String;");

				// Same virtual-or-nonvirtual choice as FriendlyName, made for the same reason.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getMACAddress), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMACAddress", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getSimpleConnectionName;

		static Delegate GetGetSimpleConnectionNameHandler ()
		{
			if (cb_getSimpleConnectionName == null)
				cb_getSimpleConnectionName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSimpleConnectionName);
			return cb_getSimpleConnectionName;
		}

		static IntPtr n_GetSimpleConnectionName (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.BluetoothStatusConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.BluetoothStatusConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SimpleConnectionName);
		}

		static IntPtr id_getSimpleConnectionName;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='BluetoothStatusConnection']/method[@name='getSimpleConnectionName' and count(parameter)=0]"
		public override unsafe string SimpleConnectionName {
			[global::Android.Runtime.Register ("getSimpleConnectionName", "()Ljava/lang/String;", "GetGetSimpleConnectionNameHandler")]
			get {
				if (id_getSimpleConnectionName == IntPtr.Zero)
					id_getSimpleConnectionName = JNIEnv.GetMethodID (class_ref, "getSimpleConnectionName", "()Ljava/lang/String;");

				// This overrides the base property, so the same dispatch choice applies, using
				// this class's cached method ID.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSimpleConnectionName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSimpleConnectionName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
