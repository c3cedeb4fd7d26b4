/*
 * Exposes the Java enum com/zebra/sdk/settings/AlertCondition to managed code as a sealed wrapper
 * that reaches each constant and method through JNI. Each constant is a static property. Its
 * getter and setter share one lazily resolved field ID, read or write the Java static field
 * through the class handle from class_ref, and release or hand on the JNI local references they
 * create. The three static methods follow the same pattern with cached method IDs. They convert
 * string arguments to Java strings and wrap the references that come back. Every ID and the class
 * handle live in static IntPtr fields that start at zero and are filled on first use.
 */
using System;
using Android.Runtime;

namespace Zebra.Settings
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']"
	[global::Android.Runtime.Register ("com/zebra/sdk/settings/AlertCondition", DoNotGenerateAcw=true)]
	public sealed class AlertCondition : global::Java.Lang.Enum {

		/// <summary>
		/// Cached JNI field ID for the Java static field ALL_MESSAGES. It stays IntPtr.Zero until
		/// the AllMessages getter or setter first runs, and every later access reuses it instead of
		/// searching the class again.
		/// </summary>
		static IntPtr ALL_MESSAGES_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='ALL_MESSAGES']"
		[Register ("ALL_MESSAGES")]
		public static global::Zebra.Settings.AlertCondition AllMessages {
			// Reading AllMessages crosses into Java on every call. Only the field ID is cached on
			// the managed side, so the wrapper returned reflects whatever the Java field holds at
			// that moment.
			get {
				// Zero means the lookup has not happened yet. GetStaticFieldID resolves the field
				// name together with the type signature, whose leading L and trailing semicolon
				// mark an object of class com/zebra/sdk/settings/AlertCondition.
				if (ALL_MESSAGES_jfieldId == IntPtr.Zero)
					ALL_MESSAGES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALL_MESSAGES", "Lcom/zebra/sdk/settings/AlertCondition;");
				// The returned handle is a JNI local reference, valid only in the current native
				// frame until it is released.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ALL_MESSAGES_jfieldId);
				// TransferLocalRef passes ownership of that local reference to the wrapper lookup,
				// which releases it, so no DeleteLocalRef follows here. A zero handle, meaning the
				// Java field holds null, yields null.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// The setter writes an object into the Java static field, replacing what every later
			// read of AllMessages returns, from managed or Java code alike.
			set {
				if (ALL_MESSAGES_jfieldId == IntPtr.Zero)
					ALL_MESSAGES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALL_MESSAGES", "Lcom/zebra/sdk/settings/AlertCondition;");
				// ToLocalJniHandle makes a fresh local reference for value, or a zero handle when
				// value is null, which stores a Java null.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ALL_MESSAGES_jfieldId, __value);
				// The temporary local reference must be deleted after the write because the Java
				// field keeps its own reference. Skipping this would leave one extra local
				// reference per assignment until the native frame is popped.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Holds the field ID for BATTERY_LOW. It is filled on first use by either accessor, so the
		/// getter and setter share one lookup.
		/// </summary>
		static IntPtr BATTERY_LOW_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='BATTERY_LOW']"
		[Register ("BATTERY_LOW")]
		public static global::Zebra.Settings.AlertCondition BatteryLow {
			get {
				// This is the same lazy lookup as for the other constants, and only the quoted
				// Java field name differs. If the class had no field by that name,
				// GetStaticFieldID would fail with a Java NoSuchFieldError, surfaced as an
				// exception at run time rather than at compile time.
				if (BATTERY_LOW_jfieldId == IntPtr.Zero)
					BATTERY_LOW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BATTERY_LOW", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BATTERY_LOW_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BATTERY_LOW_jfieldId == IntPtr.Zero)
					BATTERY_LOW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BATTERY_LOW", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// The write goes through the same cached ID that the getter reads from, so a value
				// set here is what BatteryLow returns next.
				JNIEnv.SetStaticField (class_ref, BATTERY_LOW_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID cache for CLEAN_PRINTHEAD. It is a static IntPtr shared by all threads, since
		/// the constant belongs to the Java class rather than to any AlertCondition object.
		/// </summary>
		static IntPtr CLEAN_PRINTHEAD_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='CLEAN_PRINTHEAD']"
		[Register ("CLEAN_PRINTHEAD")]
		public static global::Zebra.Settings.AlertCondition CleanPrinthead {
			get {
				if (CLEAN_PRINTHEAD_jfieldId == IntPtr.Zero)
					CLEAN_PRINTHEAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CLEAN_PRINTHEAD", "Lcom/zebra/sdk/settings/AlertCondition;");
				// class_ref is passed because JNI addresses a static field by class handle plus
				// field ID, with no instance involved.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CLEAN_PRINTHEAD_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CLEAN_PRINTHEAD_jfieldId == IntPtr.Zero)
					CLEAN_PRINTHEAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CLEAN_PRINTHEAD", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Creates a local handle for the incoming CleanPrinthead value; it is released
				// right after the store below.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, CLEAN_PRINTHEAD_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cached ID for COLD_START, resolved once and kept for as long as the class stays loaded,
		/// since nothing resets it.
		/// </summary>
		static IntPtr COLD_START_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='COLD_START']"
		[Register ("COLD_START")]
		public static global::Zebra.Settings.AlertCondition ColdStart {
			get {
				if (COLD_START_jfieldId == IntPtr.Zero)
					COLD_START_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "COLD_START", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, COLD_START_jfieldId);
				// The generic argument fixes the managed wrapper type. The field's declared
				// signature is what guarantees that the Java object really is an AlertCondition.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (COLD_START_jfieldId == IntPtr.Zero)
					COLD_START_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "COLD_START", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// SetStaticField with an IntPtr stores an object reference, matching the object
				// signature used when the ID was resolved.
				JNIEnv.SetStaticField (class_ref, COLD_START_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// ID for COUNTRY_CODE_ERROR, zero until it is first resolved.
		/// </summary>
		static IntPtr COUNTRY_CODE_ERROR_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='COUNTRY_CODE_ERROR']"
		[Register ("COUNTRY_CODE_ERROR")]
		public static global::Zebra.Settings.AlertCondition CountryCodeError {
			get {
				// Both accessors repeat this zero check, so whichever of get or set runs first
				// pays for the lookup, and the other reuses the result.
				if (COUNTRY_CODE_ERROR_jfieldId == IntPtr.Zero)
					COUNTRY_CODE_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "COUNTRY_CODE_ERROR", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, COUNTRY_CODE_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (COUNTRY_CODE_ERROR_jfieldId == IntPtr.Zero)
					COUNTRY_CODE_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "COUNTRY_CODE_ERROR", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Assigning null to CountryCodeError reaches Java as a null reference through a
				// zero handle.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, COUNTRY_CODE_ERROR_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cache slot for the CUTTER_JAMMED field ID. A successfully resolved ID is never zero, so
		/// zero can safely mean "not looked up yet".
		/// </summary>
		static IntPtr CUTTER_JAMMED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='CUTTER_JAMMED']"
		[Register ("CUTTER_JAMMED")]
		public static global::Zebra.Settings.AlertCondition CutterJammed {
			get {
				if (CUTTER_JAMMED_jfieldId == IntPtr.Zero)
					CUTTER_JAMMED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CUTTER_JAMMED", "Lcom/zebra/sdk/settings/AlertCondition;");
				// For example, the first CutterJammed read runs the lookup and then this fetch,
				// while a second read skips straight to this fetch.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CUTTER_JAMMED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CUTTER_JAMMED_jfieldId == IntPtr.Zero)
					CUTTER_JAMMED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CUTTER_JAMMED", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Stores into the same Java field that the getter reads, through the shared ID.
				JNIEnv.SetStaticField (class_ref, CUTTER_JAMMED_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID for HEAD_COLD, shared by both accessors of HeadCold.
		/// </summary>
		static IntPtr HEAD_COLD_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='HEAD_COLD']"
		[Register ("HEAD_COLD")]
		public static global::Zebra.Settings.AlertCondition HeadCold {
			get {
				if (HEAD_COLD_jfieldId == IntPtr.Zero)
					HEAD_COLD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HEAD_COLD", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HEAD_COLD_jfieldId);
				// The value arrives as a raw handle but is returned typed as AlertCondition.
				// Ownership of the local reference moves into the wrapper lookup, so this getter
				// has nothing left to free.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (HEAD_COLD_jfieldId == IntPtr.Zero)
					HEAD_COLD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HEAD_COLD", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, HEAD_COLD_jfieldId, __value);
				// Frees the temporary handle created for HeadCold's new value once the Java field
				// holds the object.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Lazily filled ID of the HEAD_ELEMENT_BAD field.
		/// </summary>
		static IntPtr HEAD_ELEMENT_BAD_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='HEAD_ELEMENT_BAD']"
		[Register ("HEAD_ELEMENT_BAD")]
		public static global::Zebra.Settings.AlertCondition HeadElementBad {
			// HeadElementBad reads the Java static field anew on each access instead of keeping a
			// managed copy.
			get {
				if (HEAD_ELEMENT_BAD_jfieldId == IntPtr.Zero)
					HEAD_ELEMENT_BAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HEAD_ELEMENT_BAD", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HEAD_ELEMENT_BAD_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (HEAD_ELEMENT_BAD_jfieldId == IntPtr.Zero)
					HEAD_ELEMENT_BAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HEAD_ELEMENT_BAD", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Assigning HeadElementBad changes the Java-side field for all Java and managed
				// code that reads it afterwards.
				JNIEnv.SetStaticField (class_ref, HEAD_ELEMENT_BAD_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cached field ID backing HeadOpen.
		/// </summary>
		static IntPtr HEAD_OPEN_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='HEAD_OPEN']"
		[Register ("HEAD_OPEN")]
		public static global::Zebra.Settings.AlertCondition HeadOpen {
			get {
				if (HEAD_OPEN_jfieldId == IntPtr.Zero)
					HEAD_OPEN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HEAD_OPEN", "Lcom/zebra/sdk/settings/AlertCondition;");
				// The local reference fetched here is owned by this call only until the next line
				// hands it to the wrapper lookup.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HEAD_OPEN_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (HEAD_OPEN_jfieldId == IntPtr.Zero)
					HEAD_OPEN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HEAD_OPEN", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Converts the managed wrapper back into a JNI handle so that Java can store the
				// underlying object.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, HEAD_OPEN_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID for HEAD_TOO_HOT, resolved on first access by either accessor.
		/// </summary>
		static IntPtr HEAD_TOO_HOT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='HEAD_TOO_HOT']"
		[Register ("HEAD_TOO_HOT")]
		public static global::Zebra.Settings.AlertCondition HeadTooHot {
			get {
				if (HEAD_TOO_HOT_jfieldId == IntPtr.Zero)
					HEAD_TOO_HOT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HEAD_TOO_HOT", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HEAD_TOO_HOT_jfieldId);
				// Ownership of the fetched reference moves into the wrapper lookup here; a Java
				// null comes back as a managed null.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The setter needs the ID as well, so it repeats the lazy check rather than
				// assuming that a read came first.
				if (HEAD_TOO_HOT_jfieldId == IntPtr.Zero)
					HEAD_TOO_HOT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HEAD_TOO_HOT", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, HEAD_TOO_HOT_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// ID cache for INVALID_HEAD.
		/// </summary>
		static IntPtr INVALID_HEAD_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='INVALID_HEAD']"
		[Register ("INVALID_HEAD")]
		public static global::Zebra.Settings.AlertCondition InvalidHead {
			get {
				// If the lookup throws, the assignment never happens and the field stays zero, so
				// the next access tries the lookup again.
				if (INVALID_HEAD_jfieldId == IntPtr.Zero)
					INVALID_HEAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INVALID_HEAD", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INVALID_HEAD_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (INVALID_HEAD_jfieldId == IntPtr.Zero)
					INVALID_HEAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INVALID_HEAD", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, INVALID_HEAD_jfieldId, __value);
				// Releases the local handle for the InvalidHead value after the Java field holds
				// the object.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID backing LabelReady.
		/// </summary>
		static IntPtr LABEL_READY_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='LABEL_READY']"
		[Register ("LABEL_READY")]
		public static global::Zebra.Settings.AlertCondition LabelReady {
			get {
				if (LABEL_READY_jfieldId == IntPtr.Zero)
					LABEL_READY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LABEL_READY", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Reads LABEL_READY through the class handle that class_ref caches in
				// java_class_handle.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LABEL_READY_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (LABEL_READY_jfieldId == IntPtr.Zero)
					LABEL_READY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LABEL_READY", "Lcom/zebra/sdk/settings/AlertCondition;");
				// value may be any AlertCondition wrapper, or null, which becomes a zero handle.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, LABEL_READY_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cached ID for MCR_RESULT_READY.
		/// </summary>
		static IntPtr MCR_RESULT_READY_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='MCR_RESULT_READY']"
		[Register ("MCR_RESULT_READY")]
		public static global::Zebra.Settings.AlertCondition McrResultReady {
			get {
				// The first access resolves the ID, and later accesses skip this call entirely.
				if (MCR_RESULT_READY_jfieldId == IntPtr.Zero)
					MCR_RESULT_READY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MCR_RESULT_READY", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MCR_RESULT_READY_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MCR_RESULT_READY_jfieldId == IntPtr.Zero)
					MCR_RESULT_READY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MCR_RESULT_READY", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Stores the object in the Java field. The handle itself is still owned by this
				// setter and is released on the next line.
				JNIEnv.SetStaticField (class_ref, MCR_RESULT_READY_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// ID for the MEDIA_LOW field, shared by both accessors of MediaLow.
		/// </summary>
		static IntPtr MEDIA_LOW_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='MEDIA_LOW']"
		[Register ("MEDIA_LOW")]
		public static global::Zebra.Settings.AlertCondition MediaLow {
			get {
				if (MEDIA_LOW_jfieldId == IntPtr.Zero)
					MEDIA_LOW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MEDIA_LOW", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MEDIA_LOW_jfieldId);
				// Wraps the Java object as an AlertCondition, or returns null when the field holds
				// null.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MEDIA_LOW_jfieldId == IntPtr.Zero)
					MEDIA_LOW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MEDIA_LOW", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MEDIA_LOW_jfieldId, __value);
				// Each assignment creates and releases exactly one temporary local reference, so
				// repeated sets of MediaLow do not accumulate references.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cached ID for MOTOR_OVERTEMP.
		/// </summary>
		static IntPtr MOTOR_OVERTEMP_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='MOTOR_OVERTEMP']"
		[Register ("MOTOR_OVERTEMP")]
		public static global::Zebra.Settings.AlertCondition MotorOvertemp {
			get {
				// The signature string must match the Java field's declared type exactly. A
				// different class name here would fail the lookup even though a field named
				// MOTOR_OVERTEMP exists.
				if (MOTOR_OVERTEMP_jfieldId == IntPtr.Zero)
					MOTOR_OVERTEMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MOTOR_OVERTEMP", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MOTOR_OVERTEMP_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MOTOR_OVERTEMP_jfieldId == IntPtr.Zero)
					MOTOR_OVERTEMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MOTOR_OVERTEMP", "Lcom/zebra/sdk/settings/AlertCondition;");
				// A null value gives a zero handle, which stores a Java null in MOTOR_OVERTEMP.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MOTOR_OVERTEMP_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// ID cache for the NONE field, which is read and written through the None property.
		/// </summary>
		static IntPtr NONE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='NONE']"
		[Register ("NONE")]
		public static global::Zebra.Settings.AlertCondition None {
			get {
				if (NONE_jfieldId == IntPtr.Zero)
					NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Fetches the current NONE object as a local reference, addressed by class handle
				// and field ID.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NONE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NONE_jfieldId == IntPtr.Zero)
					NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Stores the new None value through the shared field ID.
				JNIEnv.SetStaticField (class_ref, NONE_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// ID cache for NO_READER_PRESENT.
		/// </summary>
		static IntPtr NO_READER_PRESENT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='NO_READER_PRESENT']"
		[Register ("NO_READER_PRESENT")]
		public static global::Zebra.Settings.AlertCondition NoReaderPresent {
			get {
				if (NO_READER_PRESENT_jfieldId == IntPtr.Zero)
					NO_READER_PRESENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_READER_PRESENT", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_READER_PRESENT_jfieldId);
				// Transfers and wraps the reference in one step, leaving nothing for this getter
				// to free.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NO_READER_PRESENT_jfieldId == IntPtr.Zero)
					NO_READER_PRESENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_READER_PRESENT", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, NO_READER_PRESENT_jfieldId, __value);
				// Pairs with the ToLocalJniHandle call two lines above, so the setter ends with no
				// local reference of its own still open.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID for PAPER_OUT, resolved lazily.
		/// </summary>
		static IntPtr PAPER_OUT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='PAPER_OUT']"
		[Register ("PAPER_OUT")]
		public static global::Zebra.Settings.AlertCondition PaperOut {
			get {
				if (PAPER_OUT_jfieldId == IntPtr.Zero)
					PAPER_OUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAPER_OUT", "Lcom/zebra/sdk/settings/AlertCondition;");
				// No AlertCondition instance takes part in reading a static field; only the class
				// handle and the ID are needed.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PAPER_OUT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PAPER_OUT_jfieldId == IntPtr.Zero)
					PAPER_OUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAPER_OUT", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Produces the handle that SetStaticField needs for PaperOut's new value.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PAPER_OUT_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cached field ID for PMCU_DOWNLOAD.
		/// </summary>
		static IntPtr PMCU_DOWNLOAD_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='PMCU_DOWNLOAD']"
		[Register ("PMCU_DOWNLOAD")]
		public static global::Zebra.Settings.AlertCondition PmcuDownload {
			get {
				// Resolves PMCU_DOWNLOAD against the class handle. Reading class_ref here may
				// itself trigger the one-time class search if no earlier member has done so.
				if (PMCU_DOWNLOAD_jfieldId == IntPtr.Zero)
					PMCU_DOWNLOAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PMCU_DOWNLOAD", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PMCU_DOWNLOAD_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PMCU_DOWNLOAD_jfieldId == IntPtr.Zero)
					PMCU_DOWNLOAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PMCU_DOWNLOAD", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PMCU_DOWNLOAD_jfieldId, __value);
				// Drops the temporary handle for PmcuDownload's value.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// ID for POWER_ON, zero before first use.
		/// </summary>
		static IntPtr POWER_ON_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='POWER_ON']"
		[Register ("POWER_ON")]
		public static global::Zebra.Settings.AlertCondition PowerOn {
			get {
				if (POWER_ON_jfieldId == IntPtr.Zero)
					POWER_ON_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POWER_ON", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, POWER_ON_jfieldId);
				// When no managed wrapper exists yet for the Java object, GetObject builds one
				// through the internal (IntPtr, JniHandleOwnership) constructor near the end of
				// the class.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (POWER_ON_jfieldId == IntPtr.Zero)
					POWER_ON_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POWER_ON", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Writes PowerOn's new object reference into the Java static field.
				JNIEnv.SetStaticField (class_ref, POWER_ON_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cache for the POWER_SUPPLY_OVER_TEMP field ID.
		/// </summary>
		static IntPtr POWER_SUPPLY_OVER_TEMP_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='POWER_SUPPLY_OVER_TEMP']"
		[Register ("POWER_SUPPLY_OVER_TEMP")]
		public static global::Zebra.Settings.AlertCondition PowerSupplyOverTemp {
			get {
				if (POWER_SUPPLY_OVER_TEMP_jfieldId == IntPtr.Zero)
					POWER_SUPPLY_OVER_TEMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POWER_SUPPLY_OVER_TEMP", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Fetches POWER_SUPPLY_OVER_TEMP's object as a local reference, to be handed on in
				// the next line.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, POWER_SUPPLY_OVER_TEMP_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (POWER_SUPPLY_OVER_TEMP_jfieldId == IntPtr.Zero)
					POWER_SUPPLY_OVER_TEMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POWER_SUPPLY_OVER_TEMP", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Wraps PowerSupplyOverTemp's value in a local JNI handle, or zero for null.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, POWER_SUPPLY_OVER_TEMP_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// ID cache for PQ_JOB_COMPLETED.
		/// </summary>
		static IntPtr PQ_JOB_COMPLETED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='PQ_JOB_COMPLETED']"
		[Register ("PQ_JOB_COMPLETED")]
		public static global::Zebra.Settings.AlertCondition PqJobCompleted {
			get {
				// Once this ID is set, it is never looked up again for the rest of the process.
				if (PQ_JOB_COMPLETED_jfieldId == IntPtr.Zero)
					PQ_JOB_COMPLETED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PQ_JOB_COMPLETED", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PQ_JOB_COMPLETED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PQ_JOB_COMPLETED_jfieldId == IntPtr.Zero)
					PQ_JOB_COMPLETED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PQ_JOB_COMPLETED", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PQ_JOB_COMPLETED_jfieldId, __value);
				// The local reference for PqJobCompleted is freed only after the store, because
				// SetStaticField still needs it.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID for PRINTER_PAUSED.
		/// </summary>
		static IntPtr PRINTER_PAUSED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='PRINTER_PAUSED']"
		[Register ("PRINTER_PAUSED")]
		public static global::Zebra.Settings.AlertCondition PrinterPaused {
			get {
				if (PRINTER_PAUSED_jfieldId == IntPtr.Zero)
					PRINTER_PAUSED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_PAUSED", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_PAUSED_jfieldId);
				// The TransferLocalRef flag matters here. With DoNotTransfer, the local reference
				// fetched above would not be released by the wrapper lookup.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_PAUSED_jfieldId == IntPtr.Zero)
					PRINTER_PAUSED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_PAUSED", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Stores PrinterPaused's new value under the cached ID.
				JNIEnv.SetStaticField (class_ref, PRINTER_PAUSED_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cached ID for PRINTHEAD_SHUTDOWN.
		/// </summary>
		static IntPtr PRINTHEAD_SHUTDOWN_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='PRINTHEAD_SHUTDOWN']"
		[Register ("PRINTHEAD_SHUTDOWN")]
		public static global::Zebra.Settings.AlertCondition PrintheadShutdown {
			get {
				// The lookup for PRINTHEAD_SHUTDOWN runs only while the cache is still zero.
				if (PRINTHEAD_SHUTDOWN_jfieldId == IntPtr.Zero)
					PRINTHEAD_SHUTDOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTHEAD_SHUTDOWN", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTHEAD_SHUTDOWN_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTHEAD_SHUTDOWN_jfieldId == IntPtr.Zero)
					PRINTHEAD_SHUTDOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTHEAD_SHUTDOWN", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Creates a new local handle for the PrintheadShutdown value.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PRINTHEAD_SHUTDOWN_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID backing ReplaceHead.
		/// </summary>
		static IntPtr REPLACE_HEAD_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='REPLACE_HEAD']"
		[Register ("REPLACE_HEAD")]
		public static global::Zebra.Settings.AlertCondition ReplaceHead {
			get {
				if (REPLACE_HEAD_jfieldId == IntPtr.Zero)
					REPLACE_HEAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "REPLACE_HEAD", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Reads REPLACE_HEAD as a local reference that the next line takes over.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, REPLACE_HEAD_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (REPLACE_HEAD_jfieldId == IntPtr.Zero)
					REPLACE_HEAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "REPLACE_HEAD", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, REPLACE_HEAD_jfieldId, __value);
				// Removes the temporary handle, so after the write only the Java field refers to
				// the object on behalf of this assignment.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// ID for RESTARTING, filled on the first get or set of Restarting.
		/// </summary>
		static IntPtr RESTARTING_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='RESTARTING']"
		[Register ("RESTARTING")]
		public static global::Zebra.Settings.AlertCondition Restarting {
			get {
				if (RESTARTING_jfieldId == IntPtr.Zero)
					RESTARTING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RESTARTING", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RESTARTING_jfieldId);
				// Wraps and returns the current RESTARTING object, or null.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (RESTARTING_jfieldId == IntPtr.Zero)
					RESTARTING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RESTARTING", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Writes Restarting's new value into the Java class.
				JNIEnv.SetStaticField (class_ref, RESTARTING_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cached ID for REWIND_FULL.
		/// </summary>
		static IntPtr REWIND_FULL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='REWIND_FULL']"
		[Register ("REWIND_FULL")]
		public static global::Zebra.Settings.AlertCondition RewindFull {
			get {
				// Each constant has its own ID field because JNI field IDs identify a single
				// field. One cached ID cannot serve REWIND_FULL and another constant.
				if (REWIND_FULL_jfieldId == IntPtr.Zero)
					REWIND_FULL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "REWIND_FULL", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, REWIND_FULL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (REWIND_FULL_jfieldId == IntPtr.Zero)
					REWIND_FULL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "REWIND_FULL", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Handle for the RewindFull value; a null value becomes zero.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, REWIND_FULL_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cached ID of RFID_ERROR.
		/// </summary>
		static IntPtr RFID_ERROR_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='RFID_ERROR']"
		[Register ("RFID_ERROR")]
		public static global::Zebra.Settings.AlertCondition RfidError {
			get {
				if (RFID_ERROR_jfieldId == IntPtr.Zero)
					RFID_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RFID_ERROR", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Reads the RFID_ERROR field by class handle and cached ID.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RFID_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (RFID_ERROR_jfieldId == IntPtr.Zero)
					RFID_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RFID_ERROR", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, RFID_ERROR_jfieldId, __value);
				// Frees the temporary handle for RfidError after the store.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// ID cache for RIBBON_IN_WARNING.
		/// </summary>
		static IntPtr RIBBON_IN_WARNING_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='RIBBON_IN_WARNING']"
		[Register ("RIBBON_IN_WARNING")]
		public static global::Zebra.Settings.AlertCondition RibbonInWarning {
			get {
				if (RIBBON_IN_WARNING_jfieldId == IntPtr.Zero)
					RIBBON_IN_WARNING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RIBBON_IN_WARNING", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RIBBON_IN_WARNING_jfieldId);
				// Returns the wrapper for RIBBON_IN_WARNING's current object, or null.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (RIBBON_IN_WARNING_jfieldId == IntPtr.Zero)
					RIBBON_IN_WARNING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RIBBON_IN_WARNING", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Writes the RibbonInWarning value through the shared ID.
				JNIEnv.SetStaticField (class_ref, RIBBON_IN_WARNING_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID for RIBBON_LOW.
		/// </summary>
		static IntPtr RIBBON_LOW_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='RIBBON_LOW']"
		[Register ("RIBBON_LOW")]
		public static global::Zebra.Settings.AlertCondition RibbonLow {
			get {
				// The first use of either RibbonLow accessor resolves RIBBON_LOW's ID here.
				if (RIBBON_LOW_jfieldId == IntPtr.Zero)
					RIBBON_LOW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RIBBON_LOW", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RIBBON_LOW_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (RIBBON_LOW_jfieldId == IntPtr.Zero)
					RIBBON_LOW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RIBBON_LOW", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, RIBBON_LOW_jfieldId, __value);
				// Drops the handle for RibbonLow's value, keeping the setter free of leftover
				// local references.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cache for RIBBON_OUT's field ID.
		/// </summary>
		static IntPtr RIBBON_OUT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='RIBBON_OUT']"
		[Register ("RIBBON_OUT")]
		public static global::Zebra.Settings.AlertCondition RibbonOut {
			get {
				if (RIBBON_OUT_jfieldId == IntPtr.Zero)
					RIBBON_OUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RIBBON_OUT", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Fetches RIBBON_OUT as a local reference.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RIBBON_OUT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (RIBBON_OUT_jfieldId == IntPtr.Zero)
					RIBBON_OUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RIBBON_OUT", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Turns RibbonOut's managed value into a JNI handle for the store.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, RIBBON_OUT_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID for SGD_SET.
		/// </summary>
		static IntPtr SGD_SET_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='SGD_SET']"
		[Register ("SGD_SET")]
		public static global::Zebra.Settings.AlertCondition SgdSet {
			get {
				if (SGD_SET_jfieldId == IntPtr.Zero)
					SGD_SET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SGD_SET", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SGD_SET_jfieldId);
				// Returns the SGD_SET object wrapped as AlertCondition, handing the local
				// reference to the wrapper lookup.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SGD_SET_jfieldId == IntPtr.Zero)
					SGD_SET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SGD_SET", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Stores SgdSet's value in the Java static field.
				JNIEnv.SetStaticField (class_ref, SGD_SET_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// ID cache for SHUTTING_DOWN.
		/// </summary>
		static IntPtr SHUTTING_DOWN_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='SHUTTING_DOWN']"
		[Register ("SHUTTING_DOWN")]
		public static global::Zebra.Settings.AlertCondition ShuttingDown {
			get {
				// Resolves SHUTTING_DOWN only on the first access.
				if (SHUTTING_DOWN_jfieldId == IntPtr.Zero)
					SHUTTING_DOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SHUTTING_DOWN", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SHUTTING_DOWN_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SHUTTING_DOWN_jfieldId == IntPtr.Zero)
					SHUTTING_DOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SHUTTING_DOWN", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SHUTTING_DOWN_jfieldId, __value);
				// Frees ShuttingDown's temporary handle after the write.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID for THERMISTOR_FAULT.
		/// </summary>
		static IntPtr THERMISTOR_FAULT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='THERMISTOR_FAULT']"
		[Register ("THERMISTOR_FAULT")]
		public static global::Zebra.Settings.AlertCondition ThermistorFault {
			get {
				if (THERMISTOR_FAULT_jfieldId == IntPtr.Zero)
					THERMISTOR_FAULT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THERMISTOR_FAULT", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Reads THERMISTOR_FAULT afresh on each call.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THERMISTOR_FAULT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (THERMISTOR_FAULT_jfieldId == IntPtr.Zero)
					THERMISTOR_FAULT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THERMISTOR_FAULT", "Lcom/zebra/sdk/settings/AlertCondition;");
				// Handle for ThermistorFault's value, owned by this setter until it is deleted
				// below.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, THERMISTOR_FAULT_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cached ID for ZBI_BASIC_FORCED_ERROR.
		/// </summary>
		static IntPtr ZBI_BASIC_FORCED_ERROR_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='ZBI_BASIC_FORCED_ERROR']"
		[Register ("ZBI_BASIC_FORCED_ERROR")]
		public static global::Zebra.Settings.AlertCondition ZbiBasicForcedError {
			get {
				if (ZBI_BASIC_FORCED_ERROR_jfieldId == IntPtr.Zero)
					ZBI_BASIC_FORCED_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZBI_BASIC_FORCED_ERROR", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ZBI_BASIC_FORCED_ERROR_jfieldId);
				// Wraps ZBI_BASIC_FORCED_ERROR's object, taking over the local reference.
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ZBI_BASIC_FORCED_ERROR_jfieldId == IntPtr.Zero)
					ZBI_BASIC_FORCED_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZBI_BASIC_FORCED_ERROR", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Stores ZbiBasicForcedError's value.
				JNIEnv.SetStaticField (class_ref, ZBI_BASIC_FORCED_ERROR_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Field ID for ZBI_BASIC_RUNTIME_ERROR, the last of the per-constant caches.
		/// </summary>
		static IntPtr ZBI_BASIC_RUNTIME_ERROR_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/field[@name='ZBI_BASIC_RUNTIME_ERROR']"
		[Register ("ZBI_BASIC_RUNTIME_ERROR")]
		public static global::Zebra.Settings.AlertCondition ZbiBasicRuntimeError {
			get {
				// Resolves ZBI_BASIC_RUNTIME_ERROR lazily, like every other constant above.
				if (ZBI_BASIC_RUNTIME_ERROR_jfieldId == IntPtr.Zero)
					ZBI_BASIC_RUNTIME_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZBI_BASIC_RUNTIME_ERROR", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ZBI_BASIC_RUNTIME_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ZBI_BASIC_RUNTIME_ERROR_jfieldId == IntPtr.Zero)
					ZBI_BASIC_RUNTIME_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZBI_BASIC_RUNTIME_ERROR", "Lcom/zebra/sdk/settings/AlertCondition;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ZBI_BASIC_RUNTIME_ERROR_jfieldId, __value);
				// Releases ZbiBasicRuntimeError's temporary handle.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Reference to the Java class, filled by the first class_ref read and reused afterwards.
		/// Every field and method lookup in this class depends on it.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every accessor and method calls class_ref, often more than once per call. Passing
		/// java_class_handle by ref lets FindClass skip the class search once the handle is
		/// nonzero.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// The class name uses slashes, the JNI form of a Java package path, not dots.
				return JNIEnv.FindClass ("com/zebra/sdk/settings/AlertCondition", ref java_class_handle);
			}
		}

		/// <summary>
		/// Reports this binding's Java class to the Java.Lang.Object base, which uses it with
		/// ThresholdType when deciding how to dispatch calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed counterpart of ThresholdClass. Because the class is sealed, no subclass can
		/// report a different type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AlertCondition); }
		}

		/// <summary>
		/// Wraps an existing Java reference, with transfer telling the base class what to do with
		/// the handle. Because the constructor is internal, outside code gets instances only from
		/// the properties, the static methods or wrapper lookups.
		/// </summary>
		internal AlertCondition (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method ID cache for the static Java method createAlertCondition(String), resolved lazily
		/// like the field IDs.
		/// </summary>
		static IntPtr id_createAlertCondition_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/method[@name='createAlertCondition' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("createAlertCondition", "(Ljava/lang/String;)Lcom/zebra/sdk/settings/AlertCondition;", "")]
		public static unsafe global::Zebra.Settings.AlertCondition CreateAlertCondition (string condition)
		{
			// The signature declares one java.lang.String parameter and an AlertCondition result,
			// and it must match the Java method exactly for the lookup to succeed.
			if (id_createAlertCondition_Ljava_lang_String_ == IntPtr.Zero)
				id_createAlertCondition_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createAlertCondition", "(Ljava/lang/String;)Lcom/zebra/sdk/settings/AlertCondition;");
			// NewString copies the managed string into a new Java String and returns a local
			// reference. A null condition gives a zero handle, which is passed to Java as null.
			IntPtr native_condition = JNIEnv.NewString (condition);
			// The Java result is a local reference that TransferLocalRef hands to the wrapper
			// lookup. A zero result becomes a managed null.
			global::Zebra.Settings.AlertCondition __ret = global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createAlertCondition_Ljava_lang_String_, new JValue (native_condition)), JniHandleOwnership.TransferLocalRef);
			// The argument string is released only after the call returns, because Java must be
			// able to read it for the whole call.
			JNIEnv.DeleteLocalRef (native_condition);
			return __ret;
		}

		/// <summary>
		/// Method ID cache for the enum's static valueOf(String).
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/settings/AlertCondition;", "")]
		public static unsafe global::Zebra.Settings.AlertCondition ValueOf (string name)
		{
			// Resolved on the first ValueOf call and reused after that.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/settings/AlertCondition;");
			// valueOf on a Java enum matches the exact, case-sensitive constant name.
			// ValueOf("PAPER_OUT") succeeds, while "paper_out" or any undeclared name makes Java
			// throw IllegalArgumentException, and a null name makes it throw NullPointerException.
			IntPtr native_name = JNIEnv.NewString (name);
			// Wraps the returned constant, with ownership of the returned local reference moving
			// to the wrapper lookup.
			global::Zebra.Settings.AlertCondition __ret = global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_name)), JniHandleOwnership.TransferLocalRef);
			// Frees the Java copy of name once valueOf has returned.
			JNIEnv.DeleteLocalRef (native_name);
			return __ret;
		}

		/// <summary>
		/// Cached method ID for the no-argument static values().
		/// </summary>
		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.settings']/class[@name='AlertCondition']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/zebra/sdk/settings/AlertCondition;", "")]
		public static unsafe global::Zebra.Settings.AlertCondition[] Values ()
		{
			// The signature with empty parentheses and a leading [ in the result declares no
			// parameters and an array of AlertCondition.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/settings/AlertCondition;");
			// For a Java enum, values() returns a new Java array holding every constant in
			// declaration order. GetArray copies its elements into a managed AlertCondition array,
			// and TransferLocalRef lets it release the Java array reference afterwards.
			return (global::Zebra.Settings.AlertCondition[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Zebra.Settings.AlertCondition));
		}

	}
}
