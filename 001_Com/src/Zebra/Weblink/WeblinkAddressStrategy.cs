/*
 * Exposes the Java enum com/zebra/sdk/weblink/WeblinkAddressStrategy to managed code, with the
 * same lazy JNI pattern as ConfigurationStatus. The three constants are static properties whose
 * field IDs are cached on first access. Their values are read from or written to the Java static
 * fields. LookupInt, ValueOf and Values forward to static Java methods, each resolving its method
 * ID once and wrapping the returned handle. All lookups go through class_ref, which caches the
 * Java class handle in java_class_handle.
 */
using System;
using Android.Runtime;

namespace Zebra.Weblink
{
    [global::Android.Runtime.RegisterAttribute("com/zebra/sdk/weblink/WeblinkAddressStrategy", DoNotGenerateAcw = true)]
    public sealed class WeblinkAddressStrategy : global::Java.Lang.Enum
    {

        /// <summary>
        /// Zero means the AutoSelect field ID has not been looked up yet; once set, it serves both
        /// accessors.
        /// </summary>
        static IntPtr AUTO_SELECT_jfieldId;

        [Register("AUTO_SELECT")]
        public static global::Zebra.Weblink.WeblinkAddressStrategy AutoSelect
        {
            get
            {
                if (AUTO_SELECT_jfieldId == IntPtr.Zero)
                    AUTO_SELECT_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "AUTO_SELECT", "Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;");
                IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, AUTO_SELECT_jfieldId);
                // The wrapper takes ownership of the local reference, so the getter releases
                // nothing itself.
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkAddressStrategy>(__ret, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (AUTO_SELECT_jfieldId == IntPtr.Zero)
                    AUTO_SELECT_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "AUTO_SELECT", "Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;");
                // The local reference is only needed for SetStaticField and is deleted right
                // after, which keeps repeated writes from accumulating local references.
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                JNIEnv.SetStaticField(class_ref, AUTO_SELECT_jfieldId, native_value);
                JNIEnv.DeleteLocalRef(native_value);
            }
        }
        /// <summary>
        /// ForceConnection1 and ForceConnection2 follow the AutoSelect pattern, each with its own
        /// cached ID and Java field name.
        /// </summary>
        static IntPtr FORCE_CONNECTION_1_jfieldId;

        [Register("FORCE_CONNECTION_1")]
        public static global::Zebra.Weblink.WeblinkAddressStrategy ForceConnection1
        {
            get
            {
                if (FORCE_CONNECTION_1_jfieldId == IntPtr.Zero)
                    FORCE_CONNECTION_1_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "FORCE_CONNECTION_1", "Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;");
                IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, FORCE_CONNECTION_1_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkAddressStrategy>(__ret, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (FORCE_CONNECTION_1_jfieldId == IntPtr.Zero)
                    FORCE_CONNECTION_1_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "FORCE_CONNECTION_1", "Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                JNIEnv.SetStaticField(class_ref, FORCE_CONNECTION_1_jfieldId, native_value);
                JNIEnv.DeleteLocalRef(native_value);
            }
        }
        static IntPtr FORCE_CONNECTION_2_jfieldId;

        [Register("FORCE_CONNECTION_2")]
        public static global::Zebra.Weblink.WeblinkAddressStrategy ForceConnection2
        {
            get
            {
                if (FORCE_CONNECTION_2_jfieldId == IntPtr.Zero)
                    FORCE_CONNECTION_2_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "FORCE_CONNECTION_2", "Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;");
                IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, FORCE_CONNECTION_2_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkAddressStrategy>(__ret, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (FORCE_CONNECTION_2_jfieldId == IntPtr.Zero)
                    FORCE_CONNECTION_2_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "FORCE_CONNECTION_2", "Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                JNIEnv.SetStaticField(class_ref, FORCE_CONNECTION_2_jfieldId, native_value);
                JNIEnv.DeleteLocalRef(native_value);
            }
        }

        /// <summary>
        /// Hides the inherited member of the same name so this type caches its own Java class
        /// handle.
        /// </summary>
        internal new static IntPtr java_class_handle;

        /// <summary>
        /// Finds the Java class on the first call and stores the handle in java_class_handle for
        /// later calls.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return JNIEnv.FindClass("com/zebra/sdk/weblink/WeblinkAddressStrategy", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return typeof(WeblinkAddressStrategy); }
        }

        /// <summary>
        /// Only reachable internally; managed instances wrap Java handles returned by the constants
        /// or the static lookups.
        /// </summary>
        internal WeblinkAddressStrategy(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        static IntPtr id_lookupInt_I;

        /// <summary>
        /// index is passed unchanged as a Java int; the Java lookupInt decides which constant an
        /// index maps to, not this method.
        /// </summary>
        [Register("lookupInt", "(I)Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;", "")]
        public static global::Zebra.Weblink.WeblinkAddressStrategy LookupInt(int index)
        {
            if (id_lookupInt_I == IntPtr.Zero)
                id_lookupInt_I = JNIEnv.GetStaticMethodID(class_ref, "lookupInt", "(I)Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;");
            // The method ID is cached in id_lookupInt_I, and TransferLocalRef gives the returned
            // local reference to the wrapper.
            return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkAddressStrategy>(JNIEnv.CallStaticObjectMethod(class_ref, id_lookupInt_I, new JValue(index)), JniHandleOwnership.TransferLocalRef);
        }

        static IntPtr id_valueOf_Ljava_lang_String_;

        /// <summary>
        /// name is matched against Java constant names, e.g. "AUTO_SELECT", not C# names such as
        /// AutoSelect.
        /// </summary>
        [Register("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;", "")]
        public static global::Zebra.Weblink.WeblinkAddressStrategy ValueOf(string name)
        {
            if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
                id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;");
            IntPtr native_name = JNIEnv.NewString(name);
            global::Zebra.Weblink.WeblinkAddressStrategy __ret = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkAddressStrategy>(JNIEnv.CallStaticObjectMethod(class_ref, id_valueOf_Ljava_lang_String_, new JValue(native_name)), JniHandleOwnership.TransferLocalRef);
            // The string is deleted only after the result is wrapped, because the Java call needs
            // it while running; the result's own reference is owned by __ret.
            JNIEnv.DeleteLocalRef(native_name);
            return __ret;
        }

        static IntPtr id_values;

        [Register("values", "()[Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;", "")]
        public static global::Zebra.Weblink.WeblinkAddressStrategy[] Values()
        {
            if (id_values == IntPtr.Zero)
                id_values = JNIEnv.GetStaticMethodID(class_ref, "values", "()[Lcom/zebra/sdk/weblink/WeblinkAddressStrategy;");
            // The returned Java array becomes a managed array of WeblinkAddressStrategy wrappers,
            // and GetArray takes ownership of the array's local reference.
            return (global::Zebra.Weblink.WeblinkAddressStrategy[])JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod(class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof(global::Zebra.Weblink.WeblinkAddressStrategy));
        }

    }
}

#pragma warning restore 1591
