/*
 * Binds a Java enum of alert destinations to managed code through raw JNI calls. Each constant is
 * a static property that looks up its Java static field once, caches the field ID, and wraps the
 * object it returns. The instance and static methods follow the same cache-then-call pattern with
 * method IDs. Every member reaches the Java class through class_ref, so the class lookup always
 * happens before any field or method ID is resolved. Strings sent to Java become local JNI
 * references that are deleted after the call, while references coming back are handed to the
 * returned wrapper to own.
 */
namespace Zebra.Settings {

	using System;
	using Android.Runtime;

	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']"
	[global::Android.Runtime.Register ("com/zebra/sdk/settings/AlertDestination", DoNotGenerateAcw=true)]
	public sealed class AlertDestination : global::Java.Lang.Enum {
		/// <summary>
		/// Cached JNI field ID for the BLUETOOTH constant. IntPtr.Zero means it has not been looked
		/// up yet; after the first lookup, every access reuses the stored ID instead of asking the
		/// VM again.
		/// </summary>
		static IntPtr BLUETOOTH_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/field[@name='BLUETOOTH']"
		[Register ("BLUETOOTH")]
		public static global::Zebra.Settings.AlertDestination Bluetooth {
			get {
				// On first use the field is resolved through class_ref by name and type signature,
				// and both must match the Java field exactly for the lookup to succeed.
				if (BLUETOOTH_jfieldId == IntPtr.Zero)
					BLUETOOTH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BLUETOOTH", "Lcom/zebra/sdk/settings/AlertDestination;");
				// GetStaticObjectField returns a new local reference to whatever object the Java
				// field currently holds.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BLUETOOTH_jfieldId);
				// TransferLocalRef hands that local reference to the returned wrapper, which
				// releases it, so the getter deletes nothing itself. The setter below must delete
				// its reference because there the method owns the handle.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// The setter repeats the lazy lookup so that it works even if the getter has never
			// run.
			set {
				if (BLUETOOTH_jfieldId == IntPtr.Zero)
					BLUETOOTH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BLUETOOTH", "Lcom/zebra/sdk/settings/AlertDestination;");
				// Makes a local reference from the wrapper that was passed in, used only for the
				// SetStaticField call that follows.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BLUETOOTH_jfieldId, __value);
				// The Java field keeps its own reference once set, so the temporary local one is
				// dropped here. Otherwise each assignment would leave another entry in the local
				// reference table.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field-ID cache for the EMAIL constant, filled and reused in the same way as the
		/// Bluetooth one. The getter and setter below take the same steps.
		/// </summary>
		static IntPtr EMAIL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/field[@name='EMAIL']"
		[Register ("EMAIL")]
		public static global::Zebra.Settings.AlertDestination Email {
			get {
				if (EMAIL_jfieldId == IntPtr.Zero)
					EMAIL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EMAIL", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EMAIL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (EMAIL_jfieldId == IntPtr.Zero)
					EMAIL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EMAIL", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, EMAIL_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field-ID cache for the HTTP constant. Each constant has its own cache field, so
		/// resolving one constant never fills in the ID of another.
		/// </summary>
		static IntPtr HTTP_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/field[@name='HTTP']"
		[Register ("HTTP")]
		public static global::Zebra.Settings.AlertDestination Http {
			get {
				if (HTTP_jfieldId == IntPtr.Zero)
					HTTP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HTTP", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HTTP_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (HTTP_jfieldId == IntPtr.Zero)
					HTTP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HTTP", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, HTTP_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field-ID cache for the PARALLEL constant, looked up on first access by either accessor.
		/// </summary>
		static IntPtr PARALLEL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/field[@name='PARALLEL']"
		[Register ("PARALLEL")]
		public static global::Zebra.Settings.AlertDestination Parallel {
			get {
				if (PARALLEL_jfieldId == IntPtr.Zero)
					PARALLEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PARALLEL", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PARALLEL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PARALLEL_jfieldId == IntPtr.Zero)
					PARALLEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PARALLEL", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PARALLEL_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field-ID cache for the SDK constant, using the same lazy lookup.
		/// </summary>
		static IntPtr SDK_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/field[@name='SDK']"
		[Register ("SDK")]
		public static global::Zebra.Settings.AlertDestination Sdk {
			get {
				if (SDK_jfieldId == IntPtr.Zero)
					SDK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SDK", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SDK_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SDK_jfieldId == IntPtr.Zero)
					SDK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SDK", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SDK_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field-ID cache for the SERIAL constant, using the same lazy lookup.
		/// </summary>
		static IntPtr SERIAL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/field[@name='SERIAL']"
		[Register ("SERIAL")]
		public static global::Zebra.Settings.AlertDestination Serial {
			get {
				if (SERIAL_jfieldId == IntPtr.Zero)
					SERIAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SERIAL", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SERIAL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SERIAL_jfieldId == IntPtr.Zero)
					SERIAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SERIAL", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SERIAL_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field-ID cache for the SNMP constant, using the same lazy lookup.
		/// </summary>
		static IntPtr SNMP_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/field[@name='SNMP']"
		[Register ("SNMP")]
		public static global::Zebra.Settings.AlertDestination Snmp {
			get {
				if (SNMP_jfieldId == IntPtr.Zero)
					SNMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SNMP", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SNMP_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SNMP_jfieldId == IntPtr.Zero)
					SNMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SNMP", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SNMP_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field-ID cache for the TCP constant, using the same lazy lookup.
		/// </summary>
		static IntPtr TCP_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/field[@name='TCP']"
		[Register ("TCP")]
		public static global::Zebra.Settings.AlertDestination Tcp {
			get {
				if (TCP_jfieldId == IntPtr.Zero)
					TCP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TCP", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TCP_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (TCP_jfieldId == IntPtr.Zero)
					TCP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TCP", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, TCP_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field-ID cache for the UDP constant, using the same lazy lookup.
		/// </summary>
		static IntPtr UDP_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/field[@name='UDP']"
		[Register ("UDP")]
		public static global::Zebra.Settings.AlertDestination Udp {
			get {
				if (UDP_jfieldId == IntPtr.Zero)
					UDP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UDP", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UDP_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (UDP_jfieldId == IntPtr.Zero)
					UDP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UDP", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, UDP_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field-ID cache for the USB constant, the last of the per-constant caches.
		/// </summary>
		static IntPtr USB_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/field[@name='USB']"
		[Register ("USB")]
		public static global::Zebra.Settings.AlertDestination Usb {
			get {
				if (USB_jfieldId == IntPtr.Zero)
					USB_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USB", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USB_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (USB_jfieldId == IntPtr.Zero)
					USB_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USB", "Lcom/zebra/sdk/settings/AlertDestination;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, USB_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Holds the Java class reference once it has been found. class_ref passes it by ref, so
		/// FindClass stores the result here and later calls reuse it instead of searching again.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field and method lookup in this type goes through this property, so on any path it
		/// supplies the class before the member ID is requested.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/settings/AlertDestination", ref java_class_handle);
			}
		}

		/// <summary>
		/// Override required by the Java.Lang.Object base, tying this wrapper to the Java class
		/// obtained from class_ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Paired with ThresholdClass, giving the managed type that corresponds to that Java class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AlertDestination); }
		}

		/// <summary>
		/// Wraps a reference already obtained from Java. The transfer argument tells the base class
		/// whether this wrapper takes ownership of that reference.
		/// </summary>
		internal AlertDestination (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method-ID cache for getDestinationAsSGDString, filled on first use like the field IDs
		/// above.
		/// </summary>
		static IntPtr id_getDestinationAsSGDString;
		public string DestinationAsSGDString {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/method[@name='getDestinationAsSGDString' and count(parameter)=0]"
			[Register ("getDestinationAsSGDString", "()Ljava/lang/String;", "GetGetDestinationAsSGDStringHandler")]
			get {
				// Uses GetMethodID rather than GetStaticMethodID because the Java method is called
				// on an instance, not on the class.
				if (id_getDestinationAsSGDString == IntPtr.Zero)
					id_getDestinationAsSGDString = JNIEnv.GetMethodID (class_ref, "getDestinationAsSGDString", "()Ljava/lang/String;");
				// Calls the method on this object's own Handle. GetString copies the returned Java
				// string into a managed string and, because of TransferLocalRef, releases the
				// local reference.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getDestinationAsSGDString), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Method-ID cache for the static createAlertDestination factory.
		/// </summary>
		static IntPtr id_createAlertDestination_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/method[@name='createAlertDestination' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("createAlertDestination", "(Ljava/lang/String;)Lcom/zebra/sdk/settings/AlertDestination;", "")]
		public static unsafe global::Zebra.Settings.AlertDestination CreateAlertDestination (string destination)
		{
			if (id_createAlertDestination_Ljava_lang_String_ == IntPtr.Zero)
				id_createAlertDestination_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createAlertDestination", "(Ljava/lang/String;)Lcom/zebra/sdk/settings/AlertDestination;");
			// Turns the managed argument into a new Java string local reference that this method
			// owns until it is deleted below.
			IntPtr native_destination = JNIEnv.NewString (destination);
			// The string is passed as one JValue, matching the single-parameter signature, and the
			// returned reference is given to the new wrapper.
			global::Zebra.Settings.AlertDestination __ret = global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createAlertDestination_Ljava_lang_String_, new JValue (native_destination)), JniHandleOwnership.TransferLocalRef);
			// The string is deleted only after the call has returned, because Java needs it alive
			// during the call. Deleting it earlier would pass an invalid reference.
			JNIEnv.DeleteLocalRef (native_destination);
			return __ret;
		}

		/// <summary>
		/// Method-ID cache for the standard Java enum valueOf.
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/settings/AlertDestination;", "")]
		public static unsafe global::Zebra.Settings.AlertDestination ValueOf (string name)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/settings/AlertDestination;");
			// Same string-handling steps as CreateAlertDestination: create the Java string, call
			// the method, then delete the string.
			IntPtr native_name = JNIEnv.NewString (name);
			// Java's valueOf matches the constant name exactly. For example, "USB" yields the same
			// constant as the Usb property, but "usb" is not a constant name, so Java throws and
			// the error surfaces as a managed exception.
			global::Zebra.Settings.AlertDestination __ret = global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_name)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_name);
			return __ret;
		}

		/// <summary>
		/// Method-ID cache for the standard Java enum values.
		/// </summary>
		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertDestination']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/zebra/sdk/settings/AlertDestination;", "")]
		public static unsafe global::Zebra.Settings.AlertDestination[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/settings/AlertDestination;");
			// Java values returns the constants in declaration order. GetArray copies them into a
			// managed array of wrappers, and TransferLocalRef makes it release the Java array
			// reference.
			return (global::Zebra.Settings.AlertDestination[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Zebra.Settings.AlertDestination));
		}

	}
}
