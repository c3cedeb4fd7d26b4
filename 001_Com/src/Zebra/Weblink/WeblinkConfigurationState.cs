/*
 * Exposes the Java enum com.zebra.sdk.weblink.WeblinkConfigurationState to managed code through
 * JNI. Each of the six static properties reads or writes one static field of the Java class, and
 * GetIndex, ValueOf and Values call the Java static methods of those names. Every member resolves
 * the Java class through class_ref and caches its own JNI field or method ID in a static IntPtr
 * the first time it runs, with IntPtr.Zero meaning not yet looked up. Object results from Java are
 * wrapped through Java.Lang.Object.GetObject or JNIEnv.GetArray, so callers receive managed
 * objects rather than raw handles.
 */
using System;
using Android.Runtime;

namespace Zebra.Weblink
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationState']"
    [global::Android.Runtime.Register ("com/zebra/sdk/weblink/WeblinkConfigurationState", DoNotGenerateAcw=true)]
    public sealed class WeblinkConfigurationState : global::Java.Lang.Enum {
        /// <summary>
        /// Storage that JNIEnv.FindClass fills through its ref parameter; it stays zero until
        /// class_ref is first read.
        /// </summary>
        internal static new IntPtr java_class_handle;
        /// <summary>
        /// Each JNI lookup below takes its class from this property. Passing java_class_handle by
        /// ref lets FindClass resolve the class once and return the stored handle afterwards. The
        /// new modifier hides the inherited member of the same name, so lookups in this class
        /// target this Java class.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/zebra/sdk/weblink/WeblinkConfigurationState", ref java_class_handle);
            }
        }

        /// <summary>
        /// JNI field ID for ConfigureWeblink, shared by the getter and setter below. Whichever
        /// accessor runs first resolves it, and both reuse the result after that.
        /// </summary>
        static IntPtr ConfigureWeblink_jfieldId;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationState']/field[@name='ConfigureWeblink']"
        [Register ("ConfigureWeblink")]
        public static global::Zebra.Weblink.WeblinkConfigurationState ConfigureWeblink {
            // The type signature string must match the Java field's declared type exactly, or
            // GetStaticFieldID finds no field.
            get {
                if (ConfigureWeblink_jfieldId == IntPtr.Zero)
                    ConfigureWeblink_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ConfigureWeblink", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ConfigureWeblink_jfieldId);
                // TransferLocalRef hands the local reference returned by GetStaticObjectField to
                // GetObject, which takes over releasing it.
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationState> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            // The setter resolves the same cached field ID as the getter, so either accessor may
            // run first.
            set {
                if (ConfigureWeblink_jfieldId == IntPtr.Zero)
                    ConfigureWeblink_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ConfigureWeblink", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                // The wrapper is turned into a fresh local JNI reference only for the duration of
                // the set.
                IntPtr __value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, ConfigureWeblink_jfieldId, __value);
                // The local reference is deleted once the field holds the value, so repeated sets
                // do not accumulate references in the current JNI frame.
                JNIEnv.DeleteLocalRef (__value);
            }
        }

        /// <summary>
        /// ConnectToPrinter follows the same lazy ID caching and get/set pattern as
        /// ConfigureWeblink, with its own ID slot and field name.
        /// </summary>
        static IntPtr ConnectToPrinter_jfieldId;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationState']/field[@name='ConnectToPrinter']"
        [Register ("ConnectToPrinter")]
        public static global::Zebra.Weblink.WeblinkConfigurationState ConnectToPrinter {
            get {
                if (ConnectToPrinter_jfieldId == IntPtr.Zero)
                    ConnectToPrinter_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ConnectToPrinter", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ConnectToPrinter_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationState> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (ConnectToPrinter_jfieldId == IntPtr.Zero)
                    ConnectToPrinter_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ConnectToPrinter", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, ConnectToPrinter_jfieldId, __value);
                JNIEnv.DeleteLocalRef (__value);
            }
        }

        /// <summary>
        /// GetSettings is a field property like the others, not a method, despite its name; it has
        /// its own cached field ID.
        /// </summary>
        static IntPtr GetSettings_jfieldId;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationState']/field[@name='GetSettings']"
        [Register ("GetSettings")]
        public static global::Zebra.Weblink.WeblinkConfigurationState GetSettings {
            get {
                if (GetSettings_jfieldId == IntPtr.Zero)
                    GetSettings_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GetSettings", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GetSettings_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationState> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (GetSettings_jfieldId == IntPtr.Zero)
                    GetSettings_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GetSettings", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, GetSettings_jfieldId, __value);
                JNIEnv.DeleteLocalRef (__value);
            }
        }

        /// <summary>
        /// ReconnectToPrinter repeats the pattern with its own ID slot. Its field name in the
        /// lookup strings must stay identical to the Register attribute and the Java field.
        /// </summary>
        static IntPtr ReconnectToPrinter_jfieldId;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationState']/field[@name='ReconnectToPrinter']"
        [Register ("ReconnectToPrinter")]
        public static global::Zebra.Weblink.WeblinkConfigurationState ReconnectToPrinter {
            get {
                if (ReconnectToPrinter_jfieldId == IntPtr.Zero)
                    ReconnectToPrinter_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ReconnectToPrinter", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ReconnectToPrinter_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationState> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (ReconnectToPrinter_jfieldId == IntPtr.Zero)
                    ReconnectToPrinter_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ReconnectToPrinter", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, ReconnectToPrinter_jfieldId, __value);
                JNIEnv.DeleteLocalRef (__value);
            }
        }

        /// <summary>
        /// RestartPrinter repeats the same pattern with its own cached field ID.
        /// </summary>
        static IntPtr RestartPrinter_jfieldId;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationState']/field[@name='RestartPrinter']"
        [Register ("RestartPrinter")]
        public static global::Zebra.Weblink.WeblinkConfigurationState RestartPrinter {
            get {
                if (RestartPrinter_jfieldId == IntPtr.Zero)
                    RestartPrinter_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RestartPrinter", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RestartPrinter_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationState> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (RestartPrinter_jfieldId == IntPtr.Zero)
                    RestartPrinter_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RestartPrinter", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, RestartPrinter_jfieldId, __value);
                JNIEnv.DeleteLocalRef (__value);
            }
        }

        /// <summary>
        /// VerifyWeblinkConnection is the last of the six field properties and is resolved the same
        /// way.
        /// </summary>
        static IntPtr VerifyWeblinkConnection_jfieldId;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationState']/field[@name='VerifyWeblinkConnection']"
        [Register ("VerifyWeblinkConnection")]
        public static global::Zebra.Weblink.WeblinkConfigurationState VerifyWeblinkConnection {
            get {
                if (VerifyWeblinkConnection_jfieldId == IntPtr.Zero)
                    VerifyWeblinkConnection_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VerifyWeblinkConnection", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, VerifyWeblinkConnection_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationState> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (VerifyWeblinkConnection_jfieldId == IntPtr.Zero)
                    VerifyWeblinkConnection_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VerifyWeblinkConnection", "Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
                IntPtr __value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, VerifyWeblinkConnection_jfieldId, __value);
                JNIEnv.DeleteLocalRef (__value);
            }
        }

        /// <summary>
        /// Used when wrapping an existing Java object; transfer states whether the wrapper takes
        /// ownership of javaReference. Because the constructor is internal, code outside this
        /// assembly gets instances only through the static properties, ValueOf or Values.
        /// </summary>
        internal WeblinkConfigurationState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        static IntPtr id_getIndex_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationState']/method[@name='getIndex' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.weblink.WeblinkConfigurationState']]"
        [Register ("getIndex", "(Lcom/zebra/sdk/weblink/WeblinkConfigurationState;)I", "")]
        public static int GetIndex (global::Zebra.Weblink.WeblinkConfigurationState state)
        {
            // The method ID is resolved against class_ref with the static signature that takes the
            // enum and returns int ("I").
            if (id_getIndex_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_ == IntPtr.Zero)
                id_getIndex_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_ = JNIEnv.GetStaticMethodID (class_ref, "getIndex", "(Lcom/zebra/sdk/weblink/WeblinkConfigurationState;)I");
            int __ret = JNIEnv.CallStaticIntMethod (class_ref, id_getIndex_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_, new JValue (state));
            // GC.KeepAlive keeps the state wrapper reachable until the Java call returns, so it
            // cannot be collected and its handle released while Java still uses it.
            GC.KeepAlive (state);
            return __ret;
        }

        static IntPtr id_valueOf_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/weblink/WeblinkConfigurationState;", "")]
        public static global::Zebra.Weblink.WeblinkConfigurationState ValueOf (string name)
        {
            if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
                id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
            // NewString copies the managed string into a new Java string local reference, which
            // the method releases itself.
            IntPtr native_name = JNIEnv.NewString (name);
            global::Zebra.Weblink.WeblinkConfigurationState __ret = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationState> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_name)), JniHandleOwnership.TransferLocalRef);
            // native_name is deleted only after the result has been wrapped, so the argument stays
            // valid for the whole Java call.
            JNIEnv.DeleteLocalRef (native_name);
            return __ret;
        }

        static IntPtr id_values;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationState']/method[@name='values' and count(parameter)=0]"
        [Register ("values", "()[Lcom/zebra/sdk/weblink/WeblinkConfigurationState;", "")]
        public static global::Zebra.Weblink.WeblinkConfigurationState[] Values ()
        {
            if (id_values == IntPtr.Zero)
                id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/weblink/WeblinkConfigurationState;");
            // GetArray copies the returned Java array into a managed WeblinkConfigurationState[]
            // of wrappers. TransferLocalRef lets it release the array's local reference.
            return (global::Zebra.Weblink.WeblinkConfigurationState[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Zebra.Weblink.WeblinkConfigurationState));
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
        /// managed type this wrapper stands for.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// WeblinkConfigurationStateUpdater.ProgressUpdate compares GetType() with this value to
        /// choose virtual or nonvirtual dispatch; for this sealed class the two are always equal.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return typeof (WeblinkConfigurationState); }
        }
    }
}
