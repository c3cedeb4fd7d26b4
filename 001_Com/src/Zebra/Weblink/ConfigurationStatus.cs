/*
 * Exposes the Java enum com/zebra/sdk/weblink/ConfigurationStatus to managed code. Each of the
 * four constants is a static property that resolves its Java field ID on first use and caches it
 * in a static. It then reads or writes the static field through class_ref. ValueOf and Values
 * forward to the Java enum's static methods and wrap the returned handles as managed
 * ConfigurationStatus objects. Every JNI ID here is resolved lazily against the class handle
 * cached by class_ref, so no setup call is needed before first use.
 */
using System;
using Android.Runtime;

namespace Zebra.Weblink
{
    [global::Android.Runtime.RegisterAttribute("com/zebra/sdk/weblink/ConfigurationStatus", DoNotGenerateAcw = true)]
    public sealed class ConfigurationStatus : global::Java.Lang.Enum
    {

        /// <summary>
        /// Zero until ConfigurationFailed is first accessed; after that the resolved JNI field ID
        /// is reused by both the getter and the setter.
        /// </summary>
        static IntPtr CONFIGURATION_FAILED_jfieldId;

        [Register("CONFIGURATION_FAILED")]
        public static global::Zebra.Weblink.ConfigurationStatus ConfigurationFailed
        {
            get
            {
                // The getter and setter each check the cache, so whichever runs first resolves the
                // ID.
                if (CONFIGURATION_FAILED_jfieldId == IntPtr.Zero)
                    CONFIGURATION_FAILED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "CONFIGURATION_FAILED", "Lcom/zebra/sdk/weblink/ConfigurationStatus;");
                IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, CONFIGURATION_FAILED_jfieldId);
                // TransferLocalRef hands the local reference from GetStaticObjectField to the
                // returned wrapper, so no DeleteLocalRef is needed here.
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.ConfigurationStatus>(__ret, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (CONFIGURATION_FAILED_jfieldId == IntPtr.Zero)
                    CONFIGURATION_FAILED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "CONFIGURATION_FAILED", "Lcom/zebra/sdk/weblink/ConfigurationStatus;");
                // The value becomes a temporary local reference that is needed only for the
                // SetStaticField call. It is then deleted so local references do not pile up
                // across repeated writes.
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                JNIEnv.SetStaticField(class_ref, CONFIGURATION_FAILED_jfieldId, native_value);
                JNIEnv.DeleteLocalRef(native_value);
            }
        }
        /// <summary>
        /// The other three constants repeat the ConfigurationFailed pattern, each with its own
        /// cached field ID and Java field name.
        /// </summary>
        static IntPtr IN_PROCESS_jfieldId;

        [Register("IN_PROCESS")]
        public static global::Zebra.Weblink.ConfigurationStatus InProcess
        {
            get
            {
                if (IN_PROCESS_jfieldId == IntPtr.Zero)
                    IN_PROCESS_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "IN_PROCESS", "Lcom/zebra/sdk/weblink/ConfigurationStatus;");
                IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, IN_PROCESS_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.ConfigurationStatus>(__ret, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (IN_PROCESS_jfieldId == IntPtr.Zero)
                    IN_PROCESS_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "IN_PROCESS", "Lcom/zebra/sdk/weblink/ConfigurationStatus;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                JNIEnv.SetStaticField(class_ref, IN_PROCESS_jfieldId, native_value);
                JNIEnv.DeleteLocalRef(native_value);
            }
        }
        static IntPtr NOT_STARTED_jfieldId;

        [Register("NOT_STARTED")]
        public static global::Zebra.Weblink.ConfigurationStatus NotStarted
        {
            get
            {
                if (NOT_STARTED_jfieldId == IntPtr.Zero)
                    NOT_STARTED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "NOT_STARTED", "Lcom/zebra/sdk/weblink/ConfigurationStatus;");
                IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, NOT_STARTED_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.ConfigurationStatus>(__ret, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (NOT_STARTED_jfieldId == IntPtr.Zero)
                    NOT_STARTED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "NOT_STARTED", "Lcom/zebra/sdk/weblink/ConfigurationStatus;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                JNIEnv.SetStaticField(class_ref, NOT_STARTED_jfieldId, native_value);
                JNIEnv.DeleteLocalRef(native_value);
            }
        }
        static IntPtr SUCCESSFULLY_COMPLETED_jfieldId;

        [Register("SUCCESSFULLY_COMPLETED")]
        public static global::Zebra.Weblink.ConfigurationStatus SuccessfullyCompleted
        {
            get
            {
                if (SUCCESSFULLY_COMPLETED_jfieldId == IntPtr.Zero)
                    SUCCESSFULLY_COMPLETED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "SUCCESSFULLY_COMPLETED", "Lcom/zebra/sdk/weblink/ConfigurationStatus;");
                IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, SUCCESSFULLY_COMPLETED_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.ConfigurationStatus>(__ret, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (SUCCESSFULLY_COMPLETED_jfieldId == IntPtr.Zero)
                    SUCCESSFULLY_COMPLETED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "SUCCESSFULLY_COMPLETED", "Lcom/zebra/sdk/weblink/ConfigurationStatus;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                JNIEnv.SetStaticField(class_ref, SUCCESSFULLY_COMPLETED_jfieldId, native_value);
                JNIEnv.DeleteLocalRef(native_value);
            }
        }

        /// <summary>
        /// Shared cache for the Java class handle; new hides the inherited member of the same name.
        /// </summary>
        internal new static IntPtr java_class_handle;

        /// <summary>
        /// Every field and method lookup in this class goes through this property, which finds the
        /// class on first use and stores it in java_class_handle.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return JNIEnv.FindClass("com/zebra/sdk/weblink/ConfigurationStatus", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return typeof(ConfigurationStatus); }
        }

        /// <summary>
        /// Internal only: instances come from wrapping existing Java handles, such as the constants
        /// and the results of ValueOf and Values.
        /// </summary>
        internal ConfigurationStatus(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        static IntPtr id_valueOf_Ljava_lang_String_;

        /// <summary>
        /// name must be the Java constant name, e.g. "IN_PROCESS", not the C# property name
        /// InProcess.
        /// </summary>
        [Register("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/weblink/ConfigurationStatus;", "")]
        public static global::Zebra.Weblink.ConfigurationStatus ValueOf(string name)
        {
            if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
                id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/weblink/ConfigurationStatus;");
            // The string's local reference lives only long enough for the call and is deleted
            // after the result is wrapped.
            IntPtr native_name = JNIEnv.NewString(name);
            global::Zebra.Weblink.ConfigurationStatus __ret = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.ConfigurationStatus>(JNIEnv.CallStaticObjectMethod(class_ref, id_valueOf_Ljava_lang_String_, new JValue(native_name)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef(native_name);
            return __ret;
        }

        static IntPtr id_values;

        [Register("values", "()[Lcom/zebra/sdk/weblink/ConfigurationStatus;", "")]
        public static global::Zebra.Weblink.ConfigurationStatus[] Values()
        {
            if (id_values == IntPtr.Zero)
                id_values = JNIEnv.GetStaticMethodID(class_ref, "values", "()[Lcom/zebra/sdk/weblink/ConfigurationStatus;");
            // GetArray converts the returned Java array into a managed array and takes ownership
            // of the array's local reference; the element type argument makes each entry a
            // ConfigurationStatus wrapper.
            return (global::Zebra.Weblink.ConfigurationStatus[])JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod(class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof(global::Zebra.Weblink.ConfigurationStatus));
        }

    }
}

#pragma warning restore 1591
