/*
 * Exposes the three constants of a bound Java enum class, along with its valueOf and values
 * methods, as managed static members backed by JNI. It follows the same pattern as the other enum
 * wrapper: class_ref resolves the class once, and each member caches its own field or method ID.
 * Results are wrapped with ownership of their local reference, and argument handles are deleted
 * after each call.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FileDeletionOption']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/FileDeletionOption", DoNotGenerateAcw=true)]
	public sealed class FileDeletionOption : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FileDeletionOption']/field[@name='ALL']"
		[Register ("ALL")]
		public static global::Zebra.Printer.FileDeletionOption All {
			get {
				// A zero ID means ALL has not been resolved yet; the lookup by name and signature
				// happens once and is then reused by the getter and setter.
				if (ALL_jfieldId == IntPtr.Zero)
					ALL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALL", "Lcom/zebra/sdk/printer/FileDeletionOption;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ALL_jfieldId);
				// The wrapper takes over the local reference from the field read, so it is not
				// deleted here.
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.FileDeletionOption> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ALL_jfieldId == IntPtr.Zero)
					ALL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALL", "Lcom/zebra/sdk/printer/FileDeletionOption;");

				// Creates a local reference owned by this setter, which has to be released after
				// the store.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ALL_jfieldId, local_value);
				// Deleting the local reference after the store keeps the JNI frame from filling up
				// when the setter runs many times; the static field holds its own reference.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}
		/// <summary>
		/// Field ID for ALL, zero until first use.
		/// </summary>
		static IntPtr ALL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FileDeletionOption']/field[@name='CLONEABLE']"
		[Register ("CLONEABLE")]
		public static global::Zebra.Printer.FileDeletionOption Cloneable {
			get {
				// Resolved separately from ALL and NONE, so each constant pays for only its own
				// lookup.
				if (CLONEABLE_jfieldId == IntPtr.Zero)
					CLONEABLE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CLONEABLE", "Lcom/zebra/sdk/printer/FileDeletionOption;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CLONEABLE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.FileDeletionOption> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CLONEABLE_jfieldId == IntPtr.Zero)
					CLONEABLE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CLONEABLE", "Lcom/zebra/sdk/printer/FileDeletionOption;");

				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, CLONEABLE_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}
		/// <summary>
		/// Field ID for CLONEABLE, zero until first use.
		/// </summary>
		static IntPtr CLONEABLE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FileDeletionOption']/field[@name='NONE']"
		[Register ("NONE")]
		public static global::Zebra.Printer.FileDeletionOption None {
			get {
				if (NONE_jfieldId == IntPtr.Zero)
					NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/zebra/sdk/printer/FileDeletionOption;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NONE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.FileDeletionOption> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NONE_jfieldId == IntPtr.Zero)
					NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/zebra/sdk/printer/FileDeletionOption;");

				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, NONE_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}
		/// <summary>
		/// Field ID for NONE, zero until first use.
		/// </summary>
		static IntPtr NONE_jfieldId;

		/// <summary>
		/// Class reference stored by FindClass on first use and shared by every lookup in this
		/// type.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// Looks the class up by its JNI name only while java_class_handle is zero, and
				// returns the stored handle afterwards.
				return JNIEnv.FindClass ("com/zebra/sdk/printer/FileDeletionOption", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FileDeletionOption); }
		}

		/// <summary>
		/// Used when wrapping an existing Java object; because it is internal, managed callers
		/// outside the assembly get instances only from the properties, ValueOf or Values.
		/// </summary>
		internal FileDeletionOption (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FileDeletionOption']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/FileDeletionOption;", "")]
		public static unsafe global::Zebra.Printer.FileDeletionOption ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/FileDeletionOption;");
			// The name becomes a new Java string whose local reference is deleted once valueOf
			// returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Names must match exactly: "NONE" returns the same object as None, while "none" or an
			// undeclared name makes the Java side throw IllegalArgumentException.
			global::Zebra.Printer.FileDeletionOption __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.FileDeletionOption> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FileDeletionOption']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/zebra/sdk/printer/FileDeletionOption;", "")]
		public static unsafe global::Zebra.Printer.FileDeletionOption[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/printer/FileDeletionOption;");
			// Converts the returned Java array into a managed FileDeletionOption[] and takes
			// ownership of its local reference; each call gets a new array from Java.
			return (global::Zebra.Printer.FileDeletionOption[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Zebra.Printer.FileDeletionOption));
		}

	}
}
