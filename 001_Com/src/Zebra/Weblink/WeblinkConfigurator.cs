/*
 * Wraps the Java class com/zebra/sdk/weblink/WeblinkConfigurator so managed code can build one
 * from a discovered printer or from a connection, read its current state and status, run
 * configure, and check a URL. Each member looks up its JNI class, method or field ID on first use
 * and keeps it in a static field, then calls through JNI on the object's Handle. When the runtime
 * type is a managed subclass, calls go non-virtually to this class's Java method, so a base call
 * from an override reaches the Java code and does not dispatch back into the override. The n_
 * callbacks run the other way: Java calls into a managed subclass's overrides through them.
 */
using System;
using Android.Runtime;

namespace Zebra.Weblink {
	[global::Android.Runtime.Register ("com/zebra/sdk/weblink/WeblinkConfigurator", DoNotGenerateAcw=true)]
	public class WeblinkConfigurator : global::Java.Lang.Object {

		/// <summary>
		/// JNI reference to the Java class, shared by every instance. It stays zero until class_ref
		/// first resolves it.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass does the lookup only while java_class_handle is zero and stores the
				// result through the ref, so later reads reuse the stored reference.
				return JNIEnv.FindClass ("com/zebra/sdk/weblink/WeblinkConfigurator", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class used for non-virtual calls when a subclass of this wrapper is calling its
		/// base members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each member compares this with GetType() to choose between virtual dispatch (exact type)
		/// and non-virtual dispatch (subclass).
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (WeblinkConfigurator); }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the given reference.
		/// </summary>
		protected WeblinkConfigurator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Constructor method ID for the DiscoveredPrinter overload, zero until the first
		/// exact-type construction.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_;
		[Register (".ctor", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V", "")]
		public unsafe WeblinkConfigurator (global::Zebra.Printer.Discovery.DiscoveredPrinter printer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the Java peer already exists, so this returns without
			// creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One stack slot for the single constructor argument. It is only valid inside this
				// call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (printer);

				// For a managed subclass, the instance is built from the Java type the runtime
				// maps to that subclass, using the same constructor signature, so Java-side
				// virtual calls reach the subclass's overrides.
				if (((object) this).GetType () != typeof (WeblinkConfigurator)) {
					// SetHandle runs before FinishCreateInstance, so the managed peer is
					// registered before the Java constructor body runs and can call back into it.
					// TransferLocalRef hands the new local reference over to this wrapper.
					SetHandle (
							JNIEnv.StartCreateInstance (((object) this).GetType (), "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V", __args);
					return;
				}

				// Looked up only once, against this exact class.
				if (id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ == IntPtr.Zero)
					id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V");

				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_, __args);
			} finally {
				// The printer wrapper is reachable only through the raw JValue, so this keeps it
				// from being collected before the JNI calls finish, including when they throw.
				GC.KeepAlive (printer);
			}
		}

		/// <summary>
		/// Constructor method ID for the Connection overload. It is cached separately from the
		/// printer overload because the signatures differ.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_comm_Connection_;
		[Register (".ctor", "(Lcom/zebra/sdk/comm/Connection;)V", "")]
		public unsafe WeblinkConfigurator (global::Zebra.Communications.IConnection connection) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Follows the same steps as the printer constructor, except that the argument is the
			// Java reference behind the IConnection.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (connection);

				if (((object) this).GetType () != typeof (WeblinkConfigurator)) {
					SetHandle (
							JNIEnv.StartCreateInstance (((object) this).GetType (), "(Lcom/zebra/sdk/comm/Connection;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "(Lcom/zebra/sdk/comm/Connection;)V", __args);
					return;
				}

				if (id_ctor_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
					id_ctor_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/Connection;)V");

				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_Connection_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_Connection_, __args);
			} finally {
				GC.KeepAlive (connection);
			}
		}

		/// <summary>
		/// Holds the Java-to-managed delegate for getCurrentState. It is created at most once.
		/// </summary>
		static Delegate cb_getCurrentState;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on CurrentState names this handler. The runtime asks for it when
		/// it binds getCurrentState to managed code for a subclass.
		/// </summary>
		static Delegate GetGetCurrentStateHandler ()
		{
			if (cb_getCurrentState == null)
				cb_getCurrentState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentState);
			return cb_getCurrentState;
		}

		/// <summary>
		/// Entry point when Java calls getCurrentState on an object whose managed peer is a
		/// subclass. It finds that peer without owning native__this, then reads CurrentState, which
		/// may be overridden.
		/// </summary>
		static IntPtr n_GetCurrentState (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Weblink.WeblinkConfigurator __this = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local reference for the Java caller. A null state becomes a null
			// handle.
			return JNIEnv.ToLocalJniHandle (__this.CurrentState);
		}
#pragma warning restore 0169

		static IntPtr id_getCurrentState;
		public virtual unsafe global::Zebra.Weblink.WeblinkConfigurationState CurrentState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurator']/method[@name='getCurrentState' and count(parameter)=0]"
			[Register ("getCurrentState", "()Lcom/zebra/sdk/weblink/WeblinkConfigurationState;", "GetGetCurrentStateHandler")]
			get {
				// The method ID comes from this class, so it is valid for every subclass instance
				// as well.
				if (id_getCurrentState == IntPtr.Zero)
					id_getCurrentState = JNIEnv.GetMethodID (class_ref, "getCurrentState", "()Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");

				// The exact type uses a plain virtual call with the cached ID. A subclass uses a
				// non-virtual call, and its method ID is looked up again against ThresholdClass on
				// each call. TransferLocalRef lets GetObject take over the returned local
				// reference.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationState> (JNIEnv.CallObjectMethod  (Handle, id_getCurrentState), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationState> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCurrentState", "()Lcom/zebra/sdk/weblink/WeblinkConfigurationState;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Holds the Java-to-managed delegate for getStatus. It is created at most once by
		/// GetGetStatusHandler.
		/// </summary>
		static Delegate cb_getStatus;
#pragma warning disable 0169
		static Delegate GetGetStatusHandler ()
		{
			if (cb_getStatus == null)
				cb_getStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStatus);
			return cb_getStatus;
		}

		/// <summary>
		/// Java-to-managed entry for getStatus. It mirrors n_GetCurrentState but returns the
		/// managed Status value.
		/// </summary>
		static IntPtr n_GetStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Weblink.WeblinkConfigurator __this = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Status);
		}
#pragma warning restore 0169

		static IntPtr id_getStatus;
		/// <summary>
		/// Uses the same lazy ID lookup and the same virtual or non-virtual dispatch as
		/// CurrentState, returning a ConfigurationStatus wrapper.
		/// </summary>
		public virtual unsafe global::Zebra.Weblink.ConfigurationStatus Status {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurator']/method[@name='getStatus' and count(parameter)=0]"
			[Register ("getStatus", "()Lcom/zebra/sdk/weblink/ConfigurationStatus;", "GetGetStatusHandler")]
			get {
				if (id_getStatus == IntPtr.Zero)
					id_getStatus = JNIEnv.GetMethodID (class_ref, "getStatus", "()Lcom/zebra/sdk/weblink/ConfigurationStatus;");

				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.ConfigurationStatus> (JNIEnv.CallObjectMethod  (Handle, id_getStatus), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.ConfigurationStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getStatus", "()Lcom/zebra/sdk/weblink/ConfigurationStatus;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_configure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_;
#pragma warning disable 0169
		static Delegate GetConfigure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_Handler ()
		{
			if (cb_configure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_ == null)
				cb_configure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Configure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_);
			return cb_configure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_;
		}

		/// <summary>
		/// Entry point when Java calls configure on a managed subclass. All three incoming
		/// references belong to the Java caller, so each is read with DoNotTransfer before the
		/// possibly overridden Configure runs.
		/// </summary>
		static void n_Configure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_ (IntPtr jnienv, IntPtr native__this, IntPtr native_webLinkAddress, IntPtr native_strategy, IntPtr native_webConfigStatusUpdater)
		{
			global::Zebra.Weblink.WeblinkConfigurator __this = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string webLinkAddress = JNIEnv.GetString (native_webLinkAddress, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Weblink.WeblinkAddressStrategy strategy = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkAddressStrategy> (native_strategy, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Weblink.WeblinkConfigurationStateUpdater webConfigStatusUpdater = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationStateUpdater> (native_webConfigStatusUpdater, JniHandleOwnership.DoNotTransfer);
			__this.Configure (webLinkAddress, strategy, webConfigStatusUpdater);
		}
#pragma warning restore 0169

		static IntPtr id_configure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_;
		[Register ("configure", "(Ljava/lang/String;Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;Lcom/zebra/sdk/weblink/WeblinkConfigurationStateUpdater;)V", "GetConfigure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_Handler")]
		public virtual unsafe void Configure (string webLinkAddress, global::Zebra.Weblink.WeblinkAddressStrategy strategy, global::Zebra.Weblink.WeblinkConfigurationStateUpdater webConfigStatusUpdater)
		{
			if (id_configure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_ == IntPtr.Zero)
				id_configure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_ = JNIEnv.GetMethodID (class_ref, "configure", "(Ljava/lang/String;Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;Lcom/zebra/sdk/weblink/WeblinkConfigurationStateUpdater;)V");
			// The Java string is made before the try, and the finally deletes it whether the call
			// returns or throws.
			IntPtr native_webLinkAddress = JNIEnv.NewString (webLinkAddress);
			try {
				// The three slots follow the JNI signature order: address string, strategy, then
				// state updater.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_webLinkAddress);
				__args [1] = new JValue (strategy);
				__args [2] = new JValue (webConfigStatusUpdater);
				// Same dispatch rule as CurrentState: a virtual call for the exact type, a
				// non-virtual call against ThresholdClass for a subclass.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_configure_Ljava_lang_String_Lcom_zebra_sdk_weblink_WeblinkAddressStrategy_Lcom_zebra_sdk_weblink_WeblinkConfigurationStateUpdater_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "configure", "(Ljava/lang/String;Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;Lcom/zebra/sdk/weblink/WeblinkConfigurationStateUpdater;)V"), __args);
			} finally {
				// Deleting the local reference stops repeated calls from filling the JNI local
				// reference table. The two KeepAlive calls hold the argument wrappers until the
				// Java call has returned.
				JNIEnv.DeleteLocalRef (native_webLinkAddress);
				GC.KeepAlive (strategy);
				GC.KeepAlive (webConfigStatusUpdater);
			}
		}

		/// <summary>
		/// Holds the Java-to-managed delegate for isValidWeblinkUrl. Its shape returns a bool that
		/// JNI passes back as a Java boolean.
		/// </summary>
		static Delegate cb_isValidWeblinkUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetIsValidWeblinkUrl_Ljava_lang_String_Handler ()
		{
			if (cb_isValidWeblinkUrl_Ljava_lang_String_ == null)
				cb_isValidWeblinkUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsValidWeblinkUrl_Ljava_lang_String_);
			return cb_isValidWeblinkUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string without taking ownership and returns the managed
		/// IsValidWeblinkUrl result unchanged to Java.
		/// </summary>
		static bool n_IsValidWeblinkUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_url)
		{
			global::Zebra.Weblink.WeblinkConfigurator __this = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string url = JNIEnv.GetString (native_url, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.IsValidWeblinkUrl (url);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_isValidWeblinkUrl_Ljava_lang_String_;
		[Register ("isValidWeblinkUrl", "(Ljava/lang/String;)Z", "GetIsValidWeblinkUrl_Ljava_lang_String_Handler")]
		public virtual unsafe bool IsValidWeblinkUrl (string url)
		{
			if (id_isValidWeblinkUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_isValidWeblinkUrl_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "isValidWeblinkUrl", "(Ljava/lang/String;)Z");
			// The Java copy of url is created before the try, so the finally releases it on every
			// path.
			IntPtr native_url = JNIEnv.NewString (url);
			bool __rsval;
			// __rsval is assigned on both branches. If the JNI call throws, the exception leaves
			// the method after the finally runs, with no value returned.
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_url);
				if (GetType () == ThresholdType)
					__rsval = JNIEnv.CallBooleanMethod  (Handle, id_isValidWeblinkUrl_Ljava_lang_String_, __args);
				else
					__rsval = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isValidWeblinkUrl", "(Ljava/lang/String;)Z"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
			}
			return __rsval;
		}

		/// <summary>
		/// Wraps the Java enum nested in WeblinkConfigurator. Its constants are read from static
		/// Java fields and are not held as managed values.
		/// </summary>
		[global::Android.Runtime.Register ("com/zebra/sdk/weblink/WeblinkConfigurator$WeblinkLocationToSet", DoNotGenerateAcw=true)]
		public sealed class WeblinkLocationToSet : global::Java.Lang.Enum {

			/// <summary>
			/// Static field ID for SET_LOCATION_1. Inside this nested class, class_ref means the
			/// enum's own class, not the outer configurator's.
			/// </summary>
			static IntPtr SET_LOCATION_1_jfieldId;
			[Register ("SET_LOCATION_1")]
			public static global::Zebra.Weblink.WeblinkConfigurator.WeblinkLocationToSet SetLocation1 {
				get {
					if (SET_LOCATION_1_jfieldId == IntPtr.Zero)
						SET_LOCATION_1_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SET_LOCATION_1", "Lcom/zebra/sdk/weblink/WeblinkConfigurator$WeblinkLocationToSet;");
					// GetStaticObjectField returns a fresh local reference, and TransferLocalRef
					// passes ownership of it to the returned wrapper.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SET_LOCATION_1_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurator.WeblinkLocationToSet> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (SET_LOCATION_1_jfieldId == IntPtr.Zero)
						SET_LOCATION_1_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SET_LOCATION_1", "Lcom/zebra/sdk/weblink/WeblinkConfigurator$WeblinkLocationToSet;");
					// value becomes a temporary local reference, the static field is written, and
					// the temporary reference is deleted. The Java field keeps its own reference
					// to the object.
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, SET_LOCATION_1_jfieldId, native_value);
					JNIEnv.DeleteLocalRef (native_value);
				}
			}

			/// <summary>
			/// Static field ID for SET_LOCATION_2, resolved against the enum class in the same way
			/// as SET_LOCATION_1.
			/// </summary>
			static IntPtr SET_LOCATION_2_jfieldId;
			[Register ("SET_LOCATION_2")]
			public static global::Zebra.Weblink.WeblinkConfigurator.WeblinkLocationToSet SetLocation2 {
				get {
					if (SET_LOCATION_2_jfieldId == IntPtr.Zero)
						SET_LOCATION_2_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SET_LOCATION_2", "Lcom/zebra/sdk/weblink/WeblinkConfigurator$WeblinkLocationToSet;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SET_LOCATION_2_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurator.WeblinkLocationToSet> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (SET_LOCATION_2_jfieldId == IntPtr.Zero)
						SET_LOCATION_2_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SET_LOCATION_2", "Lcom/zebra/sdk/weblink/WeblinkConfigurator$WeblinkLocationToSet;");
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, SET_LOCATION_2_jfieldId, native_value);
					JNIEnv.DeleteLocalRef (native_value);
				}
			}

			/// <summary>
			/// This enum's own cached class reference, kept apart from the outer class's
			/// java_class_handle.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/zebra/sdk/weblink/WeblinkConfigurator$WeblinkLocationToSet", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (WeblinkLocationToSet); }
			}

			/// <summary>
			/// The constructor is internal, so outside code cannot create new constants. Instances
			/// come only from wrapping references Java returns.
			/// </summary>
			internal WeblinkLocationToSet (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

	}
}
