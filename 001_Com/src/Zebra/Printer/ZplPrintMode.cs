/*
 * Exposes a Java enum of print-mode constants to C# on Android through JNI, so managed code can
 * read, write and look up those constants. Each static property looks up the JNI field ID of one
 * enum constant on first use, caches it in its own static IntPtr, then reads or writes that Java
 * static field on the class handle from class_ref. Getters wrap the returned local reference in a
 * managed ZplPrintMode that takes ownership of it. Setters turn the managed value into a local
 * handle and delete it after the write. ValueOf and Values call the enum's static Java methods the
 * same way, with cached method IDs.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {


	/// <summary>
	/// <para>ZPL print mode constants. </para>
	/// </summary>
	/// <java-name>
	/// com/zebra/sdk/printer/ZplPrintMode
	/// </java-name>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/ZplPrintMode", DoNotGenerateAcw=true)]
	public sealed class ZplPrintMode : global::Java.Lang.Enum {


		/// <summary>
		/// Cached JNI field ID for APPLICATOR; IntPtr.Zero means it has not been looked up yet, and
		/// it is filled by whichever of the getter or setter runs first.
		/// </summary>
		static IntPtr APPLICATOR_jfieldId;

		/// <java-name>
		/// APPLICATOR
		/// </java-name>
		[Register ("APPLICATOR")]
		public static global::Zebra.Printer.ZplPrintMode Applicator {
			get {
				// The type descriptor must match the Java field's declared type exactly, otherwise
				// the field lookup fails, so a change to the Java side needs this string updated
				// in both accessors.
				if (APPLICATOR_jfieldId == IntPtr.Zero)
					APPLICATOR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APPLICATOR", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				// GetStaticObjectField yields a new local reference to the enum constant object.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, APPLICATOR_jfieldId);
				// TransferLocalRef hands that local reference to the managed wrapper, which is why
				// the getter does not delete it itself.
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (APPLICATOR_jfieldId == IntPtr.Zero)
					APPLICATOR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APPLICATOR", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				// The managed wrapper is converted to a fresh local reference that the setter
				// owns.
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, APPLICATOR_jfieldId, value_local);
				// The Java static field keeps its own reference after the write, so the local one
				// is released here; local references are limited per native frame, and skipping
				// this in a loop of writes could exhaust them.
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for CUTTER, filled lazily like the APPLICATOR one.
		/// </summary>
		static IntPtr CUTTER_jfieldId;

		/// <java-name>
		/// CUTTER
		/// </java-name>
		[Register ("CUTTER")]
		public static global::Zebra.Printer.ZplPrintMode Cutter {
			get {
				if (CUTTER_jfieldId == IntPtr.Zero)
					CUTTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CUTTER", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				// Same read-and-wrap sequence as Applicator, targeting the CUTTER field.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CUTTER_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CUTTER_jfieldId == IntPtr.Zero)
					CUTTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CUTTER", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, CUTTER_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for DELAYED_CUT; zero until the first access.
		/// </summary>
		static IntPtr DELAYED_CUT_jfieldId;

		/// <java-name>
		/// DELAYED_CUT
		/// </java-name>
		[Register ("DELAYED_CUT")]
		public static global::Zebra.Printer.ZplPrintMode DelayedCut {
			get {
				if (DELAYED_CUT_jfieldId == IntPtr.Zero)
					DELAYED_CUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DELAYED_CUT", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DELAYED_CUT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DELAYED_CUT_jfieldId == IntPtr.Zero)
					DELAYED_CUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DELAYED_CUT", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				// Local handle created for the write and deleted right after, as in the other
				// setters.
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DELAYED_CUT_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for KIOSK.
		/// </summary>
		static IntPtr KIOSK_jfieldId;

		/// <java-name>
		/// KIOSK
		/// </java-name>
		[Register ("KIOSK")]
		public static global::Zebra.Printer.ZplPrintMode Kiosk {
			get {
				if (KIOSK_jfieldId == IntPtr.Zero)
					KIOSK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KIOSK", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KIOSK_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (KIOSK_jfieldId == IntPtr.Zero)
					KIOSK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KIOSK", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, KIOSK_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for LINERLESS_PEEL; each constant has a separate cache, so touching one
		/// property never resolves the others.
		/// </summary>
		static IntPtr LINERLESS_PEEL_jfieldId;

		/// <java-name>
		/// LINERLESS_PEEL
		/// </java-name>
		[Register ("LINERLESS_PEEL")]
		public static global::Zebra.Printer.ZplPrintMode LinerlessPeel {
			get {
				if (LINERLESS_PEEL_jfieldId == IntPtr.Zero)
					LINERLESS_PEEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINERLESS_PEEL", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LINERLESS_PEEL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (LINERLESS_PEEL_jfieldId == IntPtr.Zero)
					LINERLESS_PEEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINERLESS_PEEL", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, LINERLESS_PEEL_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for LINERLESS_REWIND.
		/// </summary>
		static IntPtr LINERLESS_REWIND_jfieldId;

		/// <java-name>
		/// LINERLESS_REWIND
		/// </java-name>
		[Register ("LINERLESS_REWIND")]
		public static global::Zebra.Printer.ZplPrintMode LinerlessRewind {
			get {
				if (LINERLESS_REWIND_jfieldId == IntPtr.Zero)
					LINERLESS_REWIND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINERLESS_REWIND", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LINERLESS_REWIND_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (LINERLESS_REWIND_jfieldId == IntPtr.Zero)
					LINERLESS_REWIND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINERLESS_REWIND", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, LINERLESS_REWIND_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for PARTIAL_CUTTER.
		/// </summary>
		static IntPtr PARTIAL_CUTTER_jfieldId;

		/// <java-name>
		/// PARTIAL_CUTTER
		/// </java-name>
		[Register ("PARTIAL_CUTTER")]
		public static global::Zebra.Printer.ZplPrintMode PartialCutter {
			get {
				if (PARTIAL_CUTTER_jfieldId == IntPtr.Zero)
					PARTIAL_CUTTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PARTIAL_CUTTER", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PARTIAL_CUTTER_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PARTIAL_CUTTER_jfieldId == IntPtr.Zero)
					PARTIAL_CUTTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PARTIAL_CUTTER", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PARTIAL_CUTTER_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for PEEL_OFF.
		/// </summary>
		static IntPtr PEEL_OFF_jfieldId;

		/// <java-name>
		/// PEEL_OFF
		/// </java-name>
		[Register ("PEEL_OFF")]
		public static global::Zebra.Printer.ZplPrintMode PeelOff {
			get {
				if (PEEL_OFF_jfieldId == IntPtr.Zero)
					PEEL_OFF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PEEL_OFF", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PEEL_OFF_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PEEL_OFF_jfieldId == IntPtr.Zero)
					PEEL_OFF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PEEL_OFF", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PEEL_OFF_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for REWIND.
		/// </summary>
		static IntPtr REWIND_jfieldId;

		/// <java-name>
		/// REWIND
		/// </java-name>
		[Register ("REWIND")]
		public static global::Zebra.Printer.ZplPrintMode Rewind {
			get {
				if (REWIND_jfieldId == IntPtr.Zero)
					REWIND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "REWIND", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, REWIND_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (REWIND_jfieldId == IntPtr.Zero)
					REWIND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "REWIND", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, REWIND_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for RFID.
		/// </summary>
		static IntPtr RFID_jfieldId;

		/// <java-name>
		/// RFID
		/// </java-name>
		[Register ("RFID")]
		public static global::Zebra.Printer.ZplPrintMode Rfid {
			get {
				if (RFID_jfieldId == IntPtr.Zero)
					RFID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RFID", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RFID_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (RFID_jfieldId == IntPtr.Zero)
					RFID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RFID", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, RFID_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for TEAR_OFF.
		/// </summary>
		static IntPtr TEAR_OFF_jfieldId;

		/// <java-name>
		/// TEAR_OFF
		/// </java-name>
		[Register ("TEAR_OFF")]
		public static global::Zebra.Printer.ZplPrintMode TearOff {
			get {
				if (TEAR_OFF_jfieldId == IntPtr.Zero)
					TEAR_OFF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEAR_OFF", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TEAR_OFF_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (TEAR_OFF_jfieldId == IntPtr.Zero)
					TEAR_OFF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEAR_OFF", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, TEAR_OFF_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Field ID cache for UNKNOWN.
		/// </summary>
		static IntPtr UNKNOWN_jfieldId;

		/// <java-name>
		/// UNKNOWN
		/// </java-name>
		[Register ("UNKNOWN")]
		public static global::Zebra.Printer.ZplPrintMode Unknown {
			get {
				if (UNKNOWN_jfieldId == IntPtr.Zero)
					UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNKNOWN_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (UNKNOWN_jfieldId == IntPtr.Zero)
					UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lcom/zebra/sdk/printer/ZplPrintMode;");
				IntPtr value_local = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, UNKNOWN_jfieldId, value_local);
				JNIEnv.DeleteLocalRef (value_local);
			}
		}

		/// <summary>
		/// Holds the Java class handle once FindClass has resolved it; zero before the first access
		/// to class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				// FindClass with a ref argument reuses the stored handle once it is set, so the
				// class is resolved once; every field and method access in this type goes through
				// here first, so each lookup above depends on this class being loadable.
				return JNIEnv.FindClass ("com/zebra/sdk/printer/ZplPrintMode", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the binding base class which Java class this wrapper stands for, so it can tell
		/// instances of this exact type apart from subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass; the two must name the same type pair.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ZplPrintMode); }
		}

		/// <summary>
		/// Used by GetObject to wrap an existing Java reference; transfer states whether the new
		/// wrapper takes over the handle. Being internal, it leaves the static properties, ValueOf
		/// and Values as the ways callers get instances.
		/// </summary>
		internal ZplPrintMode (IntPtr javaReference, JniHandleOwnership  transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached method ID for the static valueOf(String); zero until the first ValueOf call.
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZplPrintMode']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/ZplPrintMode;", "")]
		public static unsafe global::Zebra.Printer.ZplPrintMode ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/ZplPrintMode;");
			// Copies p0 into a new Java string as a local reference, needed because JNI calls take
			// Java objects, not managed strings.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Java's enum valueOf matches the constant name exactly, so "TEAR_OFF" yields the
			// TearOff constant while "TearOff" or "tear_off" matches nothing and the Java side
			// throws IllegalArgumentException; the returned local reference is handed to the
			// wrapper.
			global::Zebra.Printer.ZplPrintMode __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.ZplPrintMode> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// The string argument is deleted only after the call has returned, because the Java
			// method reads it during the call.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached method ID for the static values(); zero until the first Values call.
		/// </summary>
		static IntPtr id_values;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZplPrintMode']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/zebra/sdk/printer/ZplPrintMode;", "")]
		public static unsafe global::Zebra.Printer.ZplPrintMode[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/printer/ZplPrintMode;");
			// Java's values() returns a new array in declaration order on each call; GetArray
			// takes ownership of that array reference and builds a managed array of wrappers, so
			// changing the result does not affect later calls.
			return (global::Zebra.Printer.ZplPrintMode[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Zebra.Printer.ZplPrintMode));
		}

	}
}
