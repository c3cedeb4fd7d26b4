/*
 * Lets C# code use a Java printer object through the IZebraPrinterLinkOs interface by forwarding
 * each member over JNI, and lets Java call into a C# implementation of the same interface. The
 * constructor checks the handle against the Java interface class and keeps a global reference to
 * the object's runtime class. A typical outgoing member looks up its method ID on that class the
 * first time it runs and caches it in an instance field. It then turns its arguments into Java
 * handles, calls through the instance Handle, converts the result back and deletes the argument
 * handles it created. For the incoming direction each member has a static delegate field, a
 * handler that builds that delegate on first request, and a static n_ method that turns raw
 * handles back into managed values and calls the member on the managed object. Dispose releases
 * the cached class reference before the base class releases the instance.
 */
using System;

using Android.Runtime;

namespace Zebra.Printer
{
    /// <summary>
    /// Binds this class to the Java interface named in the attribute. DoNotGenerateAcw=true means
    /// no Java-side wrapper class is made for it, because it only wraps objects that already exist
    /// in Java.
    /// </summary>
    [Register("com/zebra/sdk/printer/ZebraPrinterLinkOs", DoNotGenerateAcw=true)]
    internal class IZebraPrinterLinkOsInvoker : global::Java.Lang.Object, IZebraPrinterLinkOs
    {
        /// <summary>
        /// Reference to the Java interface class itself, resolved once when the type is
        /// initialized. Only Validate uses it, to reject handles whose object does not implement
        /// the interface; method IDs are looked up on class_ref instead.
        /// </summary>
        static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/ZebraPrinterLinkOs");
        /// <summary>
        /// Global reference to the runtime class of the wrapped object. It is set in the
        /// constructor and released in Dispose. Method IDs are resolved against this class, so they
        /// belong to this instance's implementing class, which is why the id_ caches are instance
        /// fields rather than static ones.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Resolves a raw handle to a managed IZebraPrinterLinkOs through the base GetObject
        /// lookup. transfer says whether the caller's reference is being handed over, so pass
        /// DoNotTransfer when the caller still owns the reference and will delete it.
        /// </summary>
        public static Zebra.Printer.IZebraPrinterLinkOs GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (handle, transfer);
        }

        /// <summary>
        /// Runs inside the constructor's base call, before the base constructor stores the handle.
        /// A handle to an object that is not an instance of the Java interface therefore throws
        /// InvalidCastException before it is wrapped. The message gives the object's actual Java
        /// class name and the dotted interface name.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.ZebraPrinterLinkOs"));
            return handle;
        }

        /// <summary>
        /// Frees the per-instance class reference first, then lets the base Dispose deal with the
        /// instance handle itself.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            // The zero check here and the reset below make a second Dispose harmless. That call
            // finds IntPtr.Zero and skips DeleteGlobalRef, so the same global reference is not
            // freed twice.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// Validate runs first through the base initializer. Only after the base constructor has
        /// stored the handle can the body read Handle to ask for the object's class.
        /// </summary>
        public IZebraPrinterLinkOsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference, which is only good until the current JNI
            // frame ends. It is promoted to a global reference and the local one is dropped at
            // once, so no extra local reference stays behind from construction.
            IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Gives the base Java.Lang.Object the cached runtime class through its ThresholdClass
        /// hook. After Dispose this returns IntPtr.Zero.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return this.class_ref; }
        }

        /// <summary>
        /// Pairs with ThresholdClass and names this invoker as the managed type on the threshold
        /// side.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return typeof (IZebraPrinterLinkOsInvoker); }
        }


        /// <summary>
        /// Holds the delegate Java uses to run the GetCommunityName getter on a managed
        /// implementation. It stays null until its handler is first asked for it and is then
        /// reused.
        /// </summary>
        static Delegate cb_getGetCommunityName;
#pragma warning disable 0169
        /// <summary>
        /// Builds the getter callback with JNINativeWrapper.CreateDelegate on the first call and
        /// returns the cached delegate after that. Nothing in this class calls it; it only hands
        /// out the entry point.
        /// </summary>
        static Delegate GetGetGetCommunityNameHandler ()
        {
            if (cb_getGetCommunityName == null)
                cb_getGetCommunityName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGetCommunityName);
            return cb_getGetCommunityName;
        }

        /// <summary>
        /// Entry from Java, receiving the JNI environment and the object's handle. DoNotTransfer
        /// leaves that reference owned by the JVM. The managed string is turned into a new Java
        /// String whose local handle is returned to Java.
        /// </summary>
        static IntPtr n_GetGetCommunityName (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.GetCommunityName);
        }
#pragma warning restore 0169

        /// <summary>
        /// The text after the Java name encodes the Java parameter types. So this field, ending in
        /// _Ljava_lang_String_, belongs to the setter taking one java.lang.String, and overloaded
        /// Java methods get distinct fields this way.
        /// </summary>
        static Delegate cb_setGetCommunityName_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Same lazy pattern as the getter handler, but the delegate is an Action because the Java
        /// setter returns void.
        /// </summary>
        static Delegate GetSetGetCommunityName_Ljava_lang_String_Handler ()
        {
            if (cb_setGetCommunityName_Ljava_lang_String_ == null)
                cb_setGetCommunityName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetGetCommunityName_Ljava_lang_String_);
            return cb_setGetCommunityName_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-to-managed setter path. The incoming Java String is read without taking ownership,
        /// so the JVM still frees it on return, and the decoded text is assigned to the managed
        /// property.
        /// </summary>
        static void n_SetGetCommunityName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.GetCommunityName = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// The getter and the setter each cache their own method ID. The IDs are resolved lazily
        /// against class_ref, and IntPtr.Zero means not resolved yet.
        /// </summary>
        IntPtr id_getGetCommunityName;
        IntPtr id_setGetCommunityName_Ljava_lang_String_;
        /// <summary>
        /// Property whose getter and setter map to the Java methods getGetCommunityName and
        /// setGetCommunityName, as the lookups below name them.
        /// </summary>
        public unsafe string GetCommunityName {
            get {
                // The descriptor ()Ljava/lang/String; means no parameters and a String result.
                if (id_getGetCommunityName == IntPtr.Zero)
                    id_getGetCommunityName = JNIEnv.GetMethodID (class_ref, "getGetCommunityName", "()Ljava/lang/String;");
                // CallObjectMethod returns a local reference. TransferLocalRef lets GetString
                // release it after converting, so repeated reads do not leave local references
                // behind.
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getGetCommunityName), JniHandleOwnership.TransferLocalRef);
            }
            // The setter resolves its own ID with descriptor (Ljava/lang/String;)V, one String in
            // and void out.
            set {
                if (id_setGetCommunityName_Ljava_lang_String_ == IntPtr.Zero)
                    id_setGetCommunityName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setGetCommunityName", "(Ljava/lang/String;)V");
                // The Java String made from value is a local reference owned by this setter. It is
                // deleted only after CallVoidMethod returns, because Java reads it during the
                // call.
                IntPtr native_value = JNIEnv.NewString (value);
                // One JValue slot for each Java parameter. The slots are placed on the stack for
                // the length of the call, so nothing needs pinning or freeing afterwards.
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_value);
                JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setGetCommunityName_Ljava_lang_String_, __args);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Delegate that lets Java read LinkOsInformation from a managed implementation. It is
        /// built once on demand.
        /// </summary>
        static Delegate cb_getLinkOsInformation;
#pragma warning disable 0169
        static Delegate GetGetLinkOsInformationHandler ()
        {
            if (cb_getLinkOsInformation == null)
                cb_getLinkOsInformation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLinkOsInformation);
            return cb_getLinkOsInformation;
        }

        /// <summary>
        /// Fetches the managed object without taking ownership of the incoming handle.
        /// JNIEnv.ToLocalJniHandle then gives Java a local reference to the result's Java peer as
        /// the return value.
        /// </summary>
        static IntPtr n_GetLinkOsInformation (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.LinkOsInformation);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for getLinkOsInformation. The property has only a getter, so there is no
        /// setter ID.
        /// </summary>
        IntPtr id_getLinkOsInformation;
        public unsafe global::Zebra.Printer.LinkOsInformation LinkOsInformation {
            get {
                if (id_getLinkOsInformation == IntPtr.Zero)
                    id_getLinkOsInformation = JNIEnv.GetMethodID (class_ref, "getLinkOsInformation", "()Lcom/zebra/sdk/printer/LinkOsInformation;");
                // The call returns a Java object reference that GetObject wraps as
                // LinkOsInformation. TransferLocalRef hands ownership of that local reference to
                // the wrapper.
                return global::Java.Lang.Object.GetObject<Zebra.Printer.LinkOsInformation> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getLinkOsInformation), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate for the PortStatus getter callback, made lazily by the handler below.
        /// </summary>
        static Delegate cb_getPortStatus;
#pragma warning disable 0169
        static Delegate GetGetPortStatusHandler ()
        {
            if (cb_getPortStatus == null)
                cb_getPortStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPortStatus);
            return cb_getPortStatus;
        }

        static IntPtr n_GetPortStatus (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // JavaList<TcpPortStatus>.ToLocalJniHandle turns the managed IList into a
            // java.util.List handle for the Java caller.
            return Android.Runtime.JavaList<global::Zebra.Printer.TcpPortStatus>.ToLocalJniHandle (__this.PortStatus);
        }
#pragma warning restore 0169

        IntPtr id_getPortStatus;
        /// <summary>
        /// Read-only property, backed by the single Java method getPortStatus.
        /// </summary>
        public unsafe global::System.Collections.Generic.IList<global::Zebra.Printer.TcpPortStatus> PortStatus {
            get {
                if (id_getPortStatus == IntPtr.Zero)
                    id_getPortStatus = JNIEnv.GetMethodID (class_ref, "getPortStatus", "()Ljava/util/List;");
                return Android.Runtime.JavaList<global::Zebra.Printer.TcpPortStatus>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getPortStatus), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate for the AllSettingValues getter callback, which returns a map of strings.
        /// </summary>
        static Delegate cb_getAllSettingValues;
#pragma warning disable 0169
        static Delegate GetGetAllSettingValuesHandler ()
        {
            if (cb_getAllSettingValues == null)
                cb_getAllSettingValues = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAllSettingValues);
            return cb_getAllSettingValues;
        }

        static IntPtr n_GetAllSettingValues (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // JavaDictionary<string, string> builds the java.util.Map handle Java expects from the
            // managed dictionary.
            return Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (__this.AllSettingValues);
        }
#pragma warning restore 0169

        IntPtr id_getAllSettingValues;
        /// <summary>
        /// Read-only dictionary property backed by getAllSettingValues.
        /// </summary>
        public unsafe global::System.Collections.Generic.IDictionary<string, string> AllSettingValues {
            get {
                if (id_getAllSettingValues == IntPtr.Zero)
                    id_getAllSettingValues = JNIEnv.GetMethodID (class_ref, "getAllSettingValues", "()Ljava/util/Map;");
                // FromJniHandle exposes the returned Map as IDictionary<string, string>, and
                // TransferLocalRef passes ownership of the local reference to the result.
                return Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getAllSettingValues), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate for the AllSettings getter callback, a map whose values are Setting objects.
        /// </summary>
        static Delegate cb_getAllSettings;
#pragma warning disable 0169
        static Delegate GetGetAllSettingsHandler ()
        {
            if (cb_getAllSettings == null)
                cb_getAllSettings = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAllSettings);
            return cb_getAllSettings;
        }

        static IntPtr n_GetAllSettings (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Same map conversion as the AllSettingValues callback, but the values are Setting
            // objects, so JavaDictionary is closed over Setting.
            return Android.Runtime.JavaDictionary<string, global::Zebra.Settings.Setting>.ToLocalJniHandle (__this.AllSettings);
        }
#pragma warning restore 0169

        IntPtr id_getAllSettings;
        /// <summary>
        /// Read-only dictionary keyed by string with Setting values, backed by getAllSettings.
        /// </summary>
        public unsafe global::System.Collections.Generic.IDictionary<string, global::Zebra.Settings.Setting> AllSettings {
            get {
                if (id_getAllSettings == IntPtr.Zero)
                    id_getAllSettings = JNIEnv.GetMethodID (class_ref, "getAllSettings", "()Ljava/util/Map;");
                return Android.Runtime.JavaDictionary<string, global::Zebra.Settings.Setting>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getAllSettings), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate for the AvailableSettings getter callback.
        /// </summary>
        static Delegate cb_getAvailableSettings;
#pragma warning disable 0169
        static Delegate GetGetAvailableSettingsHandler ()
        {
            if (cb_getAvailableSettings == null)
                cb_getAvailableSettings = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAvailableSettings);
            return cb_getAvailableSettings;
        }

        static IntPtr n_GetAvailableSettings (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // JavaSet<String> turns the managed collection into a java.util.Set handle for Java.
            return Android.Runtime.JavaSet<String>.ToLocalJniHandle (__this.AvailableSettings);
        }
#pragma warning restore 0169

        IntPtr id_getAvailableSettings;
        /// <summary>
        /// Exposed as ICollection&lt;string&gt; because the Java result is a Set, which has no
        /// positional indexing.
        /// </summary>
        public unsafe global::System.Collections.Generic.ICollection<string> AvailableSettings {
            get {
                if (id_getAvailableSettings == IntPtr.Zero)
                    id_getAvailableSettings = JNIEnv.GetMethodID (class_ref, "getAvailableSettings", "()Ljava/util/Set;");
                // FromJniHandle wraps the returned Set handle and takes ownership of its local
                // reference under TransferLocalRef.
                return Android.Runtime.JavaSet<String>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getAvailableSettings), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate for getSettingRange callbacks. Its delegate type lists the environment, this,
        /// settingId and the result.
        /// </summary>
        static Delegate cb_getSettingRange_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetSettingRange_Ljava_lang_String_Handler ()
        {
            if (cb_getSettingRange_Ljava_lang_String_ == null)
                cb_getSettingRange_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSettingRange_Ljava_lang_String_);
            return cb_getSettingRange_Ljava_lang_String_;
        }

        /// <summary>
        /// Reads settingId from the Java String without taking ownership, asks the managed object
        /// for the range, and returns a new Java String made from the answer.
        /// </summary>
        static IntPtr n_GetSettingRange_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.NewString (__this.GetSettingRange (settingId));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for getSettingRange, resolved the first time GetSettingRange runs on this
        /// instance.
        /// </summary>
        IntPtr id_getSettingRange_Ljava_lang_String_;
        /// <summary>
        /// Sends settingId as a new Java String, calls getSettingRange and converts the String
        /// result back.
        /// </summary>
        public unsafe string GetSettingRange (string settingId)
        {
            if (id_getSettingRange_Ljava_lang_String_ == IntPtr.Zero)
                id_getSettingRange_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getSettingRange", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_settingId = JNIEnv.NewString (settingId);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_settingId);
            // settingId's Java String has to stay alive until CallObjectMethod returns. That is
            // why DeleteLocalRef comes after the call rather than right after __args is filled.
            string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getSettingRange_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_settingId);
            return __ret;
        }

        /// <summary>
        /// Delegate for getSettingType callbacks, built on first request.
        /// </summary>
        static Delegate cb_getSettingType_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetSettingType_Ljava_lang_String_Handler ()
        {
            if (cb_getSettingType_Ljava_lang_String_ == null)
                cb_getSettingType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSettingType_Ljava_lang_String_);
            return cb_getSettingType_Ljava_lang_String_;
        }

        /// <summary>
        /// Same shape as the range callback: one Java String in, one new Java String out, with the
        /// incoming handle left owned by the JVM.
        /// </summary>
        static IntPtr n_GetSettingType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.NewString (__this.GetSettingType (settingId));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// getSettingType has the same descriptor as getSettingRange. Only the Java method name
        /// differs, so the two IDs are cached in separate fields.
        /// </summary>
        IntPtr id_getSettingType_Ljava_lang_String_;
        /// <summary>
        /// Calls getSettingType for settingId and returns its text.
        /// </summary>
        public unsafe string GetSettingType (string settingId)
        {
            if (id_getSettingType_Ljava_lang_String_ == IntPtr.Zero)
                id_getSettingType_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getSettingType", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_settingId = JNIEnv.NewString (settingId);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_settingId);
            // The String result is converted and its local reference released before the argument
            // reference is deleted below.
            string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getSettingType_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_settingId);
            return __ret;
        }

        /// <summary>
        /// Delegate for getSettingValue callbacks.
        /// </summary>
        static Delegate cb_getSettingValue_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetSettingValue_Ljava_lang_String_Handler ()
        {
            if (cb_getSettingValue_Ljava_lang_String_ == null)
                cb_getSettingValue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSettingValue_Ljava_lang_String_);
            return cb_getSettingValue_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes settingId, calls GetSettingValue on the managed object and returns its answer as
        /// a fresh Java String.
        /// </summary>
        static IntPtr n_GetSettingValue_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.NewString (__this.GetSettingValue (settingId));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for getSettingValue, descriptor (Ljava/lang/String;)Ljava/lang/String;.
        /// </summary>
        IntPtr id_getSettingValue_Ljava_lang_String_;
        /// <summary>
        /// Calls getSettingValue for one setting; use GetSettingsValues to ask for several IDs in
        /// one call.
        /// </summary>
        public unsafe string GetSettingValue (string settingId)
        {
            if (id_getSettingValue_Ljava_lang_String_ == IntPtr.Zero)
                id_getSettingValue_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getSettingValue", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_settingId = JNIEnv.NewString (settingId);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_settingId);
            // The returned Java String becomes a managed string, and TransferLocalRef frees the
            // returned reference in the process.
            string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getSettingValue_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_settingId);
            return __ret;
        }

        /// <summary>
        /// Delegate for getSettingsValues callbacks, which take a List and return a Map.
        /// </summary>
        static Delegate cb_getSettingsValues_Ljava_util_List_;
#pragma warning disable 0169
        static Delegate GetGetSettingsValues_Ljava_util_List_Handler ()
        {
            if (cb_getSettingsValues_Ljava_util_List_ == null)
                cb_getSettingsValues_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSettingsValues_Ljava_util_List_);
            return cb_getSettingsValues_Ljava_util_List_;
        }

        /// <summary>
        /// Entry from Java that takes a java.util.List of setting IDs and returns a java.util.Map.
        /// </summary>
        static IntPtr n_GetSettingsValues_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The incoming List is wrapped as IList<string> with DoNotTransfer, because the JVM
            // owns the argument.
            global::System.Collections.Generic.IList<string> p0 = Android.Runtime.JavaList<string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
            // The managed dictionary result goes back to Java as a new local Map reference.
            IntPtr __ret = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (__this.GetSettingsValues (p0));
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_getSettingsValues_Ljava_util_List_;
        /// <summary>
        /// Asks for the values of the IDs in p0 in one Java call and returns them keyed by ID.
        /// </summary>
        public unsafe global::System.Collections.Generic.IDictionary<string, string> GetSettingsValues (global::System.Collections.Generic.IList<string> p0)
        {
            if (id_getSettingsValues_Ljava_util_List_ == IntPtr.Zero)
                id_getSettingsValues_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "getSettingsValues", "(Ljava/util/List;)Ljava/util/Map;");
            // Builds a Java List handle from the managed list of IDs. It is a local reference and
            // is deleted once the call has returned.
            IntPtr native_p0 = Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            // The returned Map comes back as IDictionary<string, string>. TransferLocalRef gives
            // that wrapper ownership of the returned reference, so only native_p0 needs explicit
            // deletion.
            global::System.Collections.Generic.IDictionary<string, string> __ret = Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getSettingsValues_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }

        /// <summary>
        /// Delegate for isSettingReadOnly callbacks. Its Func returns bool, matching the Java
        /// boolean.
        /// </summary>
        static Delegate cb_isSettingReadOnly_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetIsSettingReadOnly_Ljava_lang_String_Handler ()
        {
            if (cb_isSettingReadOnly_Ljava_lang_String_ == null)
                cb_isSettingReadOnly_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsSettingReadOnly_Ljava_lang_String_);
            return cb_isSettingReadOnly_Ljava_lang_String_;
        }

        /// <summary>
        /// Reads settingId and passes the managed bool straight back, since a Java boolean is a
        /// value and needs no reference.
        /// </summary>
        static bool n_IsSettingReadOnly_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.IsSettingReadOnly (settingId);
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for isSettingReadOnly.
        /// </summary>
        IntPtr id_isSettingReadOnly_Ljava_lang_String_;
        public unsafe bool IsSettingReadOnly (string settingId)
        {
            // The trailing Z in the descriptor means a Java boolean return, which is why the call
            // below uses CallBooleanMethod.
            if (id_isSettingReadOnly_Ljava_lang_String_ == IntPtr.Zero)
                id_isSettingReadOnly_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "isSettingReadOnly", "(Ljava/lang/String;)Z");
            IntPtr native_settingId = JNIEnv.NewString (settingId);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_settingId);
            // A boolean result leaves no reference to clean up. Only the settingId String created
            // above has to be deleted.
            bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isSettingReadOnly_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_settingId);
            return __ret;
        }

        /// <summary>
        /// Delegate for isSettingValid callbacks, which take two Strings and return a boolean.
        /// </summary>
        static Delegate cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetIsSettingValid_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_IsSettingValid_Ljava_lang_String_Ljava_lang_String_);
            return cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes both Java Strings without taking ownership and returns the managed validity
        /// check.
        /// </summary>
        static bool n_IsSettingValid_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId, IntPtr native_value)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
            string value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.IsSettingValid (settingId, value);
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_isSettingValid_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Checks whether value is acceptable for settingId by calling isSettingValid.
        /// </summary>
        public unsafe bool IsSettingValid (string settingId, string value)
        {
            if (id_isSettingValid_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_isSettingValid_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "isSettingValid", "(Ljava/lang/String;Ljava/lang/String;)Z");
            IntPtr native_settingId = JNIEnv.NewString (settingId);
            IntPtr native_value = JNIEnv.NewString (value);
            // The two slots follow the descriptor order (Ljava/lang/String;Ljava/lang/String;)Z,
            // settingId first and value second. Swapping them would test the wrong pair without
            // any error.
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_settingId);
            __args [1] = new JValue (native_value);
            bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isSettingValid_Ljava_lang_String_Ljava_lang_String_, __args);
            // Both argument Strings are local references made above, and each one is deleted after
            // the call.
            JNIEnv.DeleteLocalRef (native_settingId);
            JNIEnv.DeleteLocalRef (native_value);
            return __ret;
        }

        /// <summary>
        /// Delegate for isSettingWriteOnly callbacks.
        /// </summary>
        static Delegate cb_isSettingWriteOnly_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetIsSettingWriteOnly_Ljava_lang_String_Handler ()
        {
            if (cb_isSettingWriteOnly_Ljava_lang_String_ == null)
                cb_isSettingWriteOnly_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsSettingWriteOnly_Ljava_lang_String_);
            return cb_isSettingWriteOnly_Ljava_lang_String_;
        }

        /// <summary>
        /// Mirrors the read-only callback: one Java String in, a plain bool out.
        /// </summary>
        static bool n_IsSettingWriteOnly_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.IsSettingWriteOnly (settingId);
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for isSettingWriteOnly, separate from the read-only ID even though the two
        /// descriptors match.
        /// </summary>
        IntPtr id_isSettingWriteOnly_Ljava_lang_String_;
        /// <summary>
        /// Calls isSettingWriteOnly for settingId.
        /// </summary>
        public unsafe bool IsSettingWriteOnly (string settingId)
        {
            if (id_isSettingWriteOnly_Ljava_lang_String_ == IntPtr.Zero)
                id_isSettingWriteOnly_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "isSettingWriteOnly", "(Ljava/lang/String;)Z");
            IntPtr native_settingId = JNIEnv.NewString (settingId);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_settingId);
            // CallBooleanMethod returns the Java boolean directly as a C# bool.
            bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isSettingWriteOnly_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_settingId);
            return __ret;
        }

        /// <summary>
        /// Delegate for processSettingsViaMap callbacks, which take a Map and return a Map.
        /// </summary>
        static Delegate cb_processSettingsViaMap_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetProcessSettingsViaMap_Ljava_util_Map_Handler ()
        {
            if (cb_processSettingsViaMap_Ljava_util_Map_ == null)
                cb_processSettingsViaMap_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ProcessSettingsViaMap_Ljava_util_Map_);
            return cb_processSettingsViaMap_Ljava_util_Map_;
        }

        /// <summary>
        /// Takes a java.util.Map from Java and returns a Map built from the managed result.
        /// </summary>
        static IntPtr n_ProcessSettingsViaMap_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The incoming Map is read as IDictionary<string, string> under DoNotTransfer, so the
            // JVM keeps ownership of it.
            global::System.Collections.Generic.IDictionary<string, string> p0 = Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (__this.ProcessSettingsViaMap (p0));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for processSettingsViaMap, descriptor (Ljava/util/Map;)Ljava/util/Map;.
        /// </summary>
        IntPtr id_processSettingsViaMap_Ljava_util_Map_;
        /// <summary>
        /// Sends the whole dictionary p0 in one call and returns the Map that Java gives back.
        /// </summary>
        public unsafe global::System.Collections.Generic.IDictionary<string, string> ProcessSettingsViaMap (global::System.Collections.Generic.IDictionary<string, string> p0)
        {
            if (id_processSettingsViaMap_Ljava_util_Map_ == IntPtr.Zero)
                id_processSettingsViaMap_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "processSettingsViaMap", "(Ljava/util/Map;)Ljava/util/Map;");
            // Turns the managed dictionary into a Java Map local reference for the call.
            IntPtr native_p0 = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            // The result Map is wrapped with TransferLocalRef, while native_p0 stays this method's
            // to delete, which happens on the next line.
            global::System.Collections.Generic.IDictionary<string, string> __ret = Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_processSettingsViaMap_Ljava_util_Map_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }

        /// <summary>
        /// Delegate for setSetting callbacks, which take two Strings and return nothing.
        /// </summary>
        static Delegate cb_setSetting_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSetSetting_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_setSetting_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_setSetting_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetSetting_Ljava_lang_String_Ljava_lang_String_);
            return cb_setSetting_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes settingId and value, then calls SetSetting on the managed object. Nothing is
        /// returned to Java.
        /// </summary>
        static void n_SetSetting_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId, IntPtr native_value)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
            string value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
            __this.SetSetting (settingId, value);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for setSetting.
        /// </summary>
        IntPtr id_setSetting_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Writes a single setting by calling setSetting with the ID and value as Java Strings.
        /// </summary>
        public unsafe void SetSetting (string settingId, string value)
        {
            if (id_setSetting_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_setSetting_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSetting", "(Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_settingId = JNIEnv.NewString (settingId);
            IntPtr native_value = JNIEnv.NewString (value);
            // Slot 0 carries settingId and slot 1 carries value, matching
            // (Ljava/lang/String;Ljava/lang/String;)V.
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_settingId);
            __args [1] = new JValue (native_value);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setSetting_Ljava_lang_String_Ljava_lang_String_, __args);
            // Both String references are released after the call, in the order they were made.
            JNIEnv.DeleteLocalRef (native_settingId);
            JNIEnv.DeleteLocalRef (native_value);
        }

        /// <summary>
        /// Delegate for setSettings callbacks, which take one Map.
        /// </summary>
        static Delegate cb_setSettings_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetSetSettings_Ljava_util_Map_Handler ()
        {
            if (cb_setSettings_Ljava_util_Map_ == null)
                cb_setSettings_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSettings_Ljava_util_Map_);
            return cb_setSettings_Ljava_util_Map_;
        }

        /// <summary>
        /// Reads the incoming Map as IDictionary&lt;string, string&gt; without taking ownership and
        /// passes it to SetSettings.
        /// </summary>
        static void n_SetSettings_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IDictionary<string, string> p0 = Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetSettings (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for setSettings, descriptor (Ljava/util/Map;)V.
        /// </summary>
        IntPtr id_setSettings_Ljava_util_Map_;
        /// <summary>
        /// Sends several settings in one call as a Java Map made from p0.
        /// </summary>
        public unsafe void SetSettings (global::System.Collections.Generic.IDictionary<string, string> p0)
        {
            if (id_setSettings_Ljava_util_Map_ == IntPtr.Zero)
                id_setSettings_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setSettings", "(Ljava/util/Map;)V");
            // The Map handle is a local reference created here. It is deleted after
            // CallVoidMethod, since Java only needs it during the call.
            IntPtr native_p0 = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setSettings_Ljava_util_Map_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
        }

        /// <summary>
        /// Delegate for the StorageInfo getter callback.
        /// </summary>
        static Delegate cb_getStorageInfo;
#pragma warning disable 0169
        static Delegate GetGetStorageInfoHandler ()
        {
            if (cb_getStorageInfo == null)
                cb_getStorageInfo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStorageInfo);
            return cb_getStorageInfo;
        }

        /// <summary>
        /// Gives Java a java.util.List handle built from the managed list of StorageInfo.
        /// </summary>
        static IntPtr n_GetStorageInfo (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JavaList<global::Zebra.Printer.StorageInfo>.ToLocalJniHandle (__this.StorageInfo);
        }
#pragma warning restore 0169

        IntPtr id_getStorageInfo;
        /// <summary>
        /// Read-only list property backed by getStorageInfo.
        /// </summary>
        public unsafe global::System.Collections.Generic.IList<global::Zebra.Printer.StorageInfo> StorageInfo {
            get {
                if (id_getStorageInfo == IntPtr.Zero)
                    id_getStorageInfo = JNIEnv.GetMethodID (class_ref, "getStorageInfo", "()Ljava/util/List;");
                // The returned List is wrapped as IList<StorageInfo>. The element type comes from
                // the JavaList<T> closure, because the descriptor ()Ljava/util/List; does not
                // carry it.
                return Android.Runtime.JavaList<global::Zebra.Printer.StorageInfo>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getStorageInfo), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate for deleteFile callbacks.
        /// </summary>
        static Delegate cb_deleteFile_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetDeleteFile_Ljava_lang_String_Handler ()
        {
            if (cb_deleteFile_Ljava_lang_String_ == null)
                cb_deleteFile_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DeleteFile_Ljava_lang_String_);
            return cb_deleteFile_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes filePath from the Java String and calls DeleteFile on the managed object.
        /// </summary>
        static void n_DeleteFile_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filePath)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string filePath = JNIEnv.GetString (native_filePath, JniHandleOwnership.DoNotTransfer);
            __this.DeleteFile (filePath);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for deleteFile.
        /// </summary>
        IntPtr id_deleteFile_Ljava_lang_String_;
        /// <summary>
        /// Calls deleteFile with filePath as a Java String and returns nothing.
        /// </summary>
        public unsafe void DeleteFile (string filePath)
        {
            if (id_deleteFile_Ljava_lang_String_ == IntPtr.Zero)
                id_deleteFile_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "deleteFile", "(Ljava/lang/String;)V");
            // The path String is the only reference this method creates, and it is deleted after
            // the call.
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_filePath);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_deleteFile_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_filePath);
        }

        /// <summary>
        /// Delegate for the getObjectFromPrinter overload that takes an OutputStream and a path.
        /// </summary>
        static Delegate cb_getObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_Handler ()
        {
            if (cb_getObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ == null)
                cb_getObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_);
            return cb_getObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry from Java for the stream overload of getObjectFromPrinter.
        /// </summary>
        static void n_GetObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_destinationStream, IntPtr native_filePath)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // OutputStreamInvoker wraps the Java OutputStream as a System.IO.Stream so the managed
            // code can write to it. The JVM keeps ownership of the stream handle.
            global::System.IO.Stream destinationStream = Android.Runtime.OutputStreamInvoker.FromJniHandle (native_destinationStream, JniHandleOwnership.DoNotTransfer);
            string filePath = JNIEnv.GetString (native_filePath, JniHandleOwnership.DoNotTransfer);
            __this.GetObjectFromPrinter (destinationStream, filePath);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the stream overload. It is kept apart from the byte-array overload's ID by
        /// its descriptor (Ljava/io/OutputStream;Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_getObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_;
        /// <summary>
        /// Passes destinationStream to Java together with filePath, so Java can write into the
        /// stream during the call.
        /// </summary>
        public unsafe void GetObjectFromPrinter (global::System.IO.Stream destinationStream, string filePath)
        {
            if (id_getObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ == IntPtr.Zero)
                id_getObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getObjectFromPrinter", "(Ljava/io/OutputStream;Ljava/lang/String;)V");
            // OutputStreamAdapter gives Java an OutputStream handle over the managed
            // destinationStream.
            IntPtr native_destinationStream = Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (destinationStream);
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_destinationStream);
            __args [1] = new JValue (native_filePath);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_getObjectFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_, __args);
            // Only the adapter's local reference is deleted here. This code does not close
            // destinationStream.
            JNIEnv.DeleteLocalRef (native_destinationStream);
            JNIEnv.DeleteLocalRef (native_filePath);
        }

        /// <summary>
        /// Delegate for the getObjectFromPrinter overload that returns a byte array.
        /// </summary>
        static Delegate cb_getObjectFromPrinter_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetObjectFromPrinter_Ljava_lang_String_Handler ()
        {
            if (cb_getObjectFromPrinter_Ljava_lang_String_ == null)
                cb_getObjectFromPrinter_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetObjectFromPrinter_Ljava_lang_String_);
            return cb_getObjectFromPrinter_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry from Java for the path-only overload, which returns bytes.
        /// </summary>
        static IntPtr n_GetObjectFromPrinter_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filePath)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string filePath = JNIEnv.GetString (native_filePath, JniHandleOwnership.DoNotTransfer);
            // JNIEnv.NewArray makes a Java byte[] from the managed result and returns its local
            // handle to Java.
            IntPtr __ret = JNIEnv.NewArray (__this.GetObjectFromPrinter (filePath));
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_getObjectFromPrinter_Ljava_lang_String_;
        /// <summary>
        /// Returns the object's contents as a byte array instead of writing them to a stream.
        /// </summary>
        public unsafe byte[] GetObjectFromPrinter (string filePath)
        {
            if (id_getObjectFromPrinter_Ljava_lang_String_ == IntPtr.Zero)
                id_getObjectFromPrinter_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getObjectFromPrinter", "(Ljava/lang/String;)[B");
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_filePath);
            // GetArray with typeof(byte) converts the returned Java byte[] into a managed byte[],
            // and TransferLocalRef releases the Java array reference.
            byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getObjectFromPrinter_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
            JNIEnv.DeleteLocalRef (native_filePath);
            return __ret;
        }

        /// <summary>
        /// Delegate for the getObjectFromPrinterViaFtp overload that writes to an OutputStream.
        /// </summary>
        static Delegate cb_getObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_getObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_getObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_);
            return cb_getObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry from Java. It wraps the stream, decodes filePath and ftpPassword, and calls the
        /// managed method.
        /// </summary>
        static void n_GetObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_destinationStream, IntPtr native_filePath, IntPtr native_ftpPassword)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Java OutputStream is wrapped as a Stream without taking ownership.
            global::System.IO.Stream destinationStream = Android.Runtime.OutputStreamInvoker.FromJniHandle (native_destinationStream, JniHandleOwnership.DoNotTransfer);
            string filePath = JNIEnv.GetString (native_filePath, JniHandleOwnership.DoNotTransfer);
            string ftpPassword = JNIEnv.GetString (native_ftpPassword, JniHandleOwnership.DoNotTransfer);
            __this.GetObjectFromPrinterViaFtp (destinationStream, filePath, ftpPassword);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the stream form of getObjectFromPrinterViaFtp.
        /// </summary>
        IntPtr id_getObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Same as the stream form of GetObjectFromPrinter, with one extra String argument,
        /// ftpPassword.
        /// </summary>
        public unsafe void GetObjectFromPrinterViaFtp (global::System.IO.Stream destinationStream, string filePath, string ftpPassword)
        {
            if (id_getObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_getObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getObjectFromPrinterViaFtp", "(Ljava/io/OutputStream;Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_destinationStream = Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (destinationStream);
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            IntPtr native_ftpPassword = JNIEnv.NewString (ftpPassword);
            // Three slots in descriptor order: the stream, then filePath, then ftpPassword.
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_destinationStream);
            __args [1] = new JValue (native_filePath);
            __args [2] = new JValue (native_ftpPassword);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_getObjectFromPrinterViaFtp_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_, __args);
            // Each of the three argument references made above is deleted after the call.
            JNIEnv.DeleteLocalRef (native_destinationStream);
            JNIEnv.DeleteLocalRef (native_filePath);
            JNIEnv.DeleteLocalRef (native_ftpPassword);
        }

        /// <summary>
        /// Delegate for the getObjectFromPrinterViaFtp overload that returns bytes.
        /// </summary>
        static Delegate cb_getObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_getObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_getObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_);
            return cb_getObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes both Strings and returns the managed byte[] result as a new Java byte[].
        /// </summary>
        static IntPtr n_GetObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filePath, IntPtr native_ftpPassword)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string filePath = JNIEnv.GetString (native_filePath, JniHandleOwnership.DoNotTransfer);
            string ftpPassword = JNIEnv.GetString (native_ftpPassword, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.NewArray (__this.GetObjectFromPrinterViaFtp (filePath, ftpPassword));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the byte-array form, descriptor (Ljava/lang/String;Ljava/lang/String;)[B.
        /// </summary>
        IntPtr id_getObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Returns the object's bytes through getObjectFromPrinterViaFtp rather than writing them
        /// to a stream.
        /// </summary>
        public unsafe byte[] GetObjectFromPrinterViaFtp (string filePath, string ftpPassword)
        {
            if (id_getObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_getObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getObjectFromPrinterViaFtp", "(Ljava/lang/String;Ljava/lang/String;)[B");
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            IntPtr native_ftpPassword = JNIEnv.NewString (ftpPassword);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_filePath);
            __args [1] = new JValue (native_ftpPassword);
            // The returned Java byte[] becomes a managed byte[], and the returned reference is
            // released through TransferLocalRef.
            byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getObjectFromPrinterViaFtp_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
            JNIEnv.DeleteLocalRef (native_filePath);
            JNIEnv.DeleteLocalRef (native_ftpPassword);
            return __ret;
        }

        /// <summary>
        /// Delegate for getPrinterDownloadableObjectFromPrinter callbacks.
        /// </summary>
        static Delegate cb_getPrinterDownloadableObjectFromPrinter_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetPrinterDownloadableObjectFromPrinter_Ljava_lang_String_Handler ()
        {
            if (cb_getPrinterDownloadableObjectFromPrinter_Ljava_lang_String_ == null)
                cb_getPrinterDownloadableObjectFromPrinter_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetPrinterDownloadableObjectFromPrinter_Ljava_lang_String_);
            return cb_getPrinterDownloadableObjectFromPrinter_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes filePath and returns the managed byte[] to Java as a new Java array.
        /// </summary>
        static IntPtr n_GetPrinterDownloadableObjectFromPrinter_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filePath)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string filePath = JNIEnv.GetString (native_filePath, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.NewArray (__this.GetPrinterDownloadableObjectFromPrinter (filePath));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for getPrinterDownloadableObjectFromPrinter.
        /// </summary>
        IntPtr id_getPrinterDownloadableObjectFromPrinter_Ljava_lang_String_;
        /// <summary>
        /// Same call shape as the path-only GetObjectFromPrinter, one String in and bytes out, but
        /// it calls a different Java method.
        /// </summary>
        public unsafe byte[] GetPrinterDownloadableObjectFromPrinter (string filePath)
        {
            if (id_getPrinterDownloadableObjectFromPrinter_Ljava_lang_String_ == IntPtr.Zero)
                id_getPrinterDownloadableObjectFromPrinter_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getPrinterDownloadableObjectFromPrinter", "(Ljava/lang/String;)[B");
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_filePath);
            // The Java byte[] is turned into a managed array before the path argument is deleted.
            byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getPrinterDownloadableObjectFromPrinter_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
            JNIEnv.DeleteLocalRef (native_filePath);
            return __ret;
        }

        /// <summary>
        /// Delegate for the storeFileOnPrinter overload that takes raw bytes and a name. The arrayB
        /// part of the name stands for the Java byte[] parameter.
        /// </summary>
        static Delegate cb_storeFileOnPrinter_arrayBLjava_lang_String_;
#pragma warning disable 0169
        static Delegate GetStoreFileOnPrinter_arrayBLjava_lang_String_Handler ()
        {
            if (cb_storeFileOnPrinter_arrayBLjava_lang_String_ == null)
                cb_storeFileOnPrinter_arrayBLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_StoreFileOnPrinter_arrayBLjava_lang_String_);
            return cb_storeFileOnPrinter_arrayBLjava_lang_String_;
        }

        /// <summary>
        /// Entry from Java with a byte[] and a String.
        /// </summary>
        static void n_StoreFileOnPrinter_arrayBLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fileContents, IntPtr native_fileNameOnPrinter)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Copies the Java byte[] into a managed array for the managed call.
            byte[] fileContents = (byte[]) JNIEnv.GetArray (native_fileContents, JniHandleOwnership.DoNotTransfer, typeof (byte));
            string fileNameOnPrinter = JNIEnv.GetString (native_fileNameOnPrinter, JniHandleOwnership.DoNotTransfer);
            __this.StoreFileOnPrinter (fileContents, fileNameOnPrinter);
            // After the managed call, any change made to fileContents is written back into the
            // Java array, so Java sees the array as one shared buffer. A null array has nothing to
            // copy.
            if (fileContents != null)
                JNIEnv.CopyArray (fileContents, native_fileContents);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for storeFileOnPrinter with descriptor ([BLjava/lang/String;)V.
        /// </summary>
        IntPtr id_storeFileOnPrinter_arrayBLjava_lang_String_;
        /// <summary>
        /// Stores fileContents on the printer under fileNameOnPrinter.
        /// </summary>
        public unsafe void StoreFileOnPrinter (byte[] fileContents, string fileNameOnPrinter)
        {
            if (id_storeFileOnPrinter_arrayBLjava_lang_String_ == IntPtr.Zero)
                id_storeFileOnPrinter_arrayBLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "storeFileOnPrinter", "([BLjava/lang/String;)V");
            // NewArray makes a new Java byte[] holding fileContents and returns it as a local
            // reference.
            IntPtr native_fileContents = JNIEnv.NewArray (fileContents);
            IntPtr native_fileNameOnPrinter = JNIEnv.NewString (fileNameOnPrinter);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_fileContents);
            __args [1] = new JValue (native_fileNameOnPrinter);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_storeFileOnPrinter_arrayBLjava_lang_String_, __args);
            // Java may have changed the array, so its contents are copied back into fileContents
            // before the Java array is released. With a null fileContents both steps are skipped.
            if (fileContents != null) {
                JNIEnv.CopyArray (native_fileContents, fileContents);
                JNIEnv.DeleteLocalRef (native_fileContents);
            }
            JNIEnv.DeleteLocalRef (native_fileNameOnPrinter);
        }

        /// <summary>
        /// Delegate for the storeFileOnPrinter overload that takes a single path.
        /// </summary>
        static Delegate cb_storeFileOnPrinter_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetStoreFileOnPrinter_Ljava_lang_String_Handler ()
        {
            if (cb_storeFileOnPrinter_Ljava_lang_String_ == null)
                cb_storeFileOnPrinter_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StoreFileOnPrinter_Ljava_lang_String_);
            return cb_storeFileOnPrinter_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes filePath and calls the one-argument StoreFileOnPrinter on the managed object.
        /// </summary>
        static void n_StoreFileOnPrinter_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filePath)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string filePath = JNIEnv.GetString (native_filePath, JniHandleOwnership.DoNotTransfer);
            __this.StoreFileOnPrinter (filePath);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for storeFileOnPrinter with descriptor (Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_storeFileOnPrinter_Ljava_lang_String_;
        /// <summary>
        /// Hands Java only a file path. Unlike the byte[] overload, no contents are passed from C#.
        /// </summary>
        public unsafe void StoreFileOnPrinter (string filePath)
        {
            if (id_storeFileOnPrinter_Ljava_lang_String_ == IntPtr.Zero)
                id_storeFileOnPrinter_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "storeFileOnPrinter", "(Ljava/lang/String;)V");
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_filePath);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_storeFileOnPrinter_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_filePath);
        }

        /// <summary>
        /// Delegate for the storeFileOnPrinter overload that takes a path and a name on the
        /// printer.
        /// </summary>
        static Delegate cb_storeFileOnPrinter_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetStoreFileOnPrinter_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_storeFileOnPrinter_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_storeFileOnPrinter_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_StoreFileOnPrinter_Ljava_lang_String_Ljava_lang_String_);
            return cb_storeFileOnPrinter_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes both Strings and calls the two-String StoreFileOnPrinter.
        /// </summary>
        static void n_StoreFileOnPrinter_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filePath, IntPtr native_fileNameOnPrinter)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string filePath = JNIEnv.GetString (native_filePath, JniHandleOwnership.DoNotTransfer);
            string fileNameOnPrinter = JNIEnv.GetString (native_fileNameOnPrinter, JniHandleOwnership.DoNotTransfer);
            __this.StoreFileOnPrinter (filePath, fileNameOnPrinter);
        }
#pragma warning restore 0169

        IntPtr id_storeFileOnPrinter_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Third storeFileOnPrinter overload. The three are told apart by their descriptors
        /// ([BLjava/lang/String;)V, (Ljava/lang/String;)V and
        /// (Ljava/lang/String;Ljava/lang/String;)V, each with its own cached ID.
        /// </summary>
        public unsafe void StoreFileOnPrinter (string filePath, string fileNameOnPrinter)
        {
            if (id_storeFileOnPrinter_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_storeFileOnPrinter_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "storeFileOnPrinter", "(Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            IntPtr native_fileNameOnPrinter = JNIEnv.NewString (fileNameOnPrinter);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_filePath);
            __args [1] = new JValue (native_fileNameOnPrinter);
            // Slot order is filePath first, then fileNameOnPrinter, as in the descriptor.
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_storeFileOnPrinter_Ljava_lang_String_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_filePath);
            JNIEnv.DeleteLocalRef (native_fileNameOnPrinter);
        }

        /// <summary>
        /// Delegate for the ConfiguredAlerts getter callback.
        /// </summary>
        static Delegate cb_getConfiguredAlerts;
#pragma warning disable 0169
        static Delegate GetGetConfiguredAlertsHandler ()
        {
            if (cb_getConfiguredAlerts == null)
                cb_getConfiguredAlerts = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConfiguredAlerts);
            return cb_getConfiguredAlerts;
        }

        /// <summary>
        /// Entry from Java returning the configured alerts as a java.util.List.
        /// </summary>
        static IntPtr n_GetConfiguredAlerts (IntPtr jnienv, IntPtr native__this)
        {
            // The object is fetched as IZebraPrinterLinkOs and stored in an IAlertProvider
            // variable. That assignment compiles only because IZebraPrinterLinkOs converts
            // implicitly to IAlertProvider, and the member is then used through IAlertProvider.
            Zebra.Printer.IAlertProvider __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JavaList<global::Zebra.Printer.PrinterAlert>.ToLocalJniHandle (__this.ConfiguredAlerts);
        }
#pragma warning restore 0169

        IntPtr id_getConfiguredAlerts;
        /// <summary>
        /// Read-only list of PrinterAlert objects backed by getConfiguredAlerts.
        /// </summary>
        public unsafe global::System.Collections.Generic.IList<global::Zebra.Printer.PrinterAlert> ConfiguredAlerts {
            get {
                if (id_getConfiguredAlerts == IntPtr.Zero)
                    id_getConfiguredAlerts = JNIEnv.GetMethodID (class_ref, "getConfiguredAlerts", "()Ljava/util/List;");
                // The returned List is wrapped as IList<PrinterAlert> and takes over the local
                // reference.
                return Android.Runtime.JavaList<global::Zebra.Printer.PrinterAlert>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getConfiguredAlerts), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate for configureAlert callbacks, which take one PrinterAlert.
        /// </summary>
        static Delegate cb_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
#pragma warning disable 0169
        static Delegate GetConfigureAlert_Lcom_zebra_sdk_printer_PrinterAlert_Handler ()
        {
            if (cb_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_ == null)
                cb_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConfigureAlert_Lcom_zebra_sdk_printer_PrinterAlert_);
            return cb_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
        }

        /// <summary>
        /// Entry from Java carrying one PrinterAlert handle.
        /// </summary>
        static void n_ConfigureAlert_Lcom_zebra_sdk_printer_PrinterAlert_ (IntPtr jnienv, IntPtr native__this, IntPtr native_alert)
        {
            Zebra.Printer.IAlertProvider __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The PrinterAlert handle is resolved to its managed wrapper under DoNotTransfer.
            global::Zebra.Printer.PrinterAlert alert = global::Java.Lang.Object.GetObject<Zebra.Printer.PrinterAlert> (native_alert, JniHandleOwnership.DoNotTransfer);
            __this.ConfigureAlert (alert);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for configureAlert.
        /// </summary>
        IntPtr id_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
        /// <summary>
        /// Sends a single alert to configureAlert; ConfigureAlerts sends a list in one call.
        /// </summary>
        public unsafe void ConfigureAlert (global::Zebra.Printer.PrinterAlert alert)
        {
            if (id_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_ == IntPtr.Zero)
                id_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_ = JNIEnv.GetMethodID (class_ref, "configureAlert", "(Lcom/zebra/sdk/printer/PrinterAlert;)V");
            JValue* __args = stackalloc JValue [1];
            // The alert goes into the JValue directly from its Java object. No local reference is
            // created for it, so none is deleted after the call.
            __args [0] = new JValue (alert);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_, __args);
        }

        /// <summary>
        /// Delegate for configureAlerts callbacks, which take a List.
        /// </summary>
        static Delegate cb_configureAlerts_Ljava_util_List_;
#pragma warning disable 0169
        static Delegate GetConfigureAlerts_Ljava_util_List_Handler ()
        {
            if (cb_configureAlerts_Ljava_util_List_ == null)
                cb_configureAlerts_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConfigureAlerts_Ljava_util_List_);
            return cb_configureAlerts_Ljava_util_List_;
        }

        /// <summary>
        /// Reads the incoming List as IList&lt;PrinterAlert&gt; without taking ownership and passes
        /// it to ConfigureAlerts.
        /// </summary>
        static void n_ConfigureAlerts_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Zebra.Printer.IAlertProvider __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IList<global::Zebra.Printer.PrinterAlert> p0 = Android.Runtime.JavaList<global::Zebra.Printer.PrinterAlert>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.ConfigureAlerts (p0);
        }
#pragma warning restore 0169

        IntPtr id_configureAlerts_Ljava_util_List_;
        /// <summary>
        /// Sends the whole alert list to configureAlerts in one call.
        /// </summary>
        public unsafe void ConfigureAlerts (global::System.Collections.Generic.IList<global::Zebra.Printer.PrinterAlert> p0)
        {
            if (id_configureAlerts_Ljava_util_List_ == IntPtr.Zero)
                id_configureAlerts_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "configureAlerts", "(Ljava/util/List;)V");
            // Builds a Java List handle from the managed list. It is deleted after the call.
            IntPtr native_p0 = Android.Runtime.JavaList<global::Zebra.Printer.PrinterAlert>.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_configureAlerts_Ljava_util_List_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
        }

        /// <summary>
        /// Delegate for removeAlert callbacks.
        /// </summary>
        static Delegate cb_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
#pragma warning disable 0169
        static Delegate GetRemoveAlert_Lcom_zebra_sdk_printer_PrinterAlert_Handler ()
        {
            if (cb_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_ == null)
                cb_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveAlert_Lcom_zebra_sdk_printer_PrinterAlert_);
            return cb_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
        }

        /// <summary>
        /// Resolves the PrinterAlert handle and calls RemoveAlert through the IAlertProvider view
        /// of the object.
        /// </summary>
        static void n_RemoveAlert_Lcom_zebra_sdk_printer_PrinterAlert_ (IntPtr jnienv, IntPtr native__this, IntPtr native_alert)
        {
            Zebra.Printer.IAlertProvider __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Zebra.Printer.PrinterAlert alert = global::Java.Lang.Object.GetObject<Zebra.Printer.PrinterAlert> (native_alert, JniHandleOwnership.DoNotTransfer);
            __this.RemoveAlert (alert);
        }
#pragma warning restore 0169

        IntPtr id_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
        /// <summary>
        /// Calls removeAlert for one alert. As with ConfigureAlert, the alert is passed by its own
        /// Java reference and needs no cleanup.
        /// </summary>
        public unsafe void RemoveAlert (global::Zebra.Printer.PrinterAlert alert)
        {
            if (id_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_ == IntPtr.Zero)
                id_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_ = JNIEnv.GetMethodID (class_ref, "removeAlert", "(Lcom/zebra/sdk/printer/PrinterAlert;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (alert);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_, __args);
        }

        /// <summary>
        /// Delegate for removeAllAlerts callbacks. Its Action has only the environment and this
        /// parameters.
        /// </summary>
        static Delegate cb_removeAllAlerts;
#pragma warning disable 0169
        static Delegate GetRemoveAllAlertsHandler ()
        {
            if (cb_removeAllAlerts == null)
                cb_removeAllAlerts = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RemoveAllAlerts);
            return cb_removeAllAlerts;
        }

        /// <summary>
        /// Entry from Java with no arguments besides the object itself.
        /// </summary>
        static void n_RemoveAllAlerts (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IAlertProvider __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.RemoveAllAlerts ();
        }
#pragma warning restore 0169

        IntPtr id_removeAllAlerts;
        /// <summary>
        /// Calls removeAllAlerts, which takes no parameters.
        /// </summary>
        public unsafe void RemoveAllAlerts ()
        {
            if (id_removeAllAlerts == IntPtr.Zero)
                id_removeAllAlerts = JNIEnv.GetMethodID (class_ref, "removeAllAlerts", "()V");
            // With no parameters there is no JValue array, so the CallVoidMethod overload without
            // arguments is used.
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_removeAllAlerts);
        }

        /// <summary>
        /// Delegate for the two-argument updateFirmware callback.
        /// </summary>
        static Delegate cb_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
#pragma warning disable 0169
        static Delegate GetUpdateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler ()
        {
            if (cb_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ == null)
                cb_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_UpdateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_);
            return cb_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
        }

        /// <summary>
        /// Entry from Java with a firmware path and a FirmwareUpdateHandler.
        /// </summary>
        static void n_UpdateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firmwareFilePath, IntPtr native_handler)
        {
            // The object is used through IFirmwareUpdaterLinkOs, which IZebraPrinterLinkOs must
            // convert to for this assignment to compile.
            Zebra.Printer.IFirmwareUpdaterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string firmwareFilePath = JNIEnv.GetString (native_firmwareFilePath, JniHandleOwnership.DoNotTransfer);
            // The handler handle is resolved to its managed IFirmwareUpdateHandler without taking
            // ownership.
            global::Zebra.Printer.IFirmwareUpdateHandler handler = global::Java.Lang.Object.GetObject<Zebra.Printer.IFirmwareUpdateHandler> (native_handler, JniHandleOwnership.DoNotTransfer);
            __this.UpdateFirmware (firmwareFilePath, handler);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for updateFirmware with descriptor
        /// (Ljava/lang/String;Lcom/zebra/sdk/printer/FirmwareUpdateHandler;)V.
        /// </summary>
        IntPtr id_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
        /// <summary>
        /// Starts a firmware update from firmwareFilePath and passes handler to Java for the call.
        /// </summary>
        public unsafe void UpdateFirmware (string firmwareFilePath, global::Zebra.Printer.IFirmwareUpdateHandler handler)
        {
            if (id_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ == IntPtr.Zero)
                id_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNIEnv.GetMethodID (class_ref, "updateFirmware", "(Ljava/lang/String;Lcom/zebra/sdk/printer/FirmwareUpdateHandler;)V");
            IntPtr native_firmwareFilePath = JNIEnv.NewString (firmwareFilePath);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_firmwareFilePath);
            // handler is packed from its Java object directly, so only the path String needs
            // deleting afterwards.
            __args [1] = new JValue (handler);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_, __args);
            JNIEnv.DeleteLocalRef (native_firmwareFilePath);
        }

        /// <summary>
        /// Delegate for the updateFirmware overload with a timeout. The J in its name is the Java
        /// long parameter.
        /// </summary>
        static Delegate cb_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
#pragma warning disable 0169
        static Delegate GetUpdateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler ()
        {
            // Unlike most callbacks here, this delegate type carries a long between the IntPtr
            // parameters, because timeout arrives as a Java long value and not as a reference.
            if (cb_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ == null)
                cb_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_UpdateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_);
            return cb_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
        }

        /// <summary>
        /// timeout is passed to the managed call unchanged. Only the path and the handler need
        /// converting.
        /// </summary>
        static void n_UpdateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firmwareFilePath, long timeout, IntPtr native_handler)
        {
            Zebra.Printer.IFirmwareUpdaterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string firmwareFilePath = JNIEnv.GetString (native_firmwareFilePath, JniHandleOwnership.DoNotTransfer);
            global::Zebra.Printer.IFirmwareUpdateHandler handler = global::Java.Lang.Object.GetObject<Zebra.Printer.IFirmwareUpdateHandler> (native_handler, JniHandleOwnership.DoNotTransfer);
            __this.UpdateFirmware (firmwareFilePath, timeout, handler);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the timeout overload of updateFirmware.
        /// </summary>
        IntPtr id_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
        /// <summary>
        /// Same as the two-argument UpdateFirmware, plus timeout passed to Java as a long.
        /// </summary>
        public unsafe void UpdateFirmware (string firmwareFilePath, long timeout, global::Zebra.Printer.IFirmwareUpdateHandler handler)
        {
            // The J between the String and the handler in the descriptor is a Java long. It
            // matches the C# long placed in slot 1.
            if (id_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ == IntPtr.Zero)
                id_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNIEnv.GetMethodID (class_ref, "updateFirmware", "(Ljava/lang/String;JLcom/zebra/sdk/printer/FirmwareUpdateHandler;)V");
            IntPtr native_firmwareFilePath = JNIEnv.NewString (firmwareFilePath);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_firmwareFilePath);
            __args [1] = new JValue (timeout);
            __args [2] = new JValue (handler);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_, __args);
            JNIEnv.DeleteLocalRef (native_firmwareFilePath);
        }

        /// <summary>
        /// Delegate for the two-argument updateFirmwareUnconditionally callback.
        /// </summary>
        static Delegate cb_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
#pragma warning disable 0169
        static Delegate GetUpdateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler ()
        {
            if (cb_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ == null)
                cb_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_UpdateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_);
            return cb_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
        }

        /// <summary>
        /// Mirrors the updateFirmware callback but calls UpdateFirmwareUnconditionally on the
        /// managed object.
        /// </summary>
        static void n_UpdateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firmwareFilePath, IntPtr native_handler)
        {
            Zebra.Printer.IFirmwareUpdaterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string firmwareFilePath = JNIEnv.GetString (native_firmwareFilePath, JniHandleOwnership.DoNotTransfer);
            global::Zebra.Printer.IFirmwareUpdateHandler handler = global::Java.Lang.Object.GetObject<Zebra.Printer.IFirmwareUpdateHandler> (native_handler, JniHandleOwnership.DoNotTransfer);
            __this.UpdateFirmwareUnconditionally (firmwareFilePath, handler);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for updateFirmwareUnconditionally without timeout.
        /// </summary>
        IntPtr id_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
        /// <summary>
        /// Same argument handling as UpdateFirmware with two parameters; only the Java method name
        /// differs.
        /// </summary>
        public unsafe void UpdateFirmwareUnconditionally (string firmwareFilePath, global::Zebra.Printer.IFirmwareUpdateHandler handler)
        {
            if (id_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ == IntPtr.Zero)
                id_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNIEnv.GetMethodID (class_ref, "updateFirmwareUnconditionally", "(Ljava/lang/String;Lcom/zebra/sdk/printer/FirmwareUpdateHandler;)V");
            IntPtr native_firmwareFilePath = JNIEnv.NewString (firmwareFilePath);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_firmwareFilePath);
            __args [1] = new JValue (handler);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_, __args);
            JNIEnv.DeleteLocalRef (native_firmwareFilePath);
        }

        /// <summary>
        /// Delegate for updateFirmwareUnconditionally with a long timeout.
        /// </summary>
        static Delegate cb_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
#pragma warning disable 0169
        static Delegate GetUpdateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler ()
        {
            if (cb_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ == null)
                cb_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_UpdateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_);
            return cb_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
        }

        /// <summary>
        /// Passes path, timeout and handler through to the managed UpdateFirmwareUnconditionally.
        /// </summary>
        static void n_UpdateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firmwareFilePath, long timeout, IntPtr native_handler)
        {
            Zebra.Printer.IFirmwareUpdaterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string firmwareFilePath = JNIEnv.GetString (native_firmwareFilePath, JniHandleOwnership.DoNotTransfer);
            global::Zebra.Printer.IFirmwareUpdateHandler handler = global::Java.Lang.Object.GetObject<Zebra.Printer.IFirmwareUpdateHandler> (native_handler, JniHandleOwnership.DoNotTransfer);
            __this.UpdateFirmwareUnconditionally (firmwareFilePath, timeout, handler);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the timeout overload of updateFirmwareUnconditionally.
        /// </summary>
        IntPtr id_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
        /// <summary>
        /// Three slots: path String, long timeout, then handler, in descriptor order.
        /// </summary>
        public unsafe void UpdateFirmwareUnconditionally (string firmwareFilePath, long timeout, global::Zebra.Printer.IFirmwareUpdateHandler handler)
        {
            if (id_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ == IntPtr.Zero)
                id_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNIEnv.GetMethodID (class_ref, "updateFirmwareUnconditionally", "(Ljava/lang/String;JLcom/zebra/sdk/printer/FirmwareUpdateHandler;)V");
            IntPtr native_firmwareFilePath = JNIEnv.NewString (firmwareFilePath);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_firmwareFilePath);
            __args [1] = new JValue (timeout);
            __args [2] = new JValue (handler);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_, __args);
            JNIEnv.DeleteLocalRef (native_firmwareFilePath);
        }

        /// <summary>
        /// Delegate for the downloadTteFont overload that reads from an InputStream.
        /// </summary>
        static Delegate cb_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetDownloadTteFont_Ljava_io_InputStream_Ljava_lang_String_Handler ()
        {
            if (cb_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_ == null)
                cb_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DownloadTteFont_Ljava_io_InputStream_Ljava_lang_String_);
            return cb_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry from Java with an InputStream and a destination path.
        /// </summary>
        static void n_DownloadTteFont_Ljava_io_InputStream_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sourceInputStream, IntPtr native_pathOnPrinter)
        {
            // The object is used through IFontUtil, one of the interfaces reachable from
            // IZebraPrinterLinkOs by implicit conversion.
            Zebra.Printer.IFontUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // InputStreamInvoker wraps the Java InputStream as a System.IO.Stream for the managed
            // code to read. The JVM keeps ownership of it.
            global::System.IO.Stream sourceInputStream = Android.Runtime.InputStreamInvoker.FromJniHandle (native_sourceInputStream, JniHandleOwnership.DoNotTransfer);
            string pathOnPrinter = JNIEnv.GetString (native_pathOnPrinter, JniHandleOwnership.DoNotTransfer);
            __this.DownloadTteFont (sourceInputStream, pathOnPrinter);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for downloadTteFont with descriptor
        /// (Ljava/io/InputStream;Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_;
        /// <summary>
        /// Hands Java sourceInputStream as the font source and pathOnPrinter as the target.
        /// </summary>
        public unsafe void DownloadTteFont (global::System.IO.Stream sourceInputStream, string pathOnPrinter)
        {
            if (id_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_ == IntPtr.Zero)
                id_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "downloadTteFont", "(Ljava/io/InputStream;Ljava/lang/String;)V");
            // InputStreamAdapter gives Java an InputStream handle over the managed stream. Its
            // local reference is deleted after the call, and this code does not close the stream.
            IntPtr native_sourceInputStream = Android.Runtime.InputStreamAdapter.ToLocalJniHandle (sourceInputStream);
            IntPtr native_pathOnPrinter = JNIEnv.NewString (pathOnPrinter);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_sourceInputStream);
            __args [1] = new JValue (native_pathOnPrinter);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_sourceInputStream);
            JNIEnv.DeleteLocalRef (native_pathOnPrinter);
        }

        /// <summary>
        /// Delegate for the downloadTteFont overload that takes a source file path.
        /// </summary>
        static Delegate cb_downloadTteFont_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetDownloadTteFont_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_downloadTteFont_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_downloadTteFont_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DownloadTteFont_Ljava_lang_String_Ljava_lang_String_);
            return cb_downloadTteFont_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes both paths and calls the two-String DownloadTteFont.
        /// </summary>
        static void n_DownloadTteFont_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sourceFilePath, IntPtr native_pathOnPrinter)
        {
            Zebra.Printer.IFontUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string sourceFilePath = JNIEnv.GetString (native_sourceFilePath, JniHandleOwnership.DoNotTransfer);
            string pathOnPrinter = JNIEnv.GetString (native_pathOnPrinter, JniHandleOwnership.DoNotTransfer);
            __this.DownloadTteFont (sourceFilePath, pathOnPrinter);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the path form of downloadTteFont.
        /// </summary>
        IntPtr id_downloadTteFont_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Same as the stream overload, but the source is a file path passed as a Java String.
        /// </summary>
        public unsafe void DownloadTteFont (string sourceFilePath, string pathOnPrinter)
        {
            if (id_downloadTteFont_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_downloadTteFont_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "downloadTteFont", "(Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_sourceFilePath = JNIEnv.NewString (sourceFilePath);
            IntPtr native_pathOnPrinter = JNIEnv.NewString (pathOnPrinter);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_sourceFilePath);
            __args [1] = new JValue (native_pathOnPrinter);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_downloadTteFont_Ljava_lang_String_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_sourceFilePath);
            JNIEnv.DeleteLocalRef (native_pathOnPrinter);
        }

        /// <summary>
        /// Delegate for the downloadTtfFont overload that reads from an InputStream.
        /// </summary>
        static Delegate cb_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetDownloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_Handler ()
        {
            if (cb_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_ == null)
                cb_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DownloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_);
            return cb_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_;
        }

        /// <summary>
        /// Same conversion as the downloadTteFont stream callback, but it calls DownloadTtfFont.
        /// </summary>
        static void n_DownloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sourceInputStream, IntPtr native_pathOnPrinter)
        {
            Zebra.Printer.IFontUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::System.IO.Stream sourceInputStream = Android.Runtime.InputStreamInvoker.FromJniHandle (native_sourceInputStream, JniHandleOwnership.DoNotTransfer);
            string pathOnPrinter = JNIEnv.GetString (native_pathOnPrinter, JniHandleOwnership.DoNotTransfer);
            __this.DownloadTtfFont (sourceInputStream, pathOnPrinter);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the stream form of downloadTtfFont.
        /// </summary>
        IntPtr id_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_;
        /// <summary>
        /// Hands Java the managed input stream through InputStreamAdapter, then deletes the adapter
        /// reference and the path.
        /// </summary>
        public unsafe void DownloadTtfFont (global::System.IO.Stream sourceInputStream, string pathOnPrinter)
        {
            if (id_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_ == IntPtr.Zero)
                id_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "downloadTtfFont", "(Ljava/io/InputStream;Ljava/lang/String;)V");
            IntPtr native_sourceInputStream = Android.Runtime.InputStreamAdapter.ToLocalJniHandle (sourceInputStream);
            IntPtr native_pathOnPrinter = JNIEnv.NewString (pathOnPrinter);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_sourceInputStream);
            __args [1] = new JValue (native_pathOnPrinter);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_sourceInputStream);
            JNIEnv.DeleteLocalRef (native_pathOnPrinter);
        }

        /// <summary>
        /// Delegate for the downloadTtfFont overload that takes two paths.
        /// </summary>
        static Delegate cb_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetDownloadTtfFont_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DownloadTtfFont_Ljava_lang_String_Ljava_lang_String_);
            return cb_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes sourceFilePath and pathOnPrinter and calls DownloadTtfFont.
        /// </summary>
        static void n_DownloadTtfFont_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sourceFilePath, IntPtr native_pathOnPrinter)
        {
            Zebra.Printer.IFontUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string sourceFilePath = JNIEnv.GetString (native_sourceFilePath, JniHandleOwnership.DoNotTransfer);
            string pathOnPrinter = JNIEnv.GetString (native_pathOnPrinter, JniHandleOwnership.DoNotTransfer);
            __this.DownloadTtfFont (sourceFilePath, pathOnPrinter);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the two-String downloadTtfFont.
        /// </summary>
        IntPtr id_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Passes both paths as Java Strings and deletes them once the call returns.
        /// </summary>
        public unsafe void DownloadTtfFont (string sourceFilePath, string pathOnPrinter)
        {
            if (id_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "downloadTtfFont", "(Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_sourceFilePath = JNIEnv.NewString (sourceFilePath);
            IntPtr native_pathOnPrinter = JNIEnv.NewString (pathOnPrinter);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_sourceFilePath);
            __args [1] = new JValue (native_pathOnPrinter);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_sourceFilePath);
            JNIEnv.DeleteLocalRef (native_pathOnPrinter);
        }

        /// <summary>
        /// Delegate for printStoredFormatWithVarGraphics with a String and two Maps.
        /// </summary>
        static Delegate cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Handler ()
        {
            if (cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ == null)
                cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_);
            return cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_;
        }

        /// <summary>
        /// Entry from Java with a String and two maps. The object is used through
        /// IFormatUtilLinkOs.
        /// </summary>
        static void n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            Zebra.Printer.IFormatUtilLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Maps keyed by java.lang.Integer are read as IDictionary<Integer, IZebraImageI> and
            // IDictionary<Integer, string>. The keys stay Java Integer objects rather than C#
            // ints.
            global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI> p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p2 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer);
            __this.PrintStoredFormatWithVarGraphics (p0, p1, p2);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the overload with descriptor
        /// (Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V.
        /// </summary>
        IntPtr id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_;
        /// <summary>
        /// p1 carries images and p2 carries strings, both keyed by Java Integer. Java receives them
        /// as two Map arguments after p0.
        /// </summary>
        public unsafe void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI> p1, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p2)
        {
            if (id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ == IntPtr.Zero)
                id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // Each dictionary becomes its own Java Map local reference. Both are deleted after the
            // call, along with the p0 String.
            IntPtr native_p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI>.ToLocalJniHandle (p1);
            IntPtr native_p2 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p2);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (native_p1);
            __args [2] = new JValue (native_p2);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
            JNIEnv.DeleteLocalRef (native_p2);
        }

        /// <summary>
        /// Delegate for the four-argument printStoredFormatWithVarGraphics, which adds a trailing
        /// String.
        /// </summary>
        static Delegate cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_Handler ()
        {
            if (cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_ == null)
                cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_);
            return cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes p0, both maps and p3 without taking ownership of any of them, then calls the
        /// four-argument overload.
        /// </summary>
        static void n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
        {
            Zebra.Printer.IFormatUtilLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI> p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p2 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer);
            string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
            __this.PrintStoredFormatWithVarGraphics (p0, p1, p2, p3);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the overload ending in a String, descriptor
        /// (Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_;
        /// <summary>
        /// Like the three-argument form with two maps, plus p3 sent as a fourth Java String.
        /// </summary>
        public unsafe void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI> p1, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p2, string p3)
        {
            if (id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_ == IntPtr.Zero)
                id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI>.ToLocalJniHandle (p1);
            IntPtr native_p2 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p2);
            IntPtr native_p3 = JNIEnv.NewString (p3);
            // Four slots in descriptor order. Each one holds a local reference created above, and
            // all four are deleted after the call.
            JValue* __args = stackalloc JValue [4];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (native_p1);
            __args [2] = new JValue (native_p2);
            __args [3] = new JValue (native_p3);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
            JNIEnv.DeleteLocalRef (native_p2);
            JNIEnv.DeleteLocalRef (native_p3);
        }

        /// <summary>
        /// Delegate for the two-argument printStoredFormatWithVarGraphics, which takes a String and
        /// one Map.
        /// </summary>
        static Delegate cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Handler ()
        {
            if (cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_ == null)
                cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_);
            return cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_;
        }

        /// <summary>
        /// Reads p0 and a single Integer-to-string map, then calls the two-argument overload.
        /// </summary>
        static void n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            Zebra.Printer.IFormatUtilLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.PrintStoredFormatWithVarGraphics (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for descriptor (Ljava/lang/String;Ljava/util/Map;)V.
        /// </summary>
        IntPtr id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_;
        /// <summary>
        /// This form takes no image map, only the Integer-keyed string map p1.
        /// </summary>
        public unsafe void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1)
        {
            if (id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
                id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p1);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (native_p1);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
        }

        /// <summary>
        /// Delegate for printStoredFormatWithVarGraphics with a String, one Map and a trailing
        /// String.
        /// </summary>
        static Delegate cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_Handler ()
        {
            if (cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ == null)
                cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_);
            return cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_;
        }

        /// <summary>
        /// Reads p0, one map and p2, then calls the matching three-argument overload.
        /// </summary>
        static void n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            Zebra.Printer.IFormatUtilLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            __this.PrintStoredFormatWithVarGraphics (p0, p1, p2);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for descriptor (Ljava/lang/String;Ljava/util/Map;Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_;
        /// <summary>
        /// Has the same parameter count as the overload with two maps. Java tells them apart by the
        /// third descriptor entry, a String here and a Map there.
        /// </summary>
        public unsafe void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1, string p2)
        {
            if (id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ == IntPtr.Zero)
                id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p1);
            IntPtr native_p2 = JNIEnv.NewString (p2);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (native_p1);
            __args [2] = new JValue (native_p2);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
            JNIEnv.DeleteLocalRef (native_p2);
        }

        /// <summary>
        /// Delegate for createBackup callbacks.
        /// </summary>
        static Delegate cb_createBackup_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetCreateBackup_Ljava_lang_String_Handler ()
        {
            if (cb_createBackup_Ljava_lang_String_ == null)
                cb_createBackup_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CreateBackup_Ljava_lang_String_);
            return cb_createBackup_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes pathToOutputFile and calls CreateBackup through the IProfileUtil view of the
        /// object.
        /// </summary>
        static void n_CreateBackup_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pathToOutputFile)
        {
            Zebra.Printer.IProfileUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string pathToOutputFile = JNIEnv.GetString (native_pathToOutputFile, JniHandleOwnership.DoNotTransfer);
            __this.CreateBackup (pathToOutputFile);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for createBackup.
        /// </summary>
        IntPtr id_createBackup_Ljava_lang_String_;
        /// <summary>
        /// Calls createBackup with the output path as a Java String.
        /// </summary>
        public unsafe void CreateBackup (string pathToOutputFile)
        {
            if (id_createBackup_Ljava_lang_String_ == IntPtr.Zero)
                id_createBackup_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "createBackup", "(Ljava/lang/String;)V");
            IntPtr native_pathToOutputFile = JNIEnv.NewString (pathToOutputFile);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_pathToOutputFile);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_createBackup_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_pathToOutputFile);
        }

        /// <summary>
        /// Delegate for the createProfile overload that writes to an OutputStream.
        /// </summary>
        static Delegate cb_createProfile_Ljava_io_OutputStream_;
#pragma warning disable 0169
        static Delegate GetCreateProfile_Ljava_io_OutputStream_Handler ()
        {
            if (cb_createProfile_Ljava_io_OutputStream_ == null)
                cb_createProfile_Ljava_io_OutputStream_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CreateProfile_Ljava_io_OutputStream_);
            return cb_createProfile_Ljava_io_OutputStream_;
        }

        /// <summary>
        /// Wraps the incoming OutputStream as a Stream without taking ownership and calls
        /// CreateProfile.
        /// </summary>
        static void n_CreateProfile_Ljava_io_OutputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_profileDestinationStream)
        {
            Zebra.Printer.IProfileUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::System.IO.Stream profileDestinationStream = Android.Runtime.OutputStreamInvoker.FromJniHandle (native_profileDestinationStream, JniHandleOwnership.DoNotTransfer);
            __this.CreateProfile (profileDestinationStream);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for createProfile with descriptor (Ljava/io/OutputStream;)V.
        /// </summary>
        IntPtr id_createProfile_Ljava_io_OutputStream_;
        /// <summary>
        /// Passes profileDestinationStream to Java through OutputStreamAdapter so Java can write
        /// the profile into it.
        /// </summary>
        public unsafe void CreateProfile (global::System.IO.Stream profileDestinationStream)
        {
            if (id_createProfile_Ljava_io_OutputStream_ == IntPtr.Zero)
                id_createProfile_Ljava_io_OutputStream_ = JNIEnv.GetMethodID (class_ref, "createProfile", "(Ljava/io/OutputStream;)V");
            IntPtr native_profileDestinationStream = Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (profileDestinationStream);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_profileDestinationStream);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_createProfile_Ljava_io_OutputStream_, __args);
            // Only the adapter reference is deleted here; the managed stream is left open.
            JNIEnv.DeleteLocalRef (native_profileDestinationStream);
        }

        /// <summary>
        /// Delegate for the createProfile overload that takes a path.
        /// </summary>
        static Delegate cb_createProfile_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetCreateProfile_Ljava_lang_String_Handler ()
        {
            if (cb_createProfile_Ljava_lang_String_ == null)
                cb_createProfile_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CreateProfile_Ljava_lang_String_);
            return cb_createProfile_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes the path and calls the String form of CreateProfile.
        /// </summary>
        static void n_CreateProfile_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pathToOutputFile)
        {
            Zebra.Printer.IProfileUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string pathToOutputFile = JNIEnv.GetString (native_pathToOutputFile, JniHandleOwnership.DoNotTransfer);
            __this.CreateProfile (pathToOutputFile);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for createProfile with descriptor (Ljava/lang/String;)V, separate from the
        /// stream overload.
        /// </summary>
        IntPtr id_createProfile_Ljava_lang_String_;
        /// <summary>
        /// Calls createProfile with a file path instead of a stream.
        /// </summary>
        public unsafe void CreateProfile (string pathToOutputFile)
        {
            if (id_createProfile_Ljava_lang_String_ == IntPtr.Zero)
                id_createProfile_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "createProfile", "(Ljava/lang/String;)V");
            IntPtr native_pathToOutputFile = JNIEnv.NewString (pathToOutputFile);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_pathToOutputFile);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_createProfile_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_pathToOutputFile);
        }

        /// <summary>
        /// Delegate for the one-argument loadBackup callback.
        /// </summary>
        static Delegate cb_loadBackup_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetLoadBackup_Ljava_lang_String_Handler ()
        {
            if (cb_loadBackup_Ljava_lang_String_ == null)
                cb_loadBackup_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_LoadBackup_Ljava_lang_String_);
            return cb_loadBackup_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes pathToBackup and calls LoadBackup on the managed object.
        /// </summary>
        static void n_LoadBackup_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pathToBackup)
        {
            Zebra.Printer.IProfileUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string pathToBackup = JNIEnv.GetString (native_pathToBackup, JniHandleOwnership.DoNotTransfer);
            __this.LoadBackup (pathToBackup);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for loadBackup with descriptor (Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_loadBackup_Ljava_lang_String_;
        /// <summary>
        /// Calls loadBackup with the path only. The overload below adds isVerbose.
        /// </summary>
        public unsafe void LoadBackup (string pathToBackup)
        {
            if (id_loadBackup_Ljava_lang_String_ == IntPtr.Zero)
                id_loadBackup_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "loadBackup", "(Ljava/lang/String;)V");
            IntPtr native_pathToBackup = JNIEnv.NewString (pathToBackup);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_pathToBackup);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_loadBackup_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_pathToBackup);
        }

        /// <summary>
        /// Delegate for loadBackup with a boolean. The trailing Z in the name is the Java boolean.
        /// </summary>
        static Delegate cb_loadBackup_Ljava_lang_String_Z;
#pragma warning disable 0169
        static Delegate GetLoadBackup_Ljava_lang_String_ZHandler ()
        {
            if (cb_loadBackup_Ljava_lang_String_Z == null)
                cb_loadBackup_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_LoadBackup_Ljava_lang_String_Z);
            return cb_loadBackup_Ljava_lang_String_Z;
        }

        /// <summary>
        /// isVerbose arrives as a plain bool value next to the path handle and is passed through
        /// unchanged.
        /// </summary>
        static void n_LoadBackup_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_pathToBackup, bool isVerbose)
        {
            Zebra.Printer.IProfileUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string pathToBackup = JNIEnv.GetString (native_pathToBackup, JniHandleOwnership.DoNotTransfer);
            __this.LoadBackup (pathToBackup, isVerbose);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for loadBackup with descriptor (Ljava/lang/String;Z)V.
        /// </summary>
        IntPtr id_loadBackup_Ljava_lang_String_Z;
        /// <summary>
        /// Same as LoadBackup(string) with isVerbose sent as a Java boolean.
        /// </summary>
        public unsafe void LoadBackup (string pathToBackup, bool isVerbose)
        {
            if (id_loadBackup_Ljava_lang_String_Z == IntPtr.Zero)
                id_loadBackup_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "loadBackup", "(Ljava/lang/String;Z)V");
            IntPtr native_pathToBackup = JNIEnv.NewString (pathToBackup);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_pathToBackup);
            // The bool goes into the second slot by value, so only the path String is deleted
            // after the call.
            __args [1] = new JValue (isVerbose);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_loadBackup_Ljava_lang_String_Z, __args);
            JNIEnv.DeleteLocalRef (native_pathToBackup);
        }

        /// <summary>
        /// Delegate for the one-argument loadProfile callback.
        /// </summary>
        static Delegate cb_loadProfile_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetLoadProfile_Ljava_lang_String_Handler ()
        {
            if (cb_loadProfile_Ljava_lang_String_ == null)
                cb_loadProfile_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_LoadProfile_Ljava_lang_String_);
            return cb_loadProfile_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes pathToProfile and calls LoadProfile with one argument.
        /// </summary>
        static void n_LoadProfile_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pathToProfile)
        {
            Zebra.Printer.IProfileUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string pathToProfile = JNIEnv.GetString (native_pathToProfile, JniHandleOwnership.DoNotTransfer);
            __this.LoadProfile (pathToProfile);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for loadProfile with descriptor (Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_loadProfile_Ljava_lang_String_;
        /// <summary>
        /// Calls loadProfile with the path only.
        /// </summary>
        public unsafe void LoadProfile (string pathToProfile)
        {
            if (id_loadProfile_Ljava_lang_String_ == IntPtr.Zero)
                id_loadProfile_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "loadProfile", "(Ljava/lang/String;)V");
            IntPtr native_pathToProfile = JNIEnv.NewString (pathToProfile);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_pathToProfile);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_loadProfile_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_pathToProfile);
        }

        /// <summary>
        /// Delegate for loadProfile with a FileDeletionOption and a boolean.
        /// </summary>
        static Delegate cb_loadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_Z;
#pragma warning disable 0169
        static Delegate GetLoadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_ZHandler ()
        {
            if (cb_loadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_Z == null)
                cb_loadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_LoadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_Z);
            return cb_loadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_Z;
        }

        /// <summary>
        /// Entry from Java with a path, a FileDeletionOption object and a boolean.
        /// </summary>
        static void n_LoadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_pathToProfile, IntPtr native_filesToDelete, bool isVerbose)
        {
            Zebra.Printer.IProfileUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string pathToProfile = JNIEnv.GetString (native_pathToProfile, JniHandleOwnership.DoNotTransfer);
            // The FileDeletionOption handle is resolved to its managed wrapper without taking
            // ownership.
            global::Zebra.Printer.FileDeletionOption filesToDelete = global::Java.Lang.Object.GetObject<global::Zebra.Printer.FileDeletionOption> (native_filesToDelete, JniHandleOwnership.DoNotTransfer);
            __this.LoadProfile (pathToProfile, filesToDelete, isVerbose);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for loadProfile with descriptor
        /// (Ljava/lang/String;Lcom/zebra/sdk/printer/FileDeletionOption;Z)V.
        /// </summary>
        IntPtr id_loadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_Z;
        /// <summary>
        /// Like the path-only LoadProfile, plus filesToDelete and isVerbose.
        /// </summary>
        public unsafe void LoadProfile (string pathToProfile, global::Zebra.Printer.FileDeletionOption filesToDelete, bool isVerbose)
        {
            if (id_loadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_Z == IntPtr.Zero)
                id_loadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_Z = JNIEnv.GetMethodID (class_ref, "loadProfile", "(Ljava/lang/String;Lcom/zebra/sdk/printer/FileDeletionOption;Z)V");
            IntPtr native_pathToProfile = JNIEnv.NewString (pathToProfile);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_pathToProfile);
            // filesToDelete is packed from its own Java object, and isVerbose goes in by value.
            // Only the path String is a local reference created here.
            __args [1] = new JValue (filesToDelete);
            __args [2] = new JValue (isVerbose);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_loadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_Z, __args);
            JNIEnv.DeleteLocalRef (native_pathToProfile);
        }

        /// <summary>
        /// Delegate for printDirectoryLabel callbacks, which take no arguments.
        /// </summary>
        static Delegate cb_printDirectoryLabel;
#pragma warning disable 0169
        static Delegate GetPrintDirectoryLabelHandler ()
        {
            if (cb_printDirectoryLabel == null)
                cb_printDirectoryLabel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PrintDirectoryLabel);
            return cb_printDirectoryLabel;
        }

        /// <summary>
        /// Calls PrintDirectoryLabel through the IToolsUtilLinkOs view of the object.
        /// </summary>
        static void n_PrintDirectoryLabel (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IToolsUtilLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.PrintDirectoryLabel ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for printDirectoryLabel, descriptor ()V.
        /// </summary>
        IntPtr id_printDirectoryLabel;
        /// <summary>
        /// A call with no arguments and no result, so there are no JValue slots and nothing to
        /// delete.
        /// </summary>
        public unsafe void PrintDirectoryLabel ()
        {
            if (id_printDirectoryLabel == IntPtr.Zero)
                id_printDirectoryLabel = JNIEnv.GetMethodID (class_ref, "printDirectoryLabel", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printDirectoryLabel);
        }

        /// <summary>
        /// Delegate for printNetworkConfigurationLabel callbacks.
        /// </summary>
        static Delegate cb_printNetworkConfigurationLabel;
#pragma warning disable 0169
        static Delegate GetPrintNetworkConfigurationLabelHandler ()
        {
            if (cb_printNetworkConfigurationLabel == null)
                cb_printNetworkConfigurationLabel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PrintNetworkConfigurationLabel);
            return cb_printNetworkConfigurationLabel;
        }

        /// <summary>
        /// Calls PrintNetworkConfigurationLabel through IToolsUtilLinkOs.
        /// </summary>
        static void n_PrintNetworkConfigurationLabel (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IToolsUtilLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.PrintNetworkConfigurationLabel ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for printNetworkConfigurationLabel.
        /// </summary>
        IntPtr id_printNetworkConfigurationLabel;
        /// <summary>
        /// Calls printNetworkConfigurationLabel with no arguments.
        /// </summary>
        public unsafe void PrintNetworkConfigurationLabel ()
        {
            if (id_printNetworkConfigurationLabel == IntPtr.Zero)
                id_printNetworkConfigurationLabel = JNIEnv.GetMethodID (class_ref, "printNetworkConfigurationLabel", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printNetworkConfigurationLabel);
        }

        /// <summary>
        /// Delegate for resetNetwork callbacks.
        /// </summary>
        static Delegate cb_resetNetwork;
#pragma warning disable 0169
        static Delegate GetResetNetworkHandler ()
        {
            if (cb_resetNetwork == null)
                cb_resetNetwork = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ResetNetwork);
            return cb_resetNetwork;
        }

        /// <summary>
        /// Calls ResetNetwork on the managed object through IToolsUtilLinkOs.
        /// </summary>
        static void n_ResetNetwork (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IToolsUtilLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ResetNetwork ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for resetNetwork.
        /// </summary>
        IntPtr id_resetNetwork;
        /// <summary>
        /// Calls resetNetwork with no arguments.
        /// </summary>
        public unsafe void ResetNetwork ()
        {
            if (id_resetNetwork == IntPtr.Zero)
                id_resetNetwork = JNIEnv.GetMethodID (class_ref, "resetNetwork", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_resetNetwork);
        }

        /// <summary>
        /// Delegate for restoreNetworkDefaults callbacks.
        /// </summary>
        static Delegate cb_restoreNetworkDefaults;
#pragma warning disable 0169
        static Delegate GetRestoreNetworkDefaultsHandler ()
        {
            if (cb_restoreNetworkDefaults == null)
                cb_restoreNetworkDefaults = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RestoreNetworkDefaults);
            return cb_restoreNetworkDefaults;
        }

        /// <summary>
        /// Calls RestoreNetworkDefaults through IToolsUtilLinkOs.
        /// </summary>
        static void n_RestoreNetworkDefaults (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IToolsUtilLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.RestoreNetworkDefaults ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for restoreNetworkDefaults.
        /// </summary>
        IntPtr id_restoreNetworkDefaults;
        /// <summary>
        /// Calls restoreNetworkDefaults with no arguments.
        /// </summary>
        public unsafe void RestoreNetworkDefaults ()
        {
            if (id_restoreNetworkDefaults == IntPtr.Zero)
                id_restoreNetworkDefaults = JNIEnv.GetMethodID (class_ref, "restoreNetworkDefaults", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_restoreNetworkDefaults);
        }

        /// <summary>
        /// Delegate for setClock callbacks, which take one String.
        /// </summary>
        static Delegate cb_setClock_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSetClock_Ljava_lang_String_Handler ()
        {
            if (cb_setClock_Ljava_lang_String_ == null)
                cb_setClock_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetClock_Ljava_lang_String_);
            return cb_setClock_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes p0 and passes it to SetClock unchanged. No parsing happens here.
        /// </summary>
        static void n_SetClock_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Zebra.Printer.IToolsUtilLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetClock (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for setClock.
        /// </summary>
        IntPtr id_setClock_Ljava_lang_String_;
        /// <summary>
        /// Sends p0 to setClock as a Java String. Its content is passed along here without being
        /// checked.
        /// </summary>
        public unsafe void SetClock (string p0)
        {
            if (id_setClock_Ljava_lang_String_ == IntPtr.Zero)
                id_setClock_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setClock", "(Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setClock_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
        }

        /// <summary>
        /// Delegate for the Connection getter callback.
        /// </summary>
        static Delegate cb_getConnection;
#pragma warning disable 0169
        static Delegate GetGetConnectionHandler ()
        {
            if (cb_getConnection == null)
                cb_getConnection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnection);
            return cb_getConnection;
        }

        /// <summary>
        /// Gives Java a local reference to the managed IConnection's Java peer as the getter
        /// result.
        /// </summary>
        static IntPtr n_GetConnection (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Connection);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate for the Connection setter callback.
        /// </summary>
        static Delegate cb_setConnection_Lcom_zebra_sdk_comm_Connection_;
#pragma warning disable 0169
        static Delegate GetSetConnection_Lcom_zebra_sdk_comm_Connection_Handler ()
        {
            if (cb_setConnection_Lcom_zebra_sdk_comm_Connection_ == null)
                cb_setConnection_Lcom_zebra_sdk_comm_Connection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetConnection_Lcom_zebra_sdk_comm_Connection_);
            return cb_setConnection_Lcom_zebra_sdk_comm_Connection_;
        }

        /// <summary>
        /// Entry from Java that assigns a new connection to the managed property.
        /// </summary>
        static void n_SetConnection_Lcom_zebra_sdk_comm_Connection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Connection handle is resolved to its managed IConnection wrapper under
            // DoNotTransfer.
            global::Zebra.Communications.IConnection p0 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Connection = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// The getter and the setter each cache their own method ID.
        /// </summary>
        IntPtr id_getConnection;
        IntPtr id_setConnection_Lcom_zebra_sdk_comm_Connection_;
        /// <summary>
        /// Read-write property backed by the Java methods getConnection and setConnection.
        /// </summary>
        public unsafe global::Zebra.Communications.IConnection Connection {
            get {
                if (id_getConnection == IntPtr.Zero)
                    id_getConnection = JNIEnv.GetMethodID (class_ref, "getConnection", "()Lcom/zebra/sdk/comm/Connection;");
                // The returned Connection object is wrapped as IConnection, and the wrapper takes
                // over the local reference.
                return global::Java.Lang.Object.GetObject<Zebra.Communications.IConnection> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getConnection), JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (id_setConnection_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
                    id_setConnection_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetMethodID (class_ref, "setConnection", "(Lcom/zebra/sdk/comm/Connection;)V");
                // value is packed from its Java object directly, so the setter creates no local
                // reference and has nothing to delete.
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (value);
                JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setConnection_Lcom_zebra_sdk_comm_Connection_, __args);
            }
        }

        /// <summary>
        /// Delegate for the CurrentStatus getter callback.
        /// </summary>
        static Delegate cb_getCurrentStatus;
#pragma warning disable 0169
        static Delegate GetGetCurrentStatusHandler ()
        {
            if (cb_getCurrentStatus == null)
                cb_getCurrentStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentStatus);
            return cb_getCurrentStatus;
        }

        /// <summary>
        /// Returns the managed PrinterStatus to Java as a local reference to its Java peer.
        /// </summary>
        static IntPtr n_GetCurrentStatus (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.CurrentStatus);
        }
#pragma warning restore 0169

        IntPtr id_getCurrentStatus;
        /// <summary>
        /// Read-only property. Each read calls getCurrentStatus again, and this code keeps no copy
        /// of the status.
        /// </summary>
        public unsafe global::Zebra.Printer.PrinterStatus CurrentStatus {
            get {
                if (id_getCurrentStatus == IntPtr.Zero)
                    id_getCurrentStatus = JNIEnv.GetMethodID (class_ref, "getCurrentStatus", "()Lcom/zebra/sdk/printer/PrinterStatus;");
                // The PrinterStatus wrapper takes ownership of the returned local reference
                // through TransferLocalRef.
                return global::Java.Lang.Object.GetObject<Zebra.Printer.PrinterStatus> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getCurrentStatus), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate for the PrinterControlLanguage getter callback.
        /// </summary>
        static Delegate cb_getPrinterControlLanguage;
#pragma warning disable 0169
        static Delegate GetGetPrinterControlLanguageHandler ()
        {
            if (cb_getPrinterControlLanguage == null)
                cb_getPrinterControlLanguage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPrinterControlLanguage);
            return cb_getPrinterControlLanguage;
        }

        /// <summary>
        /// Returns the managed PrinterLanguage to Java as a local reference.
        /// </summary>
        static IntPtr n_GetPrinterControlLanguage (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.PrinterControlLanguage);
        }
#pragma warning restore 0169

        IntPtr id_getPrinterControlLanguage;
        /// <summary>
        /// Read-only property backed by getPrinterControlLanguage.
        /// </summary>
        public unsafe global::Zebra.Printer.PrinterLanguage PrinterControlLanguage {
            get {
                if (id_getPrinterControlLanguage == IntPtr.Zero)
                    id_getPrinterControlLanguage = JNIEnv.GetMethodID (class_ref, "getPrinterControlLanguage", "()Lcom/zebra/sdk/printer/PrinterLanguage;");
                // The returned object is wrapped as PrinterLanguage, and that wrapper owns the
                // local reference.
                return global::Java.Lang.Object.GetObject<Zebra.Printer.PrinterLanguage> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getPrinterControlLanguage), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate for the retrieveFileNames overload without arguments.
        /// </summary>
        static Delegate cb_retrieveFileNames;
#pragma warning disable 0169
        static Delegate GetRetrieveFileNamesHandler ()
        {
            if (cb_retrieveFileNames == null)
                cb_retrieveFileNames = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_RetrieveFileNames);
            return cb_retrieveFileNames;
        }

        /// <summary>
        /// Entry from Java for the overload without arguments. It returns a String array.
        /// </summary>
        static IntPtr n_RetrieveFileNames (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // NewArray turns the managed string[] into a Java String[] local reference for the
            // return.
            return JNIEnv.NewArray (__this.RetrieveFileNames ());
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for retrieveFileNames with descriptor ()[Ljava/lang/String;.
        /// </summary>
        IntPtr id_retrieveFileNames;
        /// <summary>
        /// Returns every name Java reports; the overload below filters by extension.
        /// </summary>
        public unsafe string[] RetrieveFileNames ()
        {
            if (id_retrieveFileNames == IntPtr.Zero)
                id_retrieveFileNames = JNIEnv.GetMethodID (class_ref, "retrieveFileNames", "()[Ljava/lang/String;");
            // GetArray with typeof(string) converts the returned Java String[] into a managed
            // string[] and releases the Java array reference.
            return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_retrieveFileNames), JniHandleOwnership.TransferLocalRef, typeof (string));
        }

        /// <summary>
        /// Delegate for the retrieveFileNames overload that takes an extensions array.
        /// </summary>
        static Delegate cb_retrieveFileNames_arrayLjava_lang_String_;
#pragma warning disable 0169
        static Delegate GetRetrieveFileNames_arrayLjava_lang_String_Handler ()
        {
            if (cb_retrieveFileNames_arrayLjava_lang_String_ == null)
                cb_retrieveFileNames_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RetrieveFileNames_arrayLjava_lang_String_);
            return cb_retrieveFileNames_arrayLjava_lang_String_;
        }

        /// <summary>
        /// Entry from Java with a String[] of extensions, returning a String[].
        /// </summary>
        static IntPtr n_RetrieveFileNames_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_extensions)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the incoming Java String[] into a managed string[] without taking
            // ownership.
            string[] extensions = (string[]) JNIEnv.GetArray (native_extensions, JniHandleOwnership.DoNotTransfer, typeof (string));
            // The result array is built before the copy-back below, so any change the managed call
            // made to extensions does not affect the result.
            IntPtr __ret = JNIEnv.NewArray (__this.RetrieveFileNames (extensions));
            // Writes any change made to extensions back into the Java array so the Java caller
            // sees it. A null array is skipped.
            if (extensions != null)
                JNIEnv.CopyArray (extensions, native_extensions);
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for retrieveFileNames with descriptor
        /// ([Ljava/lang/String;)[Ljava/lang/String;.
        /// </summary>
        IntPtr id_retrieveFileNames_arrayLjava_lang_String_;
        /// <summary>
        /// Returns the file names Java reports for the given extensions.
        /// </summary>
        public unsafe string[] RetrieveFileNames (string[] extensions)
        {
            if (id_retrieveFileNames_arrayLjava_lang_String_ == IntPtr.Zero)
                id_retrieveFileNames_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "retrieveFileNames", "([Ljava/lang/String;)[Ljava/lang/String;");
            // Makes a Java String[] holding the entries of extensions.
            IntPtr native_extensions = JNIEnv.NewArray (extensions);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_extensions);
            string[] __ret = (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_retrieveFileNames_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (string));
            // Copies the Java array back into extensions before deleting it, so edits Java made
            // show up in the caller's array. A null extensions skips both steps.
            if (extensions != null) {
                JNIEnv.CopyArray (native_extensions, extensions);
                JNIEnv.DeleteLocalRef (native_extensions);
            }
            return __ret;
        }

        /// <summary>
        /// Delegate for retrieveObjectsProperties callbacks.
        /// </summary>
        static Delegate cb_retrieveObjectsProperties;
#pragma warning disable 0169
        static Delegate GetRetrieveObjectsPropertiesHandler ()
        {
            if (cb_retrieveObjectsProperties == null)
                cb_retrieveObjectsProperties = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_RetrieveObjectsProperties);
            return cb_retrieveObjectsProperties;
        }

        /// <summary>
        /// Returns the managed list to Java as a java.util.List handle.
        /// </summary>
        static IntPtr n_RetrieveObjectsProperties (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JavaList<global::Zebra.Printer.PrinterObjectProperties>.ToLocalJniHandle (__this.RetrieveObjectsProperties ());
        }
#pragma warning restore 0169

        IntPtr id_retrieveObjectsProperties;
        /// <summary>
        /// Returns a list of PrinterObjectProperties. The element type comes from
        /// JavaList&lt;T&gt;, because the descriptor says only java.util.List.
        /// </summary>
        public unsafe global::System.Collections.Generic.IList<global::Zebra.Printer.PrinterObjectProperties> RetrieveObjectsProperties ()
        {
            if (id_retrieveObjectsProperties == IntPtr.Zero)
                id_retrieveObjectsProperties = JNIEnv.GetMethodID (class_ref, "retrieveObjectsProperties", "()Ljava/util/List;");
            return Android.Runtime.JavaList<global::Zebra.Printer.PrinterObjectProperties>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_retrieveObjectsProperties), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Delegate for the one-argument sendFileContents callback.
        /// </summary>
        static Delegate cb_sendFileContents_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSendFileContents_Ljava_lang_String_Handler ()
        {
            if (cb_sendFileContents_Ljava_lang_String_ == null)
                cb_sendFileContents_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SendFileContents_Ljava_lang_String_);
            return cb_sendFileContents_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes filePath and calls SendFileContents with one argument.
        /// </summary>
        static void n_SendFileContents_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filePath)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string filePath = JNIEnv.GetString (native_filePath, JniHandleOwnership.DoNotTransfer);
            __this.SendFileContents (filePath);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for sendFileContents with descriptor (Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_sendFileContents_Ljava_lang_String_;
        /// <summary>
        /// Calls sendFileContents with the path only. The overload below adds a progress monitor.
        /// </summary>
        public unsafe void SendFileContents (string filePath)
        {
            if (id_sendFileContents_Ljava_lang_String_ == IntPtr.Zero)
                id_sendFileContents_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendFileContents", "(Ljava/lang/String;)V");
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_filePath);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sendFileContents_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_filePath);
        }

        /// <summary>
        /// Delegate for sendFileContents with a ProgressMonitor.
        /// </summary>
        static Delegate cb_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_;
#pragma warning disable 0169
        static Delegate GetSendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_Handler ()
        {
            if (cb_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_ == null)
                cb_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_);
            return cb_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_;
        }

        /// <summary>
        /// Entry from Java with a path and a ProgressMonitor handle.
        /// </summary>
        static void n_SendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filePath, IntPtr native_handler)
        {
            Zebra.Printer.IZebraPrinterLinkOs __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string filePath = JNIEnv.GetString (native_filePath, JniHandleOwnership.DoNotTransfer);
            // The monitor handle is resolved to its managed IProgressMonitor under DoNotTransfer.
            global::Zebra.Device.IProgressMonitor handler = global::Java.Lang.Object.GetObject<global::Zebra.Device.IProgressMonitor> (native_handler, JniHandleOwnership.DoNotTransfer);
            __this.SendFileContents (filePath, handler);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for sendFileContents with descriptor
        /// (Ljava/lang/String;Lcom/zebra/sdk/device/ProgressMonitor;)V.
        /// </summary>
        IntPtr id_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_;
        /// <summary>
        /// Like the one-argument form, with handler passed to Java as the ProgressMonitor argument.
        /// </summary>
        public unsafe void SendFileContents (string filePath, global::Zebra.Device.IProgressMonitor handler)
        {
            if (id_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_ == IntPtr.Zero)
                id_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_ = JNIEnv.GetMethodID (class_ref, "sendFileContents", "(Ljava/lang/String;Lcom/zebra/sdk/device/ProgressMonitor;)V");
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_filePath);
            // handler is packed from its own Java object, so after the call only the path String
            // is deleted.
            __args [1] = new JValue (handler);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_, __args);
            JNIEnv.DeleteLocalRef (native_filePath);
        }

        /// <summary>
        /// Delegate for getVariableFields callbacks.
        /// </summary>
        static Delegate cb_getVariableFields_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetVariableFields_Ljava_lang_String_Handler ()
        {
            if (cb_getVariableFields_Ljava_lang_String_ == null)
                cb_getVariableFields_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetVariableFields_Ljava_lang_String_);
            return cb_getVariableFields_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry from Java taking a format String and returning a FieldDescriptionData[]. The
        /// object is used through IFormatUtil.
        /// </summary>
        static IntPtr n_GetVariableFields_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_formatString)
        {
            Zebra.Printer.IFormatUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string formatString = JNIEnv.GetString (native_formatString, JniHandleOwnership.DoNotTransfer);
            // The generic NewArray<FieldDescriptionData> builds a Java array of that element class
            // from the managed result.
            IntPtr __ret = JNIEnv.NewArray<Zebra.Printer.FieldDescriptionData> (__this.GetVariableFields (formatString));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for getVariableFields. Its descriptor returns an array of FieldDescriptionData
        /// objects.
        /// </summary>
        IntPtr id_getVariableFields_Ljava_lang_String_;
        /// <summary>
        /// Sends formatString to getVariableFields and returns the field descriptions Java reports.
        /// </summary>
        public unsafe global::Zebra.Printer.FieldDescriptionData[] GetVariableFields (string formatString)
        {
            if (id_getVariableFields_Ljava_lang_String_ == IntPtr.Zero)
                id_getVariableFields_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getVariableFields", "(Ljava/lang/String;)[Lcom/zebra/sdk/printer/FieldDescriptionData;");
            IntPtr native_formatString = JNIEnv.NewString (formatString);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_formatString);
            // GetArray is given the element type FieldDescriptionData so it can wrap each Java
            // element, and the returned array reference is released by TransferLocalRef.
            global::Zebra.Printer.FieldDescriptionData[] __ret = (global::Zebra.Printer.FieldDescriptionData[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getVariableFields_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (global::Zebra.Printer.FieldDescriptionData));
            JNIEnv.DeleteLocalRef (native_formatString);
            return __ret;
        }

        /// <summary>
        /// Delegate for printStoredFormat with a path and a String array.
        /// </summary>
        static Delegate cb_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_;
#pragma warning disable 0169
        static Delegate GetPrintStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Handler ()
        {
            if (cb_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_ == null)
                cb_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormat_Ljava_lang_String_arrayLjava_lang_String_);
            return cb_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_;
        }

        /// <summary>
        /// Entry from Java with a format path and a String[] of variables.
        /// </summary>
        static void n_PrintStoredFormat_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_formatPathOnPrinter, IntPtr native_vars)
        {
            Zebra.Printer.IFormatUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string formatPathOnPrinter = JNIEnv.GetString (native_formatPathOnPrinter, JniHandleOwnership.DoNotTransfer);
            // The Java String[] is converted into a managed string[] for the managed call.
            string[] vars = (string[]) JNIEnv.GetArray (native_vars, JniHandleOwnership.DoNotTransfer, typeof (string));
            __this.PrintStoredFormat (formatPathOnPrinter, vars);
            // Any change the managed code makes to vars is copied back into the Java array so the
            // caller sees it. A null vars has nothing to copy.
            if (vars != null)
                JNIEnv.CopyArray (vars, native_vars);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for printStoredFormat with descriptor
        /// (Ljava/lang/String;[Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_;
        /// <summary>
        /// Prints the stored format at formatPathOnPrinter with vars as its variable values.
        /// </summary>
        public unsafe void PrintStoredFormat (string formatPathOnPrinter, string[] vars)
        {
            if (id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
                id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printStoredFormat", "(Ljava/lang/String;[Ljava/lang/String;)V");
            IntPtr native_formatPathOnPrinter = JNIEnv.NewString (formatPathOnPrinter);
            IntPtr native_vars = JNIEnv.NewArray (vars);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_formatPathOnPrinter);
            __args [1] = new JValue (native_vars);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_, __args);
            // The path String is deleted first. The vars array still needs its contents copied
            // back before it can be released.
            JNIEnv.DeleteLocalRef (native_formatPathOnPrinter);
            // After the call the Java array is copied back into vars so edits made in Java reach
            // the caller, and only then is the Java array deleted. Both steps are skipped for null
            // vars.
            if (vars != null) {
                JNIEnv.CopyArray (native_vars, vars);
                JNIEnv.DeleteLocalRef (native_vars);
            }
        }

        /// <summary>
        /// Delegate for printStoredFormat with a path, a String array and an encoding.
        /// </summary>
        static Delegate cb_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetPrintStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_ == null)
                cb_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_);
            return cb_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Same as the two-argument array callback, plus an encoding String passed through
        /// unchanged.
        /// </summary>
        static void n_PrintStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_formatPathOnPrinter, IntPtr native_vars, IntPtr native_encoding)
        {
            Zebra.Printer.IFormatUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string formatPathOnPrinter = JNIEnv.GetString (native_formatPathOnPrinter, JniHandleOwnership.DoNotTransfer);
            string[] vars = (string[]) JNIEnv.GetArray (native_vars, JniHandleOwnership.DoNotTransfer, typeof (string));
            string encoding = JNIEnv.GetString (native_encoding, JniHandleOwnership.DoNotTransfer);
            __this.PrintStoredFormat (formatPathOnPrinter, vars, encoding);
            if (vars != null)
                JNIEnv.CopyArray (vars, native_vars);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for the three-argument array overload of printStoredFormat.
        /// </summary>
        IntPtr id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Like PrintStoredFormat(string, string[]) with encoding sent as a third Java String.
        /// </summary>
        public unsafe void PrintStoredFormat (string formatPathOnPrinter, string[] vars, string encoding)
        {
            if (id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printStoredFormat", "(Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_formatPathOnPrinter = JNIEnv.NewString (formatPathOnPrinter);
            IntPtr native_vars = JNIEnv.NewArray (vars);
            IntPtr native_encoding = JNIEnv.NewString (encoding);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_formatPathOnPrinter);
            __args [1] = new JValue (native_vars);
            __args [2] = new JValue (native_encoding);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_formatPathOnPrinter);
            // The vars array is copied back and released before the encoding String is deleted.
            // The order matters only for vars, which must be read back before deletion.
            if (vars != null) {
                JNIEnv.CopyArray (native_vars, vars);
                JNIEnv.DeleteLocalRef (native_vars);
            }
            JNIEnv.DeleteLocalRef (native_encoding);
        }

        /// <summary>
        /// Delegate for printStoredFormat with a path and an Integer-keyed Map.
        /// </summary>
        static Delegate cb_printStoredFormat_Ljava_lang_String_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetPrintStoredFormat_Ljava_lang_String_Ljava_util_Map_Handler ()
        {
            if (cb_printStoredFormat_Ljava_lang_String_Ljava_util_Map_ == null)
                cb_printStoredFormat_Ljava_lang_String_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormat_Ljava_lang_String_Ljava_util_Map_);
            return cb_printStoredFormat_Ljava_lang_String_Ljava_util_Map_;
        }

        /// <summary>
        /// Reads p0 and the Integer-to-string map without taking ownership and calls the Map
        /// overload.
        /// </summary>
        static void n_PrintStoredFormat_Ljava_lang_String_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            Zebra.Printer.IFormatUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.PrintStoredFormat (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for printStoredFormat with descriptor (Ljava/lang/String;Ljava/util/Map;)V.
        /// </summary>
        IntPtr id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_;
        /// <summary>
        /// Map form of PrintStoredFormat. Variables are keyed by Java Integer instead of array
        /// position.
        /// </summary>
        public unsafe void PrintStoredFormat (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1)
        {
            if (id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
                id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "printStoredFormat", "(Ljava/lang/String;Ljava/util/Map;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // The dictionary becomes a Java Map local reference, deleted together with p0 after
            // the call.
            IntPtr native_p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p1);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (native_p1);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
        }

        /// <summary>
        /// Delegate for printStoredFormat with a path, a Map and a trailing String.
        /// </summary>
        static Delegate cb_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetPrintStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_Handler ()
        {
            if (cb_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ == null)
                cb_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_);
            return cb_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_;
        }

        /// <summary>
        /// Reads all three arguments without taking ownership and calls the three-argument Map
        /// overload.
        /// </summary>
        static void n_PrintStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            Zebra.Printer.IFormatUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            __this.PrintStoredFormat (p0, p1, p2);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for printStoredFormat with descriptor
        /// (Ljava/lang/String;Ljava/util/Map;Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_;
        /// <summary>
        /// Same as the two-argument Map form, plus p2 sent as a trailing Java String.
        /// </summary>
        public unsafe void PrintStoredFormat (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1, string p2)
        {
            if (id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ == IntPtr.Zero)
                id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printStoredFormat", "(Ljava/lang/String;Ljava/util/Map;Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p1);
            IntPtr native_p2 = JNIEnv.NewString (p2);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (native_p1);
            __args [2] = new JValue (native_p2);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
            JNIEnv.DeleteLocalRef (native_p2);
        }

        /// <summary>
        /// Delegate for the retrieveFormatFromPrinter overload that writes to an OutputStream.
        /// </summary>
        static Delegate cb_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetRetrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_Handler ()
        {
            if (cb_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ == null)
                cb_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RetrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_);
            return cb_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_;
        }

        /// <summary>
        /// Wraps the incoming OutputStream as a Stream without taking ownership and calls
        /// RetrieveFormatFromPrinter.
        /// </summary>
        static void n_RetrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_formatData, IntPtr native_formatPathOnPrinter)
        {
            Zebra.Printer.IFormatUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::System.IO.Stream formatData = Android.Runtime.OutputStreamInvoker.FromJniHandle (native_formatData, JniHandleOwnership.DoNotTransfer);
            string formatPathOnPrinter = JNIEnv.GetString (native_formatPathOnPrinter, JniHandleOwnership.DoNotTransfer);
            __this.RetrieveFormatFromPrinter (formatData, formatPathOnPrinter);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for retrieveFormatFromPrinter with descriptor
        /// (Ljava/io/OutputStream;Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_;
        /// <summary>
        /// Passes formatData to Java as an OutputStream so Java can write the format into it, with
        /// the path as the second argument.
        /// </summary>
        public unsafe void RetrieveFormatFromPrinter (global::System.IO.Stream formatData, string formatPathOnPrinter)
        {
            if (id_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ == IntPtr.Zero)
                id_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "retrieveFormatFromPrinter", "(Ljava/io/OutputStream;Ljava/lang/String;)V");
            IntPtr native_formatData = Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (formatData);
            IntPtr native_formatPathOnPrinter = JNIEnv.NewString (formatPathOnPrinter);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_formatData);
            __args [1] = new JValue (native_formatPathOnPrinter);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_, __args);
            // The adapter reference and the path String are deleted after the call. The managed
            // stream itself stays open.
            JNIEnv.DeleteLocalRef (native_formatData);
            JNIEnv.DeleteLocalRef (native_formatPathOnPrinter);
        }

        /// <summary>
        /// Delegate for the retrieveFormatFromPrinter overload that returns bytes.
        /// </summary>
        static Delegate cb_retrieveFormatFromPrinter_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetRetrieveFormatFromPrinter_Ljava_lang_String_Handler ()
        {
            if (cb_retrieveFormatFromPrinter_Ljava_lang_String_ == null)
                cb_retrieveFormatFromPrinter_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RetrieveFormatFromPrinter_Ljava_lang_String_);
            return cb_retrieveFormatFromPrinter_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes the path and returns the managed byte[] to Java as a new Java byte array.
        /// </summary>
        static IntPtr n_RetrieveFormatFromPrinter_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_formatPathOnPrinter)
        {
            Zebra.Printer.IFormatUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string formatPathOnPrinter = JNIEnv.GetString (native_formatPathOnPrinter, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.NewArray (__this.RetrieveFormatFromPrinter (formatPathOnPrinter));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for retrieveFormatFromPrinter with descriptor (Ljava/lang/String;)[B.
        /// </summary>
        IntPtr id_retrieveFormatFromPrinter_Ljava_lang_String_;
        /// <summary>
        /// Returns the stored format as a byte array instead of writing it to a stream.
        /// </summary>
        public unsafe byte[] RetrieveFormatFromPrinter (string formatPathOnPrinter)
        {
            if (id_retrieveFormatFromPrinter_Ljava_lang_String_ == IntPtr.Zero)
                id_retrieveFormatFromPrinter_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "retrieveFormatFromPrinter", "(Ljava/lang/String;)[B");
            IntPtr native_formatPathOnPrinter = JNIEnv.NewString (formatPathOnPrinter);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_formatPathOnPrinter);
            // The returned Java byte[] becomes a managed byte[], and its reference is released
            // through TransferLocalRef.
            byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_retrieveFormatFromPrinter_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
            JNIEnv.DeleteLocalRef (native_formatPathOnPrinter);
            return __ret;
        }

        /// <summary>
        /// Delegate for printImage with an image object, four ints and a boolean. IIIIZ in the name
        /// stands for those five value parameters.
        /// </summary>
        static Delegate cb_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ;
#pragma warning disable 0169
        static Delegate GetPrintImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZHandler ()
        {
            // The delegate type carries four ints and a bool after the image handle, because those
            // arrive as plain values and not as references.
            if (cb_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ == null)
                cb_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int, int, bool>) n_PrintImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ);
            return cb_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ;
        }

        /// <summary>
        /// Entry from Java. The object is used through IGraphicsUtil, and the image handle is
        /// resolved to its managed IZebraImageI.
        /// </summary>
        static void n_PrintImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ (IntPtr jnienv, IntPtr native__this, IntPtr native_image, int x, int y, int width, int height, bool insideFormat)
        {
            Zebra.Printer.IGraphicsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Zebra.Graphics.IZebraImageI image = global::Java.Lang.Object.GetObject<global::Zebra.Graphics.IZebraImageI> (native_image, JniHandleOwnership.DoNotTransfer);
            __this.PrintImage (image, x, y, width, height, insideFormat);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for printImage with descriptor (Lcom/zebra/sdk/graphics/ZebraImageI;IIIIZ)V.
        /// </summary>
        IntPtr id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ;
        /// <summary>
        /// Prints image at x, y with the given width and height, passing insideFormat as the final
        /// boolean.
        /// </summary>
        public unsafe void PrintImage (global::Zebra.Graphics.IZebraImageI image, int x, int y, int width, int height, bool insideFormat)
        {
            if (id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ == IntPtr.Zero)
                id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ = JNIEnv.GetMethodID (class_ref, "printImage", "(Lcom/zebra/sdk/graphics/ZebraImageI;IIIIZ)V");
            // Six slots: the image object, x, y, width, height and insideFormat, in descriptor
            // order. None of them is a local reference created here, so there is nothing to
            // delete.
            JValue* __args = stackalloc JValue [6];
            __args [0] = new JValue (image);
            __args [1] = new JValue (x);
            __args [2] = new JValue (y);
            __args [3] = new JValue (width);
            __args [4] = new JValue (height);
            __args [5] = new JValue (insideFormat);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ, __args);
        }

        /// <summary>
        /// Delegate for printImage with a file path and two ints.
        /// </summary>
        static Delegate cb_printImage_Ljava_lang_String_II;
#pragma warning disable 0169
        static Delegate GetPrintImage_Ljava_lang_String_IIHandler ()
        {
            if (cb_printImage_Ljava_lang_String_II == null)
                cb_printImage_Ljava_lang_String_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_PrintImage_Ljava_lang_String_II);
            return cb_printImage_Ljava_lang_String_II;
        }

        /// <summary>
        /// Decodes the path and calls the three-argument PrintImage with x and y.
        /// </summary>
        static void n_PrintImage_Ljava_lang_String_II (IntPtr jnienv, IntPtr native__this, IntPtr native_imageFilePath, int x, int y)
        {
            Zebra.Printer.IGraphicsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string imageFilePath = JNIEnv.GetString (native_imageFilePath, JniHandleOwnership.DoNotTransfer);
            __this.PrintImage (imageFilePath, x, y);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for printImage with descriptor (Ljava/lang/String;II)V.
        /// </summary>
        IntPtr id_printImage_Ljava_lang_String_II;
        /// <summary>
        /// Passes the image file path and the x, y position only. There is no size or insideFormat
        /// in this form.
        /// </summary>
        public unsafe void PrintImage (string imageFilePath, int x, int y)
        {
            if (id_printImage_Ljava_lang_String_II == IntPtr.Zero)
                id_printImage_Ljava_lang_String_II = JNIEnv.GetMethodID (class_ref, "printImage", "(Ljava/lang/String;II)V");
            IntPtr native_imageFilePath = JNIEnv.NewString (imageFilePath);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_imageFilePath);
            __args [1] = new JValue (x);
            __args [2] = new JValue (y);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printImage_Ljava_lang_String_II, __args);
            JNIEnv.DeleteLocalRef (native_imageFilePath);
        }

        /// <summary>
        /// Delegate for printImage with a file path, four ints and a boolean.
        /// </summary>
        static Delegate cb_printImage_Ljava_lang_String_IIIIZ;
#pragma warning disable 0169
        static Delegate GetPrintImage_Ljava_lang_String_IIIIZHandler ()
        {
            if (cb_printImage_Ljava_lang_String_IIIIZ == null)
                cb_printImage_Ljava_lang_String_IIIIZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int, int, bool>) n_PrintImage_Ljava_lang_String_IIIIZ);
            return cb_printImage_Ljava_lang_String_IIIIZ;
        }

        /// <summary>
        /// Decodes the path and passes the five value arguments through unchanged.
        /// </summary>
        static void n_PrintImage_Ljava_lang_String_IIIIZ (IntPtr jnienv, IntPtr native__this, IntPtr native_imageFilePath, int x, int y, int width, int height, bool insideFormat)
        {
            Zebra.Printer.IGraphicsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string imageFilePath = JNIEnv.GetString (native_imageFilePath, JniHandleOwnership.DoNotTransfer);
            __this.PrintImage (imageFilePath, x, y, width, height, insideFormat);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for printImage with descriptor (Ljava/lang/String;IIIIZ)V.
        /// </summary>
        IntPtr id_printImage_Ljava_lang_String_IIIIZ;
        /// <summary>
        /// Same layout as the image-object overload, but the image is named by a file path sent as
        /// a Java String.
        /// </summary>
        public unsafe void PrintImage (string imageFilePath, int x, int y, int width, int height, bool insideFormat)
        {
            if (id_printImage_Ljava_lang_String_IIIIZ == IntPtr.Zero)
                id_printImage_Ljava_lang_String_IIIIZ = JNIEnv.GetMethodID (class_ref, "printImage", "(Ljava/lang/String;IIIIZ)V");
            IntPtr native_imageFilePath = JNIEnv.NewString (imageFilePath);
            // Six slots as in the image overload. Only slot 0 holds a local reference that must be
            // deleted afterwards.
            JValue* __args = stackalloc JValue [6];
            __args [0] = new JValue (native_imageFilePath);
            __args [1] = new JValue (x);
            __args [2] = new JValue (y);
            __args [3] = new JValue (width);
            __args [4] = new JValue (height);
            __args [5] = new JValue (insideFormat);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printImage_Ljava_lang_String_IIIIZ, __args);
            JNIEnv.DeleteLocalRef (native_imageFilePath);
        }

        /// <summary>
        /// Delegate for storeImage with a destination name, an image object and two ints.
        /// </summary>
        static Delegate cb_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II;
#pragma warning disable 0169
        static Delegate GetStoreImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_IIHandler ()
        {
            if (cb_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II == null)
                cb_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int, int>) n_StoreImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II);
            return cb_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II;
        }

        /// <summary>
        /// Decodes the destination name, resolves the image handle and calls StoreImage with width
        /// and height.
        /// </summary>
        static void n_StoreImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceDriveAndFileName, IntPtr native_image, int width, int height)
        {
            Zebra.Printer.IGraphicsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string deviceDriveAndFileName = JNIEnv.GetString (native_deviceDriveAndFileName, JniHandleOwnership.DoNotTransfer);
            global::Zebra.Graphics.IZebraImageI image = global::Java.Lang.Object.GetObject<global::Zebra.Graphics.IZebraImageI> (native_image, JniHandleOwnership.DoNotTransfer);
            __this.StoreImage (deviceDriveAndFileName, image, width, height);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for storeImage with descriptor
        /// (Ljava/lang/String;Lcom/zebra/sdk/graphics/ZebraImageI;II)V.
        /// </summary>
        IntPtr id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II;
        /// <summary>
        /// Stores image under deviceDriveAndFileName at the given width and height.
        /// </summary>
        public unsafe void StoreImage (string deviceDriveAndFileName, global::Zebra.Graphics.IZebraImageI image, int width, int height)
        {
            if (id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II == IntPtr.Zero)
                id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II = JNIEnv.GetMethodID (class_ref, "storeImage", "(Ljava/lang/String;Lcom/zebra/sdk/graphics/ZebraImageI;II)V");
            IntPtr native_deviceDriveAndFileName = JNIEnv.NewString (deviceDriveAndFileName);
            // Slots follow the descriptor: the name String, the image object, width, then height.
            // Only the name String is deleted after the call.
            JValue* __args = stackalloc JValue [4];
            __args [0] = new JValue (native_deviceDriveAndFileName);
            __args [1] = new JValue (image);
            __args [2] = new JValue (width);
            __args [3] = new JValue (height);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II, __args);
            JNIEnv.DeleteLocalRef (native_deviceDriveAndFileName);
        }

        /// <summary>
        /// Delegate for storeImage with two paths and two ints.
        /// </summary>
        static Delegate cb_storeImage_Ljava_lang_String_Ljava_lang_String_II;
#pragma warning disable 0169
        static Delegate GetStoreImage_Ljava_lang_String_Ljava_lang_String_IIHandler ()
        {
            if (cb_storeImage_Ljava_lang_String_Ljava_lang_String_II == null)
                cb_storeImage_Ljava_lang_String_Ljava_lang_String_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int, int>) n_StoreImage_Ljava_lang_String_Ljava_lang_String_II);
            return cb_storeImage_Ljava_lang_String_Ljava_lang_String_II;
        }

        /// <summary>
        /// Decodes both Strings and calls the path-based StoreImage.
        /// </summary>
        static void n_StoreImage_Ljava_lang_String_Ljava_lang_String_II (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceDriveAndFileName, IntPtr native_imageFullPath, int width, int height)
        {
            Zebra.Printer.IGraphicsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string deviceDriveAndFileName = JNIEnv.GetString (native_deviceDriveAndFileName, JniHandleOwnership.DoNotTransfer);
            string imageFullPath = JNIEnv.GetString (native_imageFullPath, JniHandleOwnership.DoNotTransfer);
            __this.StoreImage (deviceDriveAndFileName, imageFullPath, width, height);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for storeImage with descriptor (Ljava/lang/String;Ljava/lang/String;II)V.
        /// </summary>
        IntPtr id_storeImage_Ljava_lang_String_Ljava_lang_String_II;
        /// <summary>
        /// Like the image-object overload, but the source image is given by imageFullPath.
        /// </summary>
        public unsafe void StoreImage (string deviceDriveAndFileName, string imageFullPath, int width, int height)
        {
            if (id_storeImage_Ljava_lang_String_Ljava_lang_String_II == IntPtr.Zero)
                id_storeImage_Ljava_lang_String_Ljava_lang_String_II = JNIEnv.GetMethodID (class_ref, "storeImage", "(Ljava/lang/String;Ljava/lang/String;II)V");
            IntPtr native_deviceDriveAndFileName = JNIEnv.NewString (deviceDriveAndFileName);
            IntPtr native_imageFullPath = JNIEnv.NewString (imageFullPath);
            JValue* __args = stackalloc JValue [4];
            __args [0] = new JValue (native_deviceDriveAndFileName);
            __args [1] = new JValue (native_imageFullPath);
            __args [2] = new JValue (width);
            __args [3] = new JValue (height);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_storeImage_Ljava_lang_String_Ljava_lang_String_II, __args);
            // Both String references made above are deleted after the call. The two ints need no
            // cleanup.
            JNIEnv.DeleteLocalRef (native_deviceDriveAndFileName);
            JNIEnv.DeleteLocalRef (native_imageFullPath);
        }

        /// <summary>
        /// Delegate for calibrate callbacks.
        /// </summary>
        static Delegate cb_calibrate;
#pragma warning disable 0169
        static Delegate GetCalibrateHandler ()
        {
            if (cb_calibrate == null)
                cb_calibrate = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Calibrate);
            return cb_calibrate;
        }

        /// <summary>
        /// Calls Calibrate through the IToolsUtil view of the object.
        /// </summary>
        static void n_Calibrate (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IToolsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Calibrate ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for calibrate.
        /// </summary>
        IntPtr id_calibrate;
        /// <summary>
        /// Calls calibrate with no arguments and no result.
        /// </summary>
        public unsafe void Calibrate ()
        {
            if (id_calibrate == IntPtr.Zero)
                id_calibrate = JNIEnv.GetMethodID (class_ref, "calibrate", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_calibrate);
        }

        /// <summary>
        /// Delegate for printConfigurationLabel callbacks.
        /// </summary>
        static Delegate cb_printConfigurationLabel;
#pragma warning disable 0169
        static Delegate GetPrintConfigurationLabelHandler ()
        {
            if (cb_printConfigurationLabel == null)
                cb_printConfigurationLabel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PrintConfigurationLabel);
            return cb_printConfigurationLabel;
        }

        /// <summary>
        /// Calls PrintConfigurationLabel through IToolsUtil.
        /// </summary>
        static void n_PrintConfigurationLabel (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IToolsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.PrintConfigurationLabel ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for printConfigurationLabel.
        /// </summary>
        IntPtr id_printConfigurationLabel;
        /// <summary>
        /// Calls printConfigurationLabel with no arguments.
        /// </summary>
        public unsafe void PrintConfigurationLabel ()
        {
            if (id_printConfigurationLabel == IntPtr.Zero)
                id_printConfigurationLabel = JNIEnv.GetMethodID (class_ref, "printConfigurationLabel", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printConfigurationLabel);
        }

        /// <summary>
        /// Delegate for reset callbacks.
        /// </summary>
        static Delegate cb_reset;
#pragma warning disable 0169
        static Delegate GetResetHandler ()
        {
            if (cb_reset == null)
                cb_reset = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reset);
            return cb_reset;
        }

        /// <summary>
        /// Calls Reset through IToolsUtil. ResetNetwork, further up, goes through IToolsUtilLinkOs
        /// instead.
        /// </summary>
        static void n_Reset (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IToolsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Reset ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for reset.
        /// </summary>
        IntPtr id_reset;
        /// <summary>
        /// Calls reset with no arguments.
        /// </summary>
        public unsafe void Reset ()
        {
            if (id_reset == IntPtr.Zero)
                id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_reset);
        }

        /// <summary>
        /// Delegate for restoreDefaults callbacks.
        /// </summary>
        static Delegate cb_restoreDefaults;
#pragma warning disable 0169
        static Delegate GetRestoreDefaultsHandler ()
        {
            if (cb_restoreDefaults == null)
                cb_restoreDefaults = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RestoreDefaults);
            return cb_restoreDefaults;
        }

        /// <summary>
        /// Calls RestoreDefaults through IToolsUtil.
        /// </summary>
        static void n_RestoreDefaults (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Printer.IToolsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.RestoreDefaults ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for restoreDefaults.
        /// </summary>
        IntPtr id_restoreDefaults;
        /// <summary>
        /// Calls restoreDefaults with no arguments.
        /// </summary>
        public unsafe void RestoreDefaults ()
        {
            if (id_restoreDefaults == IntPtr.Zero)
                id_restoreDefaults = JNIEnv.GetMethodID (class_ref, "restoreDefaults", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_restoreDefaults);
        }

        /// <summary>
        /// Delegate for the one-String sendCommand callback.
        /// </summary>
        static Delegate cb_sendCommand_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSendCommand_Ljava_lang_String_Handler ()
        {
            if (cb_sendCommand_Ljava_lang_String_ == null)
                cb_sendCommand_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SendCommand_Ljava_lang_String_);
            return cb_sendCommand_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes p0 and passes it to SendCommand unchanged.
        /// </summary>
        static void n_SendCommand_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Zebra.Printer.IToolsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SendCommand (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for sendCommand with descriptor (Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_sendCommand_Ljava_lang_String_;
        /// <summary>
        /// Sends p0 to Java as a String with no change or check here.
        /// </summary>
        public unsafe void SendCommand (string p0)
        {
            if (id_sendCommand_Ljava_lang_String_ == IntPtr.Zero)
                id_sendCommand_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendCommand", "(Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sendCommand_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
        }

        /// <summary>
        /// Delegate for the two-String sendCommand callback.
        /// </summary>
        static Delegate cb_sendCommand_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSendCommand_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_sendCommand_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_sendCommand_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendCommand_Ljava_lang_String_Ljava_lang_String_);
            return cb_sendCommand_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Decodes p0 and p1 without taking ownership and calls the two-argument SendCommand.
        /// </summary>
        static void n_SendCommand_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            Zebra.Printer.IToolsUtil __this = global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SendCommand (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for sendCommand with descriptor (Ljava/lang/String;Ljava/lang/String;)V.
        /// </summary>
        IntPtr id_sendCommand_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Same as SendCommand(string) with p1 sent as a second Java String.
        /// </summary>
        public unsafe void SendCommand (string p0, string p1)
        {
            if (id_sendCommand_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_sendCommand_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendCommand", "(Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (native_p1);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sendCommand_Ljava_lang_String_Ljava_lang_String_, __args);
            // Both String references are released after the call, which ends the last argument
            // cleanup in this class.
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
        }
    }
}
