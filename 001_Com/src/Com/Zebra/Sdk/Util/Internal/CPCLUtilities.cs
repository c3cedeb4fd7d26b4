/*
 * Exposes static fields of a Java class to .NET as properties and reads and writes them over JNI.
 * Each property caches its field ID in a static IntPtr on first use. It then gets or sets the Java
 * static field on the class that class_ref finds and caches. Strings cross as Java strings and the
 * list crosses as a Java String array. Each setter makes a local reference, stores it in the field
 * and deletes it at once. The constructors bind this wrapper to a new or an existing Java
 * instance.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.IO;

namespace Com.Zebra.Sdk.Util.Internal {
	[global::Android.Runtime.RegisterAttribute("com/zebra/sdk/util/internal/CPCLUtilities", DoNotGenerateAcw=true)]
	public class CPCLUtilities : global::Java.Lang.Object {
		/// <summary>
		/// Field ID cache, where zero means the ID has not been looked up yet; the getter and the
		/// setter share it, so whichever runs first fills it.
		/// </summary>
		static IntPtr PRINTER_CONFIG_LABEL_jfieldId;

		[global::Android.Runtime.RegisterAttribute ("PRINTER_CONFIG_LABEL")]
		public static unsafe string PrinterConfigLabel {
			get {
				// Looks up the ID by field name and by the JNI type signature of a Java String,
				// only on first access.
				if (PRINTER_CONFIG_LABEL_jfieldId == IntPtr.Zero)
					PRINTER_CONFIG_LABEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_CONFIG_LABEL", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_CONFIG_LABEL_jfieldId);
				// TransferLocalRef hands the local reference to GetString, which releases it after
				// building the .NET string, so repeated reads leave no JNI references behind.
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_CONFIG_LABEL_jfieldId == IntPtr.Zero)
					PRINTER_CONFIG_LABEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_CONFIG_LABEL", "Ljava/lang/String;");
				// NewString returns a local reference; once SetStaticField stores it, the Java
				// field keeps the string alive, so the local reference can be deleted right away
				// without losing the value.
				IntPtr native_value = JNIEnv.NewString (value);
				JNIEnv.SetStaticField (class_ref, PRINTER_CONFIG_LABEL_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Same lazy field ID cache as above, for this field.
		/// </summary>
		static IntPtr PRINTER_FORM_FEED_jfieldId;

		[global::Android.Runtime.RegisterAttribute ("PRINTER_FORM_FEED")]
		public static unsafe string PrinterFormFeed {
			get {
				if (PRINTER_FORM_FEED_jfieldId == IntPtr.Zero)
					PRINTER_FORM_FEED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_FORM_FEED", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_FORM_FEED_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_FORM_FEED_jfieldId == IntPtr.Zero)
					PRINTER_FORM_FEED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_FORM_FEED", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				JNIEnv.SetStaticField (class_ref, PRINTER_FORM_FEED_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Same lazy field ID cache as above, for this field.
		/// </summary>
		static IntPtr PRINTER_STATUS_jfieldId;

		[global::Android.Runtime.RegisterAttribute ("PRINTER_STATUS")]
		public static unsafe string PrinterStatus {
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
				JNIEnv.SetStaticField (class_ref, PRINTER_STATUS_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Field ID cache for a field whose signature is a Java String array rather than a single
		/// String.
		/// </summary>
		static IntPtr VERSION_PREFIXES_jfieldId;

		[global::Android.Runtime.RegisterAttribute ("VERSION_PREFIXES")]
		public static unsafe global::System.Collections.Generic.IList<string> VersionPrefixes {
			get {
				if (VERSION_PREFIXES_jfieldId == IntPtr.Zero)
					VERSION_PREFIXES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VERSION_PREFIXES", "[Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, VERSION_PREFIXES_jfieldId);
				// FromJniHandle builds an IList<string> from the Java String array and takes over
				// the local reference.
				return JavaArray<string>.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (VERSION_PREFIXES_jfieldId == IntPtr.Zero)
					VERSION_PREFIXES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VERSION_PREFIXES", "[Ljava/lang/String;");
				// Builds a Java String array from the list as a local reference; it is deleted
				// once the field holds the array.
				IntPtr native_value = JavaArray<string>.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, VERSION_PREFIXES_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		/// <summary>
		/// Caches the Java class handle that FindClass fills on the first use of class_ref; new
		/// hides the base member so this type keeps its own class.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/CPCLUtilities", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
		/// .NET type this wrapper binds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CPCLUtilities); }
		}

		/// <summary>
		/// Wraps a Java object handle that already exists; transfer says whether this wrapper takes
		/// over that reference.
		/// </summary>
		protected CPCLUtilities (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CPCLUtilities']/constructor[@name='CPCLUtilities' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CPCLUtilities () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set, so there is no Java object to create.
			if (Handle != IntPtr.Zero)
				return;

			// For a .NET subclass the Java object is created from the subclass's own type, because
			// the cached id_ctor would construct only the base Java class.
			if (GetType () != typeof (CPCLUtilities)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// For this exact type, caches the no-argument constructor ID. StartCreateInstance
			// allocates the object, SetHandle binds it, and FinishCreateInstance runs the Java
			// constructor on that bound handle.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

	}
}
