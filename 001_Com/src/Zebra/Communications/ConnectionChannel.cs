/*
 * Mirrors a Java enum with two constants, a printing channel and a status channel, as a sealed
 * .NET class. The two static properties read or write the matching static field of the Java class
 * through cached field IDs. ValueOf and Values call the enum's static methods. Every member
 * resolves its JNI ID lazily against class_ref, and every object handed back wraps a local
 * reference that the wrapper takes over.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {

	[global::Android.Runtime.Register ("com/zebra/sdk/comm/ConnectionChannel", DoNotGenerateAcw=true)]
	public sealed class ConnectionChannel : global::Java.Lang.Enum {
		static IntPtr PRINTING_CHANNEL_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='ConnectionChannel']/field[@name='PRINTING_CHANNEL']"
		[Register ("PRINTING_CHANNEL")]
		public static global::Zebra.Communications.ConnectionChannel PrintingChannel {
			get {
				// The field ID is resolved on first access and then shared by this getter and the
				// setter below.
				if (PRINTING_CHANNEL_jfieldId == IntPtr.Zero)
					PRINTING_CHANNEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTING_CHANNEL", "Lcom/zebra/sdk/comm/ConnectionChannel;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTING_CHANNEL_jfieldId);
				// TransferLocalRef makes the wrapper own the local reference from
				// GetStaticObjectField and release it.
				return global::Java.Lang.Object.GetObject<global::Zebra.Communications.ConnectionChannel> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTING_CHANNEL_jfieldId == IntPtr.Zero)
					PRINTING_CHANNEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTING_CHANNEL", "Lcom/zebra/sdk/comm/ConnectionChannel;");
				// A temporary local reference to value is needed for SetStaticField and is
				// released right after, so repeated sets do not fill the local reference table.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, PRINTING_CHANNEL_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		static IntPtr STATUS_CHANNEL_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='ConnectionChannel']/field[@name='STATUS_CHANNEL']"
		[Register ("STATUS_CHANNEL")]
		public static global::Zebra.Communications.ConnectionChannel StatusChannel {
			get {
				if (STATUS_CHANNEL_jfieldId == IntPtr.Zero)
					STATUS_CHANNEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STATUS_CHANNEL", "Lcom/zebra/sdk/comm/ConnectionChannel;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, STATUS_CHANNEL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Communications.ConnectionChannel> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (STATUS_CHANNEL_jfieldId == IntPtr.Zero)
					STATUS_CHANNEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STATUS_CHANNEL", "Lcom/zebra/sdk/comm/ConnectionChannel;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, STATUS_CHANNEL_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				// The lookup is cached in java_class_handle; the new modifier hides the base
				// class's handle, so this type resolves its own Java class.
				return JNIEnv.FindClass ("com/zebra/sdk/comm/ConnectionChannel", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// which .NET type this binding stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return class_ref;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return typeof (ConnectionChannel);
			}
		}

		/// <summary>
		/// Internal: instances are only made to wrap an existing Java handle, as the GetObject
		/// calls in this class do, and are not created fresh.
		/// </summary>
		internal ConnectionChannel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
		}

		static IntPtr id_valueOf_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='ConnectionChannel']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/comm/ConnectionChannel;", "")]
				public static global::Zebra.Communications.ConnectionChannel ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/comm/ConnectionChannel;");
			// Java's Enum.valueOf needs the exact constant name, for example "STATUS_CHANNEL", and
			// throws IllegalArgumentException for any other string.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Zebra.Communications.ConnectionChannel __ret = global::Java.Lang.Object.GetObject<global::Zebra.Communications.ConnectionChannel> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='ConnectionChannel']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/zebra/sdk/comm/ConnectionChannel;", "")]
		public static unsafe global::Zebra.Communications.ConnectionChannel[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/comm/ConnectionChannel;");
			// GetArray converts the returned Java array into a managed ConnectionChannel array and
			// takes over its local reference. Java's values() returns a new array on each call, so
			// callers may change it freely.
			return (global::Zebra.Communications.ConnectionChannel[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Zebra.Communications.ConnectionChannel));
		}

	}
}
