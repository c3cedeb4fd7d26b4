/*
 * Exposes a Java utility class to managed code through JNI: static string fields become read/write
 * properties, static methods become managed calls, and two nested Java classes get their own peer
 * types. Each member looks up its JNI field or method ID on first use and keeps it in a static
 * IntPtr, resolving the class through class_ref. Strings, arrays and streams are turned into JNI
 * local references before a call and released in finally blocks. Returned objects are turned back
 * into managed strings, arrays or lists, and the conversion takes ownership of the returned local
 * reference.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZPLUtilities']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/ZPLUtilities", DoNotGenerateAcw=true)]
	public class ZPLUtilities : global::Java.Lang.Object {

		/// <summary>
		/// The Register attribute ties each constant to the Java field of that name. As C# const
		/// values they are copied into every calling assembly at compile time, so a change here
		/// reaches callers only when those callers are rebuilt.
		/// </summary>
		[Register ("FILE_DRIVE_INFO_SETTING_NAME")]
		public const string FileDriveInfoSettingName = (string) "file.drive_info";

		[Register ("FILE_DRIVE_LISTING_SETTING_NAME")]
		public const string FileDriveListingSettingName = (string) "file.drive_listing";

		/// <summary>
		/// The three int constants below are character codes stored as int. The string properties
		/// further down are read live from the Java side and are not derived from these numbers.
		/// </summary>
		[Register ("ZPL_INTERNAL_COMMAND_PREFIX_CHAR")]
		public const int ZplInternalCommandPrefixChar = (int) 16;

		[Register ("ZPL_INTERNAL_DELIMITER_CHAR")]
		public const int ZplInternalDelimiterChar = (int) 31;

		[Register ("ZPL_INTERNAL_FORMAT_PREFIX_CHAR")]
		public const int ZplInternalFormatPrefixChar = (int) 30;

		/// <summary>
		/// Holds the JNI field ID for PRINTER_CALIBRATE. It stays IntPtr.Zero until the getter or
		/// setter first runs, and is then looked up once and reused for the life of the process.
		/// </summary>
		static IntPtr PRINTER_CALIBRATE_jfieldId;

		[Register ("PRINTER_CALIBRATE")]
		public static string PrinterCalibrate {
			get {
				// Both accessors repeat this lazy lookup, so whichever one runs first fills the
				// cached ID. The lookup goes through class_ref, which loads the Java class if it
				// is not yet cached.
				if (PRINTER_CALIBRATE_jfieldId == IntPtr.Zero)
					PRINTER_CALIBRATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_CALIBRATE", "Ljava/lang/String;");
				// Reads the Java static field itself, so any change made on the Java side shows up
				// here on the next read; nothing is cached on the managed side.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_CALIBRATE_jfieldId);
				// TransferLocalRef makes GetString own the local reference and release it after
				// copying the characters. A null Java field comes back as null.
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_CALIBRATE_jfieldId == IntPtr.Zero)
					PRINTER_CALIBRATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_CALIBRATE", "Ljava/lang/String;");
				// NewString makes a new Java string as a local reference. The finally block
				// deletes that reference even if SetStaticField throws, so repeated writes do not
				// pile up local references.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// This overwrites the Java static field for every Java caller in the process,
					// not only for managed code.
					JNIEnv.SetStaticField (class_ref, PRINTER_CALIBRATE_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Works the same way as PrinterCalibrate: a lazily cached field ID, a live read through
		/// GetStaticObjectField, and a write through a temporary local string reference.
		/// </summary>
		static IntPtr PRINTER_CONFIG_LABEL_jfieldId;

		[Register ("PRINTER_CONFIG_LABEL")]
		public static string PrinterConfigLabel {
			get {
				if (PRINTER_CONFIG_LABEL_jfieldId == IntPtr.Zero)
					PRINTER_CONFIG_LABEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_CONFIG_LABEL", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_CONFIG_LABEL_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_CONFIG_LABEL_jfieldId == IntPtr.Zero)
					PRINTER_CONFIG_LABEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_CONFIG_LABEL", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, PRINTER_CONFIG_LABEL_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same accessor pattern with its own cached ID. Each property keeps a separate ID field,
		/// because a field ID found for one Java field name cannot be reused for another.
		/// </summary>
		static IntPtr PRINTER_DIRECTORY_LABEL_jfieldId;

		[Register ("PRINTER_DIRECTORY_LABEL")]
		public static string PrinterDirectoryLabel {
			get {
				if (PRINTER_DIRECTORY_LABEL_jfieldId == IntPtr.Zero)
					PRINTER_DIRECTORY_LABEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_DIRECTORY_LABEL", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_DIRECTORY_LABEL_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_DIRECTORY_LABEL_jfieldId == IntPtr.Zero)
					PRINTER_DIRECTORY_LABEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_DIRECTORY_LABEL", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, PRINTER_DIRECTORY_LABEL_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The Java field name and the signature "Ljava/lang/String;" passed to GetStaticFieldID
		/// must match the Java declaration exactly, or the lookup fails when first used.
		/// </summary>
		static IntPtr PRINTER_GET_STORAGE_INFO_COMMAND_jfieldId;

		[Register ("PRINTER_GET_STORAGE_INFO_COMMAND")]
		public static string PrinterGetStorageInfoCommand {
			get {
				if (PRINTER_GET_STORAGE_INFO_COMMAND_jfieldId == IntPtr.Zero)
					PRINTER_GET_STORAGE_INFO_COMMAND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_GET_STORAGE_INFO_COMMAND", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_GET_STORAGE_INFO_COMMAND_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_GET_STORAGE_INFO_COMMAND_jfieldId == IntPtr.Zero)
					PRINTER_GET_STORAGE_INFO_COMMAND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_GET_STORAGE_INFO_COMMAND", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, PRINTER_GET_STORAGE_INFO_COMMAND_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same lazy-ID read/write pattern as the properties above, bound to
		/// PRINTER_GET_SUPER_HOST_STATUS.
		/// </summary>
		static IntPtr PRINTER_GET_SUPER_HOST_STATUS_jfieldId;

		[Register ("PRINTER_GET_SUPER_HOST_STATUS")]
		public static string PrinterGetSuperHostStatus {
			get {
				if (PRINTER_GET_SUPER_HOST_STATUS_jfieldId == IntPtr.Zero)
					PRINTER_GET_SUPER_HOST_STATUS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_GET_SUPER_HOST_STATUS", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_GET_SUPER_HOST_STATUS_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_GET_SUPER_HOST_STATUS_jfieldId == IntPtr.Zero)
					PRINTER_GET_SUPER_HOST_STATUS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_GET_SUPER_HOST_STATUS", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, PRINTER_GET_SUPER_HOST_STATUS_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to PRINTER_INFO.
		/// </summary>
		static IntPtr PRINTER_INFO_jfieldId;

		[Register ("PRINTER_INFO")]
		public static string PrinterInfo {
			get {
				if (PRINTER_INFO_jfieldId == IntPtr.Zero)
					PRINTER_INFO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_INFO", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_INFO_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_INFO_jfieldId == IntPtr.Zero)
					PRINTER_INFO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_INFO", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, PRINTER_INFO_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to PRINTER_NETWORK_CONFIG_LABEL.
		/// </summary>
		static IntPtr PRINTER_NETWORK_CONFIG_LABEL_jfieldId;

		[Register ("PRINTER_NETWORK_CONFIG_LABEL")]
		public static string PrinterNetworkConfigLabel {
			get {
				if (PRINTER_NETWORK_CONFIG_LABEL_jfieldId == IntPtr.Zero)
					PRINTER_NETWORK_CONFIG_LABEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_NETWORK_CONFIG_LABEL", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_NETWORK_CONFIG_LABEL_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_NETWORK_CONFIG_LABEL_jfieldId == IntPtr.Zero)
					PRINTER_NETWORK_CONFIG_LABEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_NETWORK_CONFIG_LABEL", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, PRINTER_NETWORK_CONFIG_LABEL_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to PRINTER_RESET.
		/// </summary>
		static IntPtr PRINTER_RESET_jfieldId;

		[Register ("PRINTER_RESET")]
		public static string PrinterReset {
			get {
				if (PRINTER_RESET_jfieldId == IntPtr.Zero)
					PRINTER_RESET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_RESET", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_RESET_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_RESET_jfieldId == IntPtr.Zero)
					PRINTER_RESET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_RESET", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, PRINTER_RESET_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to PRINTER_RESET_NETWORK.
		/// </summary>
		static IntPtr PRINTER_RESET_NETWORK_jfieldId;

		[Register ("PRINTER_RESET_NETWORK")]
		public static string PrinterResetNetwork {
			get {
				if (PRINTER_RESET_NETWORK_jfieldId == IntPtr.Zero)
					PRINTER_RESET_NETWORK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_RESET_NETWORK", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_RESET_NETWORK_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_RESET_NETWORK_jfieldId == IntPtr.Zero)
					PRINTER_RESET_NETWORK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_RESET_NETWORK", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, PRINTER_RESET_NETWORK_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to PRINTER_RESTORE_DEFAULTS.
		/// </summary>
		static IntPtr PRINTER_RESTORE_DEFAULTS_jfieldId;

		[Register ("PRINTER_RESTORE_DEFAULTS")]
		public static string PrinterRestoreDefaults {
			get {
				if (PRINTER_RESTORE_DEFAULTS_jfieldId == IntPtr.Zero)
					PRINTER_RESTORE_DEFAULTS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_RESTORE_DEFAULTS", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_RESTORE_DEFAULTS_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_RESTORE_DEFAULTS_jfieldId == IntPtr.Zero)
					PRINTER_RESTORE_DEFAULTS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_RESTORE_DEFAULTS", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, PRINTER_RESTORE_DEFAULTS_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to PRINTER_STATUS.
		/// </summary>
		static IntPtr PRINTER_STATUS_jfieldId;

		[Register ("PRINTER_STATUS")]
		public static string PrinterStatus {
			get {
				if (PRINTER_STATUS_jfieldId == IntPtr.Zero)
					PRINTER_STATUS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_STATUS", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_STATUS_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_STATUS_jfieldId == IntPtr.Zero)
					PRINTER_STATUS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_STATUS", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, PRINTER_STATUS_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The string counterparts of the int prefix and delimiter constants are read from Java
		/// fields at run time, unlike the const values above.
		/// </summary>
		static IntPtr ZPL_INTERNAL_COMMAND_PREFIX_jfieldId;

		[Register ("ZPL_INTERNAL_COMMAND_PREFIX")]
		public static string ZplInternalCommandPrefix {
			get {
				if (ZPL_INTERNAL_COMMAND_PREFIX_jfieldId == IntPtr.Zero)
					ZPL_INTERNAL_COMMAND_PREFIX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL_INTERNAL_COMMAND_PREFIX", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ZPL_INTERNAL_COMMAND_PREFIX_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ZPL_INTERNAL_COMMAND_PREFIX_jfieldId == IntPtr.Zero)
					ZPL_INTERNAL_COMMAND_PREFIX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL_INTERNAL_COMMAND_PREFIX", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, ZPL_INTERNAL_COMMAND_PREFIX_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to ZPL_INTERNAL_DELIMITER.
		/// </summary>
		static IntPtr ZPL_INTERNAL_DELIMITER_jfieldId;

		[Register ("ZPL_INTERNAL_DELIMITER")]
		public static string ZplInternalDelimiter {
			get {
				if (ZPL_INTERNAL_DELIMITER_jfieldId == IntPtr.Zero)
					ZPL_INTERNAL_DELIMITER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL_INTERNAL_DELIMITER", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ZPL_INTERNAL_DELIMITER_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ZPL_INTERNAL_DELIMITER_jfieldId == IntPtr.Zero)
					ZPL_INTERNAL_DELIMITER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL_INTERNAL_DELIMITER", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, ZPL_INTERNAL_DELIMITER_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to ZPL_INTERNAL_FORMAT_PREFIX.
		/// </summary>
		static IntPtr ZPL_INTERNAL_FORMAT_PREFIX_jfieldId;

		[Register ("ZPL_INTERNAL_FORMAT_PREFIX")]
		public static string ZplInternalFormatPrefix {
			get {
				if (ZPL_INTERNAL_FORMAT_PREFIX_jfieldId == IntPtr.Zero)
					ZPL_INTERNAL_FORMAT_PREFIX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL_INTERNAL_FORMAT_PREFIX", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ZPL_INTERNAL_FORMAT_PREFIX_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ZPL_INTERNAL_FORMAT_PREFIX_jfieldId == IntPtr.Zero)
					ZPL_INTERNAL_FORMAT_PREFIX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL_INTERNAL_FORMAT_PREFIX", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetStaticField (class_ref, ZPL_INTERNAL_FORMAT_PREFIX_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cache slot that JNIEnv.FindClass fills by ref on the first lookup. Every field and
		/// method ID in this outer class is resolved against the class it holds.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Each read calls FindClass with the cache slot, so the class is looked up only while
		/// java_class_handle is still zero. After that the stored handle is returned.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/ZPLUtilities", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java.Lang.Object base compares ThresholdClass and ThresholdType with the runtime
		/// type to tell an instance of exactly this type from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ZPLUtilities); }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. The transfer argument
		/// says whether this wrapper takes over the given reference.
		/// </summary>
		protected ZPLUtilities (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached ID of the Java no-argument constructor. It is only needed when the exact type
		/// ZPLUtilities is being created.
		/// </summary>
		static IntPtr id_ctor;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZPLUtilities']/constructor[@name='ZPLUtilities' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public ZPLUtilities () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle here means the Java object already exists and this managed peer is
			// being attached to it, so no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs its own Java peer class. Creation therefore goes by the
			// runtime type and the "()V" signature instead of by this class's constructor ID.
			if (GetType () != typeof (ZPLUtilities)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// For ZPLUtilities itself, the constructor ID is looked up once and then reused.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// StartCreateInstance allocates the Java object, and SetHandle binds it to this
			// wrapper before FinishCreateInstance runs the Java constructor. This order means the
			// peer is already registered if the constructor calls back into managed code.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Cached static method ID, keyed by both name and signature. A separate field is needed
		/// for every overload.
		/// </summary>
		static IntPtr id_decorateWithCommandPrefix_Ljava_lang_String_;

		[Register ("decorateWithCommandPrefix", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static string DecorateWithCommandPrefix (string p0)
		{
			if (id_decorateWithCommandPrefix_Ljava_lang_String_ == IntPtr.Zero)
				id_decorateWithCommandPrefix_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "decorateWithCommandPrefix", "(Ljava/lang/String;)Ljava/lang/String;");
			// The input string becomes a local reference that the finally block releases. The
			// result reference is consumed by GetString, so both sides are freed whether or not
			// the call succeeds.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				// Any Java exception raised by the call surfaces as a managed exception, and the
				// finally block still runs, so the argument reference is not leaked.
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_decorateWithCommandPrefix_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Same call shape as DecorateWithCommandPrefix: one string in, one string out, each with
		/// its own cached method ID.
		/// </summary>
		static IntPtr id_decorateWithFormatPrefix_Ljava_lang_String_;

		[Register ("decorateWithFormatPrefix", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static string DecorateWithFormatPrefix (string p0)
		{
			if (id_decorateWithFormatPrefix_Ljava_lang_String_ == IntPtr.Zero)
				id_decorateWithFormatPrefix_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "decorateWithFormatPrefix", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_decorateWithFormatPrefix_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The cached ID encodes the full JNI signature: a String array and a String in, a String
		/// array out.
		/// </summary>
		static IntPtr id_filterFileList_arrayLjava_lang_String_Ljava_lang_String_;

		[Register ("filterFileList", "([Ljava/lang/String;Ljava/lang/String;)[Ljava/lang/String;", "")]
		public static string[] FilterFileList (string[] p0, string p1)
		{
			if (id_filterFileList_arrayLjava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_filterFileList_arrayLjava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "filterFileList", "([Ljava/lang/String;Ljava/lang/String;)[Ljava/lang/String;");
			// NewArray copies the managed array into a new Java String array, so the Java method
			// works on a copy and not on p0 itself.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// GetArray builds a new managed string[] from the returned Java array and takes
				// ownership of its local reference.
				return (string[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_filterFileList_arrayLjava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
				// CopyArray writes the Java array's elements back into p0, so any change the Java
				// method made to its array argument shows up in the caller's array. The delete is
				// guarded by the same null check.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps p0 reachable until the copy-back has finished.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// The cached ID's name mirrors the signature: char, String, char, String, int, String,
		/// returning String.
		/// </summary>
		static IntPtr id_getDYPrefix_CLjava_lang_String_CLjava_lang_String_ILjava_lang_String_;

		[Register ("getDYPrefix", "(CLjava/lang/String;CLjava/lang/String;ILjava/lang/String;)Ljava/lang/String;", "")]
		public static string GetDYPrefix (char p0, string p1, char p2, string p3, int p4, string p5)
		{
			if (id_getDYPrefix_CLjava_lang_String_CLjava_lang_String_ILjava_lang_String_ == IntPtr.Zero)
				id_getDYPrefix_CLjava_lang_String_CLjava_lang_String_ILjava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getDYPrefix", "(CLjava/lang/String;CLjava/lang/String;ILjava/lang/String;)Ljava/lang/String;");
			// Only the three string arguments need JNI local references. The two chars and the int
			// go straight into JValue as primitives and need no cleanup.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			try {
				// Argument order must match the JNI signature exactly, because JValue slots are
				// read by position and not by type.
				JValue[] __args = new JValue [6];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (p4);
				__args [5] = new JValue (native_p5);
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_getDYPrefix_CLjava_lang_String_CLjava_lang_String_ILjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Each string reference is released on its own line, so all three are freed even
				// when the call throws.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p5);
			}
		}

		/// <summary>
		/// Cached ID for a method that takes a String and returns a Java int.
		/// </summary>
		static IntPtr id_getDpmm_Ljava_lang_String_;

		[Register ("getDpmm", "(Ljava/lang/String;)I", "")]
		public static int GetDpmm (string p0)
		{
			if (id_getDpmm_Ljava_lang_String_ == IntPtr.Zero)
				id_getDpmm_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getDpmm", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				// A primitive int comes back directly from CallStaticIntMethod, so only the
				// argument reference needs releasing.
				return JNIEnv.CallStaticIntMethod (class_ref, id_getDpmm_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Same single-string-in, string-out shape as the decorate methods.
		/// </summary>
		static IntPtr id_getHZO_Ljava_lang_String_;

		[Register ("getHZO", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static string GetHZO (string p0)
		{
			if (id_getHZO_Ljava_lang_String_ == IntPtr.Zero)
				id_getHZO_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getHZO", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_getHZO_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID for a String-to-boolean method.
		/// </summary>
		static IntPtr id_isValidZplFirmware_Ljava_lang_String_;

		[Register ("isValidZplFirmware", "(Ljava/lang/String;)Z", "")]
		public static bool IsValidZplFirmware (string p0)
		{
			if (id_isValidZplFirmware_Ljava_lang_String_ == IntPtr.Zero)
				id_isValidZplFirmware_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "isValidZplFirmware", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				// CallStaticBooleanMethod returns the Java boolean as a managed bool, so no result
				// reference has to be handled.
				return JNIEnv.CallStaticBooleanMethod (class_ref, id_isValidZplFirmware_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID for a method that returns java.util.List.
		/// </summary>
		static IntPtr id_parseFileDriveInfoJson_Ljava_lang_String_;

		[Register ("parseFileDriveInfoJson", "(Ljava/lang/String;)Ljava/util/List;", "")]
		public static IList<global::Zebra.Printer.StorageInfo> ParseFileDriveInfoJson (string p0)
		{
			if (id_parseFileDriveInfoJson_Ljava_lang_String_ == IntPtr.Zero)
				id_parseFileDriveInfoJson_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "parseFileDriveInfoJson", "(Ljava/lang/String;)Ljava/util/List;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				// FromJniHandle wraps the returned Java list in a managed IList whose items are
				// typed as StorageInfo, taking ownership of the local reference.
				return global::Android.Runtime.JavaList<global::Zebra.Printer.StorageInfo>.FromJniHandle (JNIEnv.CallStaticObjectMethod (class_ref, id_parseFileDriveInfoJson_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Has the same return type and marshalling as ParseFileDriveInfoJson and differs only in
		/// the Java method it calls.
		/// </summary>
		static IntPtr id_parseHWCommand_Ljava_lang_String_;

		[Register ("parseHWCommand", "(Ljava/lang/String;)Ljava/util/List;", "")]
		public static IList<global::Zebra.Printer.StorageInfo> ParseHWCommand (string p0)
		{
			if (id_parseHWCommand_Ljava_lang_String_ == IntPtr.Zero)
				id_parseHWCommand_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "parseHWCommand", "(Ljava/lang/String;)Ljava/util/List;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				return global::Android.Runtime.JavaList<global::Zebra.Printer.StorageInfo>.FromJniHandle (JNIEnv.CallStaticObjectMethod (class_ref, id_parseHWCommand_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Same string-in, string-out shape, with its own cached method ID.
		/// </summary>
		static IntPtr id_replaceAllWithInternalCharacters_Ljava_lang_String_;

		[Register ("replaceAllWithInternalCharacters", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static string ReplaceAllWithInternalCharacters (string p0)
		{
			if (id_replaceAllWithInternalCharacters_Ljava_lang_String_ == IntPtr.Zero)
				id_replaceAllWithInternalCharacters_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "replaceAllWithInternalCharacters", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_replaceAllWithInternalCharacters_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The spelling "Delimeter" is part of the Java method name passed to GetStaticMethodID and
		/// has to stay as written for the lookup to succeed.
		/// </summary>
		static IntPtr id_replaceAllWithInternalDelimeter_Ljava_lang_String_;

		[Register ("replaceAllWithInternalDelimeter", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static string ReplaceAllWithInternalDelimeter (string p0)
		{
			if (id_replaceAllWithInternalDelimeter_Ljava_lang_String_ == IntPtr.Zero)
				id_replaceAllWithInternalDelimeter_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "replaceAllWithInternalDelimeter", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_replaceAllWithInternalDelimeter_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// This is the first of three overloads sharing one Java name. Each has its own ID field
		/// because JNI tells overloads apart by signature: "([B)[B" here.
		/// </summary>
		static IntPtr id_replaceInternalCharactersWithReadableCharacters_arrayB;

		[Register ("replaceInternalCharactersWithReadableCharacters", "([B)[B", "")]
		public static byte[] ReplaceInternalCharactersWithReadableCharacters (byte[] p0)
		{
			if (id_replaceInternalCharactersWithReadableCharacters_arrayB == IntPtr.Zero)
				id_replaceInternalCharactersWithReadableCharacters_arrayB = JNIEnv.GetStaticMethodID (class_ref, "replaceInternalCharactersWithReadableCharacters", "([B)[B");
			// The byte array is copied into a new Java byte array. The copy-back in the finally
			// block then mirrors the pattern used by FilterFileList.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				// The returned Java byte array is copied into a new managed byte[]. It is a
				// separate array from p0.
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_replaceInternalCharactersWithReadableCharacters_arrayB, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// ID for the stream overload, whose signature is OutputStream followed by InputStream and
		/// which returns nothing.
		/// </summary>
		static IntPtr id_replaceInternalCharactersWithReadableCharacters_Ljava_io_OutputStream_Ljava_io_InputStream_;

		[Register ("replaceInternalCharactersWithReadableCharacters", "(Ljava/io/OutputStream;Ljava/io/InputStream;)V", "")]
		public static void ReplaceInternalCharactersWithReadableCharacters (global::System.IO.Stream p0, global::System.IO.Stream p1)
		{
			if (id_replaceInternalCharactersWithReadableCharacters_Ljava_io_OutputStream_Ljava_io_InputStream_ == IntPtr.Zero)
				id_replaceInternalCharactersWithReadableCharacters_Ljava_io_OutputStream_Ljava_io_InputStream_ = JNIEnv.GetStaticMethodID (class_ref, "replaceInternalCharactersWithReadableCharacters", "(Ljava/io/OutputStream;Ljava/io/InputStream;)V");
			// The adapters wrap the .NET streams as Java stream objects. p0 is the destination and
			// p1 the source, matching the order in the Java signature.
			IntPtr native_p0 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p1 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p1);
			try {
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// The call returns void, so the method's only effect is whatever the Java side
				// writes into p0.
				JNIEnv.CallStaticVoidMethod (class_ref, id_replaceInternalCharactersWithReadableCharacters_Ljava_io_OutputStream_Ljava_io_InputStream_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps both managed streams alive until the Java call and the reference cleanup
				// are done, since the Java wrappers read from and write to them.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// ID for the string overload of the same Java method.
		/// </summary>
		static IntPtr id_replaceInternalCharactersWithReadableCharacters_Ljava_lang_String_;

		[Register ("replaceInternalCharactersWithReadableCharacters", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static string ReplaceInternalCharactersWithReadableCharacters (string p0)
		{
			if (id_replaceInternalCharactersWithReadableCharacters_Ljava_lang_String_ == IntPtr.Zero)
				id_replaceInternalCharactersWithReadableCharacters_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "replaceInternalCharactersWithReadableCharacters", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_replaceInternalCharactersWithReadableCharacters_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZPLUtilities.FileObjectDetails']"
		[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/ZPLUtilities$FileObjectDetails", DoNotGenerateAcw=true)]
		public class FileObjectDetails : global::Java.Lang.Object {

			/// <summary>
			/// Unlike the outer class, these field IDs are for instance fields. They are looked up
			/// with GetFieldID and read through this object's Handle.
			/// </summary>
			static IntPtr access_jfieldId;

			[Register ("access")]
			public string Access {
				get {
					if (access_jfieldId == IntPtr.Zero)
						access_jfieldId = JNIEnv.GetFieldID (class_ref, "access", "Ljava/lang/String;");
					// GetObjectField reads the field of the Java object this peer wraps. A
					// disposed peer has no handle to read from.
					IntPtr __ret = JNIEnv.GetObjectField (Handle, access_jfieldId);
					return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (access_jfieldId == IntPtr.Zero)
						access_jfieldId = JNIEnv.GetFieldID (class_ref, "access", "Ljava/lang/String;");
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						JNIEnv.SetField (Handle, access_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// The JNI type "J" is a Java long, which maps to C# long. No reference is involved, so
			/// there is nothing to release.
			/// </summary>
			static IntPtr free_jfieldId;

			[Register ("free")]
			public long Free {
				get {
					if (free_jfieldId == IntPtr.Zero)
						free_jfieldId = JNIEnv.GetFieldID (class_ref, "free", "J");
					return JNIEnv.GetLongField (Handle, free_jfieldId);
				}
				set {
					if (free_jfieldId == IntPtr.Zero)
						free_jfieldId = JNIEnv.GetFieldID (class_ref, "free", "J");
					// Writes the value straight into the Java object's field. It is not kept in
					// any managed-side copy.
					JNIEnv.SetField (Handle, free_jfieldId, value);
				}
			}

			/// <summary>
			/// Same long-field pattern as Free.
			/// </summary>
			static IntPtr size_jfieldId;

			[Register ("size")]
			public long Size {
				get {
					if (size_jfieldId == IntPtr.Zero)
						size_jfieldId = JNIEnv.GetFieldID (class_ref, "size", "J");
					return JNIEnv.GetLongField (Handle, size_jfieldId);
				}
				set {
					if (size_jfieldId == IntPtr.Zero)
						size_jfieldId = JNIEnv.GetFieldID (class_ref, "size", "J");
					JNIEnv.SetField (Handle, size_jfieldId, value);
				}
			}

			/// <summary>
			/// Same string-field pattern as Access.
			/// </summary>
			static IntPtr storage_jfieldId;

			[Register ("storage")]
			public string Storage {
				get {
					if (storage_jfieldId == IntPtr.Zero)
						storage_jfieldId = JNIEnv.GetFieldID (class_ref, "storage", "Ljava/lang/String;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, storage_jfieldId);
					return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (storage_jfieldId == IntPtr.Zero)
						storage_jfieldId = JNIEnv.GetFieldID (class_ref, "storage", "Ljava/lang/String;");
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						JNIEnv.SetField (Handle, storage_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// Separate cache for the nested class. The "$" in the name passed to FindClass is how
			/// JNI names a nested Java class.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/zebra/sdk/util/internal/ZPLUtilities$FileObjectDetails", ref java_class_handle);
				}
			}

			/// <summary>
			/// Used by the base class, as in the outer type, to tell this exact type from managed
			/// subclasses.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (FileObjectDetails); }
			}

			/// <summary>
			/// Wraps an existing Java FileObjectDetails instance without calling any Java
			/// constructor.
			/// </summary>
			protected FileObjectDetails (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Constructor ID for the nested class, kept apart from the outer class's id_ctor.
			/// </summary>
			static IntPtr id_ctor;

			[Register (".ctor", "()V", "")]
			public FileObjectDetails () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same creation sequence as the ZPLUtilities constructor: skip if already bound,
				// create through the subclass peer if derived, otherwise use the cached
				// no-argument constructor.
				if (Handle != IntPtr.Zero)
					return;

				if (GetType () != typeof (FileObjectDetails)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZPLUtilities.InternalCharacterFilteringOutputStream']"
		[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/ZPLUtilities$InternalCharacterFilteringOutputStream", DoNotGenerateAcw=true)]
		public class InternalCharacterFilteringOutputStream : global::Java.IO.FilterOutputStream {

			/// <summary>
			/// Cache for the nested stream class handle, resolved through its "$" nested name.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/zebra/sdk/util/internal/ZPLUtilities$InternalCharacterFilteringOutputStream", ref java_class_handle);
				}
			}

			/// <summary>
			/// Tells the base Java.Lang.Object machinery which Java class and managed type mark
			/// this exact type.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (InternalCharacterFilteringOutputStream); }
			}

			/// <summary>
			/// Attaches this wrapper to an existing Java stream object instead of making a new one.
			/// </summary>
			protected InternalCharacterFilteringOutputStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// The constructor signature takes the outer ZPLUtilities instance first. This is how
			/// JNI passes the enclosing object to a non-static nested Java class.
			/// </summary>
			static IntPtr id_ctor_Lcom_zebra_sdk_util_internal_ZPLUtilities_Ljava_io_OutputStream_;

			[Register (".ctor", "(Lcom/zebra/sdk/util/internal/ZPLUtilities;Ljava/io/OutputStream;)V", "")]
			public InternalCharacterFilteringOutputStream (ZPLUtilities __self, global::System.IO.Stream p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// Wraps the managed output stream as a Java OutputStream before any construction
				// step, because both creation paths below pass it as an argument.
				IntPtr native_p1 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p1);
				try {
					JValue[] __args = new JValue [2];
					// __self supplies the enclosing Java instance. JValue takes its handle, so the
					// outer object must already be bound to a Java peer.
					__args [0] = new JValue (__self);
					__args [1] = new JValue (native_p1);
					if (GetType () != typeof (InternalCharacterFilteringOutputStream)) {
						// For a managed subclass, the signature is rebuilt from the JNI name of
						// the subclass's declaring type, so the enclosing-instance parameter
						// matches that subclass's Java peer.
						string __signature = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";Ljava/io/OutputStream;)V";
						SetHandle (
								JNIEnv.StartCreateInstance (GetType (), __signature, __args),
								JniHandleOwnership.TransferLocalRef);
						JNIEnv.FinishCreateInstance (Handle, __signature, __args);
						return;
					}

					// Constructor ID for the exact type, looked up once and reused.
					if (id_ctor_Lcom_zebra_sdk_util_internal_ZPLUtilities_Ljava_io_OutputStream_ == IntPtr.Zero)
						id_ctor_Lcom_zebra_sdk_util_internal_ZPLUtilities_Ljava_io_OutputStream_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/util/internal/ZPLUtilities;Ljava/io/OutputStream;)V");
					// The Java object is bound to this peer before its constructor runs, which is
					// the same two-step order as the other constructors.
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_util_internal_ZPLUtilities_Ljava_io_OutputStream_, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_util_internal_ZPLUtilities_Ljava_io_OutputStream_, __args);
				} finally {
					// The stream wrapper's local reference is released whichever creation path
					// ran, and whether or not it threw.
					JNIEnv.DeleteLocalRef (native_p1);
					// Keeps both the enclosing instance and the managed stream alive until the
					// Java constructor has finished with them.
					GC.KeepAlive (__self);
					GC.KeepAlive (p1);
				}
			}
		}
	}
}
