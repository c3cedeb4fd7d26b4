/*
 * Exposes a Java enum class to .NET through JNI: each static property reads or writes one of the
 * enum's static fields, and each method forwards to a Java method of the same class. Every member
 * first resolves the class through class_ref, which looks up the Java class once and keeps its
 * handle in java_class_handle. It then resolves a field or method ID on first use and stores it in
 * a static IntPtr, so later calls skip the lookup. Results that come back as JNI local references
 * are handed to managed wrappers with TransferLocalRef, while references the binding creates
 * itself are deleted after the call. No member needs another to run first, because every lookup is
 * lazy.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/internal/PrinterError", DoNotGenerateAcw=true)]
	public sealed class PrinterError : global::Java.Lang.Enum {
		/// <summary>
		/// Holds the JNI class reference once FindClass has filled it; it starts as IntPtr.Zero and
		/// is passed by ref so the lookup runs only on the first access.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field and method lookup below goes through this property, so the class is resolved
		/// by whichever member is touched first.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// The string is the JNI class name, with slashes in place of dots; it must match
				// the Java class exactly or the lookup fails on first use.
				return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/internal/PrinterError", ref java_class_handle);
			}
		}
		/// <summary>
		/// Gives the binding runtime the Java class this wrapper maps to, for use when it
		/// dispatches calls on instances.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Paired with ThresholdClass: the managed type that corresponds to the Java class above.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterError); }
		}


		/// <summary>
		/// Cached JNI field ID for BASIC_FORCED; IntPtr.Zero means it is not yet resolved. Each
		/// constant below has its own such field and follows the same pattern.
		/// </summary>
		static IntPtr BASIC_FORCED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='BASIC_FORCED']"
		[Register ("BASIC_FORCED")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError BasicForced {
			get {
				// On the first get the ID is Zero, so GetStaticFieldID runs and stores it; on
				// later gets the check is false and the stored ID is reused. The setter shares
				// this cache, so whichever accessor runs first resolves it.
				if (BASIC_FORCED_jfieldId == IntPtr.Zero)
					BASIC_FORCED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BASIC_FORCED", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				// Reads the static field afresh on every get; the returned IntPtr is a local
				// reference that this call owns until it is handed on.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BASIC_FORCED_jfieldId);
				// TransferLocalRef gives the local reference to GetObject, which takes over
				// ownership, so the getter does not delete it.
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Writes a new object into the Java static field; later gets read the field again and
			// return whatever was stored last.
			set {
				if (BASIC_FORCED_jfieldId == IntPtr.Zero)
					BASIC_FORCED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BASIC_FORCED", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				// Unlike the getter, the setter creates this local reference itself, so it is also
				// responsible for releasing it.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				// The order is convert, store, delete; deleting the reference before this call
				// would pass a dead handle to SetStaticField.
				JNIEnv.SetStaticField (class_ref, BASIC_FORCED_jfieldId, native_value);
				// The Java field holds its own reference to the stored object, so releasing the
				// local one does not clear the field.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Field ID cache for BASIC_RUNTIME_ERROR; its getter and setter use the same lazy lookup
		/// and reference handling as BasicForced.
		/// </summary>
		static IntPtr BASIC_RUNTIME_ERROR_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='BASIC_RUNTIME_ERROR']"
		[Register ("BASIC_RUNTIME_ERROR")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError BasicRuntimeError {
			get {
				if (BASIC_RUNTIME_ERROR_jfieldId == IntPtr.Zero)
					BASIC_RUNTIME_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BASIC_RUNTIME_ERROR", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				// Each get makes a fresh JNI call instead of caching the object, so it reflects
				// any assignment made through the setter.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BASIC_RUNTIME_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BASIC_RUNTIME_ERROR_jfieldId == IntPtr.Zero)
					BASIC_RUNTIME_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BASIC_RUNTIME_ERROR", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BASIC_RUNTIME_ERROR_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cache for the HEAD_OPEN field ID, filled by the first get or set.
		/// </summary>
		static IntPtr HEAD_OPEN_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='HEAD_OPEN']"
		[Register ("HEAD_OPEN")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError HeadOpen {
			get {
				// The third argument is the JNI type descriptor: L, the slash-separated class name
				// and a semicolon, stating that the field holds a PrinterError reference. If it
				// does not match the Java field's type, the lookup fails.
				if (HEAD_OPEN_jfieldId == IntPtr.Zero)
					HEAD_OPEN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HEAD_OPEN", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HEAD_OPEN_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (HEAD_OPEN_jfieldId == IntPtr.Zero)
					HEAD_OPEN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HEAD_OPEN", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, HEAD_OPEN_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cache for the INVALID_HEAD field ID.
		/// </summary>
		static IntPtr INVALID_HEAD_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='INVALID_HEAD']"
		[Register ("INVALID_HEAD")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError InvalidHead {
			get {
				if (INVALID_HEAD_jfieldId == IntPtr.Zero)
					INVALID_HEAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INVALID_HEAD", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INVALID_HEAD_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (INVALID_HEAD_jfieldId == IntPtr.Zero)
					INVALID_HEAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INVALID_HEAD", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				// ToLocalJniHandle turns the managed wrapper into a local JNI reference that
				// SetStaticField can store.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, INVALID_HEAD_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cache for the MEDIA_OUT field ID.
		/// </summary>
		static IntPtr MEDIA_OUT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='MEDIA_OUT']"
		[Register ("MEDIA_OUT")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError MediaOut {
			get {
				if (MEDIA_OUT_jfieldId == IntPtr.Zero)
					MEDIA_OUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MEDIA_OUT", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MEDIA_OUT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MEDIA_OUT_jfieldId == IntPtr.Zero)
					MEDIA_OUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MEDIA_OUT", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MEDIA_OUT_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cache for the MOTOR_OVERTEMP field ID.
		/// </summary>
		static IntPtr MOTOR_OVERTEMP_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='MOTOR_OVERTEMP']"
		[Register ("MOTOR_OVERTEMP")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError MotorOvertemp {
			get {
				if (MOTOR_OVERTEMP_jfieldId == IntPtr.Zero)
					MOTOR_OVERTEMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MOTOR_OVERTEMP", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MOTOR_OVERTEMP_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MOTOR_OVERTEMP_jfieldId == IntPtr.Zero)
					MOTOR_OVERTEMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MOTOR_OVERTEMP", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MOTOR_OVERTEMP_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cache for the NONE field ID; the Register attribute maps the property name None to the
		/// Java field NONE.
		/// </summary>
		static IntPtr NONE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='NONE']"
		[Register ("NONE")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError None {
			get {
				if (NONE_jfieldId == IntPtr.Zero)
					NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NONE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NONE_jfieldId == IntPtr.Zero)
					NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, NONE_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cache for the PAPER_FEED_ERROR field ID.
		/// </summary>
		static IntPtr PAPER_FEED_ERROR_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='PAPER_FEED_ERROR']"
		[Register ("PAPER_FEED_ERROR")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError PaperFeedError {
			get {
				if (PAPER_FEED_ERROR_jfieldId == IntPtr.Zero)
					PAPER_FEED_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAPER_FEED_ERROR", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PAPER_FEED_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PAPER_FEED_ERROR_jfieldId == IntPtr.Zero)
					PAPER_FEED_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAPER_FEED_ERROR", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PAPER_FEED_ERROR_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cache for the PAUSED field ID.
		/// </summary>
		static IntPtr PAUSED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='PAUSED']"
		[Register ("PAUSED")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError Paused {
			get {
				if (PAUSED_jfieldId == IntPtr.Zero)
					PAUSED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAUSED", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PAUSED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PAUSED_jfieldId == IntPtr.Zero)
					PAUSED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAUSED", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PAUSED_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cache for the PRINTHEAD_SHUTDOWN field ID.
		/// </summary>
		static IntPtr PRINTHEAD_SHUTDOWN_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='PRINTHEAD_SHUTDOWN']"
		[Register ("PRINTHEAD_SHUTDOWN")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError PrintheadShutdown {
			get {
				if (PRINTHEAD_SHUTDOWN_jfieldId == IntPtr.Zero)
					PRINTHEAD_SHUTDOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTHEAD_SHUTDOWN", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTHEAD_SHUTDOWN_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTHEAD_SHUTDOWN_jfieldId == IntPtr.Zero)
					PRINTHEAD_SHUTDOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTHEAD_SHUTDOWN", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PRINTHEAD_SHUTDOWN_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cache for the RIBBON_OUT field ID.
		/// </summary>
		static IntPtr RIBBON_OUT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='RIBBON_OUT']"
		[Register ("RIBBON_OUT")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError RibbonOut {
			get {
				if (RIBBON_OUT_jfieldId == IntPtr.Zero)
					RIBBON_OUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RIBBON_OUT", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RIBBON_OUT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (RIBBON_OUT_jfieldId == IntPtr.Zero)
					RIBBON_OUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RIBBON_OUT", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, RIBBON_OUT_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cache for the THERMISTOR_FAULT field ID; this is the last of the constant properties,
		/// and it uses the same pattern as the rest.
		/// </summary>
		static IntPtr THERMISTOR_FAULT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/field[@name='THERMISTOR_FAULT']"
		[Register ("THERMISTOR_FAULT")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError ThermistorFault {
			get {
				if (THERMISTOR_FAULT_jfieldId == IntPtr.Zero)
					THERMISTOR_FAULT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THERMISTOR_FAULT", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THERMISTOR_FAULT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (THERMISTOR_FAULT_jfieldId == IntPtr.Zero)
					THERMISTOR_FAULT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THERMISTOR_FAULT", "Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, THERMISTOR_FAULT_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Wraps an existing Java object; transfer tells the base class how to treat ownership of
		/// javaReference.
		/// </summary>
		internal PrinterError (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method ID cache for the instance method bitFieldValue; "()I" is the JNI signature for no
		/// parameters and an int result.
		/// </summary>
		static IntPtr id_bitFieldValue;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/method[@name='bitFieldValue' and count(parameter)=0]"
		[Register ("bitFieldValue", "()I", "")]
		public int BitFieldValue ()
		{
			// The ID is resolved against the class, not against an object, so one lookup serves
			// every instance.
			if (id_bitFieldValue == IntPtr.Zero)
				id_bitFieldValue = JNIEnv.GetMethodID (class_ref, "bitFieldValue", "()I");
			// An instance call: base.Handle is the Java object this wrapper holds, so the int
			// comes from that particular constant.
			return JNIEnv.CallIntMethod (base.Handle, id_bitFieldValue);
		}

		/// <summary>
		/// Cache for the static method ID; "(II)Ljava/util/Set;" means two int parameters and a
		/// java.util.Set result.
		/// </summary>
		static IntPtr id_getEnumSetFromBitmask_II;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/method[@name='getEnumSetFromBitmask' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("getEnumSetFromBitmask", "(II)Ljava/util/Set;", "")]
		public static unsafe global::System.Collections.Generic.ICollection<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> GetEnumSetFromBitmask (int p0, int p1)
		{
			// GetStaticMethodID is used because getEnumSetFromBitmask is static; GetMethodID looks
			// up only instance methods.
			if (id_getEnumSetFromBitmask_II == IntPtr.Zero)
				id_getEnumSetFromBitmask_II = JNIEnv.GetStaticMethodID (class_ref, "getEnumSetFromBitmask", "(II)Ljava/util/Set;");
			// Each JValue wraps one int as a JNI argument, in the order p0, p1. The Set's local
			// reference goes to JavaSet.FromJniHandle with TransferLocalRef, which takes ownership
			// and presents it as an ICollection of PrinterError.
			return global::Android.Runtime.JavaSet<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_getEnumSetFromBitmask_II, new JValue (p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for the intToEnum method ID; it is keyed to the two-int signature.
		/// </summary>
		static IntPtr id_intToEnum_II;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/method[@name='intToEnum' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("intToEnum", "(II)Lcom/zebra/sdk/printer/discovery/internal/PrinterError;", "")]
		public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError IntToEnum (int p0, int p1)
		{
			if (id_intToEnum_II == IntPtr.Zero)
				id_intToEnum_II = JNIEnv.GetStaticMethodID (class_ref, "intToEnum", "(II)Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
			// Both ints are passed to Java unchanged, and the returned local reference is wrapped
			// through GetObject, as in the field getters.
			return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (JNIEnv.CallStaticObjectMethod (class_ref, id_intToEnum_II, new JValue (p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_segment;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/method[@name='segment' and count(parameter)=0]"
		[Register ("segment", "()I", "")]
		public int Segment ()
		{
			if (id_segment == IntPtr.Zero)
				id_segment = JNIEnv.GetMethodID (class_ref, "segment", "()I");
			// Like BitFieldValue, this runs against this instance's Java object through
			// base.Handle.
			return JNIEnv.CallIntMethod (base.Handle, id_segment);
		}

		/// <summary>
		/// Cache for the valueOf method ID; its signature takes a java.lang.String and returns a
		/// PrinterError.
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/PrinterError;", "")]
		public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
			// Creates a new Java string local reference from the .NET string; this method owns it
			// and must delete it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The result is wrapped before the argument is released, so the Java string stays
			// valid for the whole call.
			global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError __ret = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Only the argument is deleted here, because GetObject has already taken ownership of
			// the result reference.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_values;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='PrinterError']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/zebra/sdk/printer/discovery/internal/PrinterError;", "")]
		public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError[] Values ()
		{
			// Cache for the values method ID; the leading [ in the return signature marks a Java
			// array of PrinterError.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/printer/discovery/internal/PrinterError;");
			// GetArray takes the array's local reference and returns a System.Array with
			// PrinterError elements; the cast gives it the declared return type.
			return (global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Zebra.Sdk.Printer.Discovery.Internal.PrinterError));
		}
	}
}
