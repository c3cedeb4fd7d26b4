/*
 * Connects managed code to the abstract Java class
 * com.zebra.sdk.weblink.WeblinkConfigurationStateUpdater, which receives progress messages and
 * WeblinkConfigurationState changes. A managed subclass's constructor creates a matching Java
 * object. When Java then calls progressUpdate or updateState, the handler named in each Register
 * attribute leads to a static n_ method that finds the managed wrapper and forwards to
 * ProgressUpdate or UpdateState. In the other direction, ProgressUpdate and the invoker's
 * UpdateState call into the Java object through cached method IDs.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Zebra.Weblink
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationStateUpdater']"
    [global::Android.Runtime.Register ("com/zebra/sdk/weblink/WeblinkConfigurationStateUpdater", DoNotGenerateAcw=true)]
    public abstract class WeblinkConfigurationStateUpdater : global::Java.Lang.Object {
        internal static new IntPtr java_class_handle;
        internal static new IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/zebra/sdk/weblink/WeblinkConfigurationStateUpdater", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (WeblinkConfigurationStateUpdater); }
        }

        protected WeblinkConfigurationStateUpdater (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        static IntPtr id_ctor;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationStateUpdater']/constructor[@name='WeblinkConfigurationStateUpdater' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public WeblinkConfigurationStateUpdater () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already present means the Java object exists, so no second one is
            // created.
            if (Handle != IntPtr.Zero)
                return;

            // For a managed subclass, the Java instance is created from GetType()'s own Java peer,
            // so Java calls reach the subclass's overrides. SetHandle must take ownership of the
            // new reference before FinishCreateInstance runs the constructor on it.
            if (GetType () != typeof (WeblinkConfigurationStateUpdater)) {
                SetHandle (
                        JNIEnv.StartCreateInstance (GetType (), "()V"),
                        JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "()V");
                return;
            }

            // This path runs only when the runtime type is exactly this class; the no-argument
            // constructor ID is cached like the method IDs.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
            SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor),
                    JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
        }

        static Delegate cb_progressUpdate_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetProgressUpdate_Ljava_lang_String_Handler ()
        {
            // The delegate wrapping n_ProgressUpdate is created on first request and reused for
            // every later registration lookup.
            if (cb_progressUpdate_Ljava_lang_String_ == null)
                cb_progressUpdate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ProgressUpdate_Ljava_lang_String_);
            return cb_progressUpdate_Ljava_lang_String_;
        }

        static void n_ProgressUpdate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message)
        {
            // DoNotTransfer is used because the this and message references belong to the incoming
            // JNI call. GetString copies the text into a managed string, and the reference itself
            // is not released here.
            global::Zebra.Weblink.WeblinkConfigurationStateUpdater __this = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationStateUpdater> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
            __this.ProgressUpdate (message);
        }
#pragma warning restore 0169

        static IntPtr id_progressUpdate_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationStateUpdater']/method[@name='progressUpdate' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("progressUpdate", "(Ljava/lang/String;)V", "GetProgressUpdate_Ljava_lang_String_Handler")]
        public virtual unsafe void ProgressUpdate (string message)
        {
            if (id_progressUpdate_Ljava_lang_String_ == IntPtr.Zero)
                id_progressUpdate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "progressUpdate", "(Ljava/lang/String;)V");
            IntPtr native_message = JNIEnv.NewString (message);
            // When the object is exactly ThresholdType, a normal virtual call is made. For a
            // managed subclass, a virtual call would come back through n_ProgressUpdate into the
            // override, so an override calling base.ProgressUpdate would recurse. The nonvirtual
            // call avoids this by running the Java class's own progressUpdate, and it looks up the
            // method ID on every call.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_progressUpdate_Ljava_lang_String_, new JValue (native_message));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "progressUpdate", "(Ljava/lang/String;)V"), new JValue (native_message));
            // native_message is released after either branch, so it stays valid through the Java
            // call.
            JNIEnv.DeleteLocalRef (native_message);
        }

        static Delegate cb_updateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_;
#pragma warning disable 0169
        static Delegate GetUpdateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_Handler ()
        {
            // The delegate is created once and reused, in the same way as the progressUpdate
            // handler.
            if (cb_updateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_ == null)
                cb_updateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_UpdateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_);
            return cb_updateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_;
        }

        static void n_UpdateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_newState)
        {
            global::Zebra.Weblink.WeblinkConfigurationStateUpdater __this = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationStateUpdater> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // newState is wrapped without taking ownership, because its reference belongs to the
            // JNI caller.
            global::Zebra.Weblink.WeblinkConfigurationState newState = global::Java.Lang.Object.GetObject<global::Zebra.Weblink.WeblinkConfigurationState> (native_newState, JniHandleOwnership.DoNotTransfer);
            // UpdateState is abstract here, so the call lands on whichever subclass override the
            // wrapper's type provides.
            __this.UpdateState (newState);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationStateUpdater']/method[@name='updateState' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.weblink.WeblinkConfigurationState']]"
        [Register ("updateState", "(Lcom/zebra/sdk/weblink/WeblinkConfigurationState;)V", "GetUpdateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_Handler")]
        public abstract void UpdateState (global::Zebra.Weblink.WeblinkConfigurationState newState);

    }

    /// <summary>
    /// This concrete subclass gives UpdateState a body that forwards to the Java object. Its only
    /// constructor adopts an existing handle, so it wraps Java objects rather than creating them.
    /// </summary>
    [global::Android.Runtime.Register ("com/zebra/sdk/weblink/WeblinkConfigurationStateUpdater", DoNotGenerateAcw=true)]
    internal class WeblinkConfigurationStateUpdaterInvoker : WeblinkConfigurationStateUpdater {

        public WeblinkConfigurationStateUpdaterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        /// <summary>
        /// ThresholdType is set to this type, so the inherited ProgressUpdate sees GetType() ==
        /// ThresholdType and takes the virtual call path.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return typeof (WeblinkConfigurationStateUpdaterInvoker); }
        }

        static IntPtr id_updateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.weblink']/class[@name='WeblinkConfigurationStateUpdater']/method[@name='updateState' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.weblink.WeblinkConfigurationState']]"
        [Register ("updateState", "(Lcom/zebra/sdk/weblink/WeblinkConfigurationState;)V", "GetUpdateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_Handler")]
        public override unsafe void UpdateState (global::Zebra.Weblink.WeblinkConfigurationState newState)
        {
            // The ID is looked up on the base class_ref, because the invoker is registered under
            // the same Java class name.
            if (id_updateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_ == IntPtr.Zero)
                id_updateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_ = JNIEnv.GetMethodID (WeblinkConfigurationStateUpdater.class_ref, "updateState", "(Lcom/zebra/sdk/weblink/WeblinkConfigurationState;)V");
            // A virtual JNI call runs whatever updateState the Java object's actual class
            // implements.
            JNIEnv.CallVoidMethod (Handle, id_updateState_Lcom_zebra_sdk_weblink_WeblinkConfigurationState_, new JValue (newState));
            // newState is kept reachable until Java has finished using its handle.
            GC.KeepAlive (newState);
        }

    }
}
