/*
 * Exposes a Java object that implements the Java SettingsProvider interface to C# as an
 * ISettingsProvider, and carries the callbacks for the reverse direction. Calls from C# follow one
 * path: look up the Java method ID on first use and cache it, turn the C# arguments into JNI local
 * references, invoke the method on Handle, wrap or read the Java result, then delete the argument
 * references. Calls from Java go the other way: each static n_ method wraps the incoming handles,
 * calls the matching C# member on the managed ISettingsProvider, and turns the result back into a
 * JNI value. Every instance holds a global reference to the Java object's runtime class, from
 * construction until Dispose, and all its method ID lookups use it.
 */
using Android.Runtime;
using System;
using System.Collections.Generic;

namespace Zebra.Settings
{
    /// <summary>
    /// The Register attribute binds this class to the Java interface name. DoNotGenerateAcw stops a
    /// Java callable wrapper from being emitted, because instances only wrap Java objects that
    /// already exist.
    /// </summary>
    [Register("com/zebra/sdk/settings/SettingsProvider", DoNotGenerateAcw = true)]
    internal class ISettingsProviderInvoker : Java.Lang.Object, ISettingsProvider
    {
        /// <summary>
        /// Global reference to the runtime class of the wrapped Java object. It is set in the
        /// constructor and released in Dispose, and every GetMethodID call in this class resolves
        /// against it.
        /// </summary>
        private IntPtr class_ref;

        /// <summary>
        /// Returns the managed ISettingsProvider for a raw JNI handle, using the given ownership
        /// rule for that handle. The Android.Runtime GetObject helper does the lookup or wrapping.
        /// </summary>
        public static ISettingsProvider GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return GetObject<ISettingsProvider>(handle, transfer);
        }

        /// <summary>
        /// Runs inside the constructor's base-call argument, so a handle to a Java object that does
        /// not implement the interface is rejected before Java.Lang.Object ever stores it. The
        /// check uses the static java_class_ref, and the exception message names the object's
        /// actual Java class.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
            {
                throw new System.InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.", JNIEnv.GetClassNameFromInstance(handle), "com.zebra.sdk.settings.SettingsProvider"));
            }
            return handle;
        }

        /// <summary>
        /// Releases the class global reference before the base class disposes the object handle.
        /// Zeroing the field afterwards means a second Dispose call skips DeleteGlobalRef instead
        /// of deleting the same reference twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.class_ref != IntPtr.Zero)
            {
                JNIEnv.DeleteGlobalRef(this.class_ref);
            }
            this.class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Validate runs first, so an incompatible handle throws InvalidCastException and no
        /// instance is built.
        /// </summary>
        public ISettingsProviderInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // GetObjectClass returns a local reference, which is only valid until the current
            // native frame returns. It is promoted to a global reference so class_ref stays usable
            // for later calls, and the local one is deleted at once so it does not pile up in the
            // local reference table.
            IntPtr lref = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(lref);
            JNIEnv.DeleteLocalRef(lref);
        }

        /// <summary>
        /// Lets the Java.Lang.Object base class know which Java class the member IDs of this
        /// instance belong to. Here that is the object's own runtime class, not the interface
        /// class.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return this.class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(ISettingsProviderInvoker); }
        }

        /// <summary>
        /// Each member below uses the same pattern. A static delegate field caches the callback
        /// wrapper, a Get...Handler method creates it on first request, an n_ method handles the
        /// call coming from Java, and an instance field caches the Java method ID for calls going
        /// out to Java.
        /// </summary>
        static Delegate cb_getAllSettingValues;
#pragma warning disable 0169
        /// <summary>
        /// Creates the delegate on the first call and returns the same instance afterwards.
        /// JNINativeWrapper.CreateDelegate wraps n_GetAllSettingValues so that a managed exception
        /// is not left to cross straight into the Java caller.
        /// </summary>
        static Delegate GetGetAllSettingValuesHandler()
        {
            if (cb_getAllSettingValues == null)
                cb_getAllSettingValues = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetAllSettingValues);
            return cb_getAllSettingValues;
        }

        /// <summary>
        /// Entry point for Java calling getAllSettingValues on a managed implementation. The
        /// parameters are the JNI environment and the Java-side this.
        /// </summary>
        static IntPtr n_GetAllSettingValues(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer is used because the Java caller still owns native__this, so the
            // wrapper must not delete that reference.
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The C# dictionary is turned into a new Java map local reference, which becomes the
            // JNI return value that Java receives.
            return JavaDictionary<string, string>.ToLocalJniHandle(__this.AllSettingValues);
        }
#pragma warning restore 0169

        /// <summary>
        /// Per-instance cache for the jmethodID of getAllSettingValues. The value IntPtr.Zero means
        /// it has not been looked up yet.
        /// </summary>
        IntPtr id_getAllSettingValues;
        public IDictionary<string, string> AllSettingValues
        {
            get
            {
                // The lookup happens on the first call. The signature "()Ljava/util/Map;" means
                // the method takes no arguments and returns a java.util.Map.
                if (id_getAllSettingValues == IntPtr.Zero)
                    id_getAllSettingValues = JNIEnv.GetMethodID(class_ref, "getAllSettingValues", "()Ljava/util/Map;");
                // TransferLocalRef hands the local reference returned by CallObjectMethod to the
                // JavaDictionary wrapper. The wrapper is then responsible for it, so this getter
                // does not delete it.
                return JavaDictionary<string, string>.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getAllSettingValues), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getAllSettings;
#pragma warning disable 0169
        static Delegate GetGetAllSettingsHandler()
        {
            if (cb_getAllSettings == null)
                cb_getAllSettings = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetAllSettings);
            return cb_getAllSettings;
        }

        static IntPtr n_GetAllSettings(IntPtr jnienv, IntPtr native__this)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Same as the string map callback, except the values are Setting objects, so the C#
            // Setting instances go back to Java inside the map.
            return JavaDictionary<string, global::Zebra.Settings.Setting>.ToLocalJniHandle(__this.AllSettings);
        }
#pragma warning restore 0169

        IntPtr id_getAllSettings;
        public IDictionary<string, global::Zebra.Settings.Setting> AllSettings
        {
            get
            {
                if (id_getAllSettings == IntPtr.Zero)
                    id_getAllSettings = JNIEnv.GetMethodID(class_ref, "getAllSettings", "()Ljava/util/Map;");
                // Only the generic value type differs from AllSettingValues. The same Java return
                // type is read as a map of string to Setting.
                return JavaDictionary<string, global::Zebra.Settings.Setting>.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getAllSettings), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getAvailableSettings;
#pragma warning disable 0169
        static Delegate GetGetAvailableSettingsHandler()
        {
            if (cb_getAvailableSettings == null)
                cb_getAvailableSettings = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetAvailableSettings);
            return cb_getAvailableSettings;
        }

        static IntPtr n_GetAvailableSettings(IntPtr jnienv, IntPtr native__this)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The C# collection is converted to a Java set, matching the Set return type of the
            // Java method.
            return JavaSet<string>.ToLocalJniHandle(__this.AvailableSettings);
        }
#pragma warning restore 0169

        IntPtr id_getAvailableSettings;
        public ICollection<string> AvailableSettings
        {
            get
            {
                // The signature "()Ljava/util/Set;" returns a java.util.Set, which JavaSet exposes
                // through the ICollection<string> property type.
                if (id_getAvailableSettings == IntPtr.Zero)
                    id_getAvailableSettings = JNIEnv.GetMethodID(class_ref, "getAvailableSettings", "()Ljava/util/Set;");
                return JavaSet<string>.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getAvailableSettings), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getSettingRange_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetSettingRange_Ljava_lang_String_Handler()
        {
            if (cb_getSettingRange_Ljava_lang_String_ == null)
                cb_getSettingRange_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetSettingRange_Ljava_lang_String_);
            return cb_getSettingRange_Ljava_lang_String_;
        }

        /// <summary>
        /// Handles a Java call with one String argument. The argument handle is read into a C#
        /// string, and the C# result is returned as a new Java string.
        /// </summary>
        static IntPtr n_GetSettingRange_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Java caller still owns native_settingId, so it is only read and is not freed
            // here.
            string p0 = JNIEnv.GetString(native_settingId, JniHandleOwnership.DoNotTransfer);
            // NewString creates a local reference, and it is passed back to Java as the return
            // value.
            IntPtr __ret = JNIEnv.NewString(__this.GetSettingRange(p0));
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_getSettingRange_Ljava_lang_String_;
        /// <summary>
        /// Takes one string and returns one. The signature "(Ljava/lang/String;)Ljava/lang/String;"
        /// maps to one String argument and a String return value.
        /// </summary>
        public string GetSettingRange(string settingId)
        {
            if (id_getSettingRange_Ljava_lang_String_ == IntPtr.Zero)
                id_getSettingRange_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getSettingRange", "(Ljava/lang/String;)Ljava/lang/String;");
            // The argument must exist as a Java string before the call. Creating it makes a local
            // reference that this method owns.
            IntPtr native_settingId = JNIEnv.NewString(settingId);
            // TransferLocalRef lets GetString read the returned Java string and release that local
            // reference. The only reference left to delete is the argument.
            string __ret = JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getSettingRange_Ljava_lang_String_, new JValue(native_settingId)), JniHandleOwnership.TransferLocalRef);
            // Deleted after the call so repeated calls do not fill the JNI local reference table.
            JNIEnv.DeleteLocalRef(native_settingId);
            return __ret;
        }

        static Delegate cb_getSettingType_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetSettingType_Ljava_lang_String_Handler()
        {
            if (cb_getSettingType_Ljava_lang_String_ == null)
                cb_getSettingType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetSettingType_Ljava_lang_String_);
            return cb_getSettingType_Ljava_lang_String_;
        }

        static IntPtr n_GetSettingType_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_settingId, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.NewString(__this.GetSettingType(p0));
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_getSettingType_Ljava_lang_String_;
        /// <summary>
        /// Same path as GetSettingRange, against the Java getSettingType method.
        /// </summary>
        public string GetSettingType(string settingId)
        {
            if (id_getSettingType_Ljava_lang_String_ == IntPtr.Zero)
                id_getSettingType_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getSettingType", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_settingId = JNIEnv.NewString(settingId);
            string __ret = JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getSettingType_Ljava_lang_String_, new JValue(native_settingId)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef(native_settingId);
            return __ret;
        }

        static Delegate cb_getSettingValue_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetSettingValue_Ljava_lang_String_Handler()
        {
            if (cb_getSettingValue_Ljava_lang_String_ == null)
                cb_getSettingValue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetSettingValue_Ljava_lang_String_);
            return cb_getSettingValue_Ljava_lang_String_;
        }

        static IntPtr n_GetSettingValue_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_settingId, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.NewString(__this.GetSettingValue(p0));
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_getSettingValue_Ljava_lang_String_;
        /// <summary>
        /// Same path as GetSettingRange, against the Java getSettingValue method.
        /// </summary>
        public string GetSettingValue(string settingId)
        {
            if (id_getSettingValue_Ljava_lang_String_ == IntPtr.Zero)
                id_getSettingValue_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getSettingValue", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_settingId = JNIEnv.NewString(settingId);
            string __ret = JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getSettingValue_Ljava_lang_String_, new JValue(native_settingId)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef(native_settingId);
            return __ret;
        }

        static Delegate cb_getSettingsValues_Ljava_util_List_;
#pragma warning disable 0169
        static Delegate GetGetSettingsValues_Ljava_util_List_Handler()
        {
            if (cb_getSettingsValues_Ljava_util_List_ == null)
                cb_getSettingsValues_Ljava_util_List_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetSettingsValues_Ljava_util_List_);
            return cb_getSettingsValues_Ljava_util_List_;
        }

        /// <summary>
        /// native_p0 is a java.util.List of setting IDs from the Java caller. It is wrapped with
        /// DoNotTransfer because the caller keeps ownership, and the C# result map is returned as a
        /// new Java map.
        /// </summary>
        static IntPtr n_GetSettingsValues_Ljava_util_List_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            IList<string> p0 = JavaList<string>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JavaDictionary<string, string>.ToLocalJniHandle(__this.GetSettingsValues(p0));
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_getSettingsValues_Ljava_util_List_;
        /// <summary>
        /// Sends a list of IDs and receives a map. The signature
        /// "(Ljava/util/List;)Ljava/util/Map;" shows one List argument and a Map result.
        /// </summary>
        public IDictionary<string, string> GetSettingsValues(IList<string> p0)
        {
            if (id_getSettingsValues_Ljava_util_List_ == IntPtr.Zero)
                id_getSettingsValues_Ljava_util_List_ = JNIEnv.GetMethodID(class_ref, "getSettingsValues", "(Ljava/util/List;)Ljava/util/Map;");
            // The C# list becomes a Java list local reference owned by this method, and it is
            // deleted after the call.
            IntPtr native_p0 = JavaList<string>.ToLocalJniHandle(p0);
            // The returned Java map's local reference is handed to the JavaDictionary wrapper
            // through TransferLocalRef.
            IDictionary<string, string> __ret = JavaDictionary<string, string>.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getSettingsValues_Ljava_util_List_, new JValue(native_p0)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef(native_p0);
            return __ret;
        }

        static Delegate cb_isSettingReadOnly_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetIsSettingReadOnly_Ljava_lang_String_Handler()
        {
            if (cb_isSettingReadOnly_Ljava_lang_String_ == null)
                cb_isSettingReadOnly_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_IsSettingReadOnly_Ljava_lang_String_);
            return cb_isSettingReadOnly_Ljava_lang_String_;
        }

        /// <summary>
        /// A bool result goes back to Java directly as a jboolean, so no local reference is created
        /// for the return value.
        /// </summary>
        static bool n_IsSettingReadOnly_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_settingId, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.IsSettingReadOnly(p0);
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_isSettingReadOnly_Ljava_lang_String_;
        public bool IsSettingReadOnly(string settingId)
        {
            if (id_isSettingReadOnly_Ljava_lang_String_ == IntPtr.Zero)
                id_isSettingReadOnly_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "isSettingReadOnly", "(Ljava/lang/String;)Z");
            IntPtr native_settingId = JNIEnv.NewString(settingId);
            bool __ret = JNIEnv.CallBooleanMethod(Handle, id_isSettingReadOnly_Ljava_lang_String_, new JValue(native_settingId));
            JNIEnv.DeleteLocalRef(native_settingId);
            return __ret;
        }

        static Delegate cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetIsSettingValid_Ljava_lang_String_Ljava_lang_String_Handler()
        {
            if (cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>)n_IsSettingValid_Ljava_lang_String_Ljava_lang_String_);
            return cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Two String arguments are read without taking ownership, one for the setting ID and one
        /// for the candidate value.
        /// </summary>
        static bool n_IsSettingValid_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_settingId, IntPtr native_value)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_settingId, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString(native_value, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.IsSettingValid(p0, p1);
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_isSettingValid_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// The signature "(Ljava/lang/String;Ljava/lang/String;)Z" gives two String arguments and a
        /// boolean result.
        /// </summary>
        public bool IsSettingValid(string settingId, string value)
        {
            if (id_isSettingValid_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_isSettingValid_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "isSettingValid", "(Ljava/lang/String;Ljava/lang/String;)Z");
            // Both Java strings are created before the call, are passed in the order settingId
            // then value, and are both deleted once the call returns.
            IntPtr native_settingId = JNIEnv.NewString(settingId);
            IntPtr native_value = JNIEnv.NewString(value);
            bool __ret = JNIEnv.CallBooleanMethod(Handle, id_isSettingValid_Ljava_lang_String_Ljava_lang_String_, new JValue(native_settingId), new JValue(native_value));
            JNIEnv.DeleteLocalRef(native_settingId);
            JNIEnv.DeleteLocalRef(native_value);
            return __ret;
        }

        static Delegate cb_isSettingWriteOnly_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetIsSettingWriteOnly_Ljava_lang_String_Handler()
        {
            if (cb_isSettingWriteOnly_Ljava_lang_String_ == null)
                cb_isSettingWriteOnly_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_IsSettingWriteOnly_Ljava_lang_String_);
            return cb_isSettingWriteOnly_Ljava_lang_String_;
        }

        static bool n_IsSettingWriteOnly_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_settingId, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.IsSettingWriteOnly(p0);
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_isSettingWriteOnly_Ljava_lang_String_;
        /// <summary>
        /// Same path as IsSettingReadOnly, against the Java isSettingWriteOnly method.
        /// </summary>
        public bool IsSettingWriteOnly(string settingId)
        {
            if (id_isSettingWriteOnly_Ljava_lang_String_ == IntPtr.Zero)
                id_isSettingWriteOnly_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "isSettingWriteOnly", "(Ljava/lang/String;)Z");
            IntPtr native_settingId = JNIEnv.NewString(settingId);
            bool __ret = JNIEnv.CallBooleanMethod(Handle, id_isSettingWriteOnly_Ljava_lang_String_, new JValue(native_settingId));
            JNIEnv.DeleteLocalRef(native_settingId);
            return __ret;
        }

        static Delegate cb_processSettingsViaMap_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetProcessSettingsViaMap_Ljava_util_Map_Handler()
        {
            if (cb_processSettingsViaMap_Ljava_util_Map_ == null)
                cb_processSettingsViaMap_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_ProcessSettingsViaMap_Ljava_util_Map_);
            return cb_processSettingsViaMap_Ljava_util_Map_;
        }

        /// <summary>
        /// The incoming Java map of settings is wrapped without taking ownership. The map returned
        /// by the C# implementation is then converted into a new Java map for the caller.
        /// </summary>
        static IntPtr n_ProcessSettingsViaMap_Ljava_util_Map_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IDictionary<string, string> p0 = JavaDictionary<string, string>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JavaDictionary<string, string>.ToLocalJniHandle(__this.ProcessSettingsViaMap(p0));
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_processSettingsViaMap_Ljava_util_Map_;
        /// <summary>
        /// Sends a string map and receives a string map. The signature
        /// "(Ljava/util/Map;)Ljava/util/Map;" means one Map argument and a Map result.
        /// </summary>
        public IDictionary<string, string> ProcessSettingsViaMap(IDictionary<string, string> p0)
        {
            if (id_processSettingsViaMap_Ljava_util_Map_ == IntPtr.Zero)
                id_processSettingsViaMap_Ljava_util_Map_ = JNIEnv.GetMethodID(class_ref, "processSettingsViaMap", "(Ljava/util/Map;)Ljava/util/Map;");
            // The C# dictionary is converted into a Java map local reference that this method
            // deletes after the call.
            IntPtr native_p0 = JavaDictionary<string, string>.ToLocalJniHandle(p0);
            IDictionary<string, string> __ret = JavaDictionary<string, string>.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_processSettingsViaMap_Ljava_util_Map_, new JValue(native_p0)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef(native_p0);
            return __ret;
        }

        static Delegate cb_setSetting_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSetSetting_Ljava_lang_String_Ljava_lang_String_Handler()
        {
            if (cb_setSetting_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_setSetting_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetSetting_Ljava_lang_String_Ljava_lang_String_);
            return cb_setSetting_Ljava_lang_String_Ljava_lang_String_;
        }

        static void n_SetSetting_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_settingId, IntPtr native_value)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_settingId, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString(native_value, JniHandleOwnership.DoNotTransfer);
            __this.SetSetting(p0, p1);
        }
#pragma warning restore 0169

        IntPtr id_setSetting_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// The signature "(Ljava/lang/String;Ljava/lang/String;)V" means two String arguments and a
        /// void return.
        /// </summary>
        public void SetSetting(string settingId, string value)
        {
            if (id_setSetting_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_setSetting_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setSetting", "(Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_settingId = JNIEnv.NewString(settingId);
            IntPtr native_value = JNIEnv.NewString(value);
            // CallVoidMethod is used for the V return. The two argument references are deleted
            // after it returns.
            JNIEnv.CallVoidMethod(Handle, id_setSetting_Ljava_lang_String_Ljava_lang_String_, new JValue(native_settingId), new JValue(native_value));
            JNIEnv.DeleteLocalRef(native_settingId);
            JNIEnv.DeleteLocalRef(native_value);
        }

        static Delegate cb_setSettings_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetSetSettings_Ljava_util_Map_Handler()
        {
            if (cb_setSettings_Ljava_util_Map_ == null)
                cb_setSettings_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetSettings_Ljava_util_Map_);
            return cb_setSettings_Ljava_util_Map_;
        }

        /// <summary>
        /// Wraps the Java caller's map without taking ownership and passes it to the C#
        /// SetSettings.
        /// </summary>
        static void n_SetSettings_Ljava_util_Map_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            ISettingsProvider __this = GetObject<ISettingsProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IDictionary<string, string> p0 = JavaDictionary<string, string>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetSettings(p0);
        }
#pragma warning restore 0169

        IntPtr id_setSettings_Ljava_util_Map_;
        /// <summary>
        /// Sends one map and returns nothing. The signature "(Ljava/util/Map;)V" means one Map
        /// argument and a void return.
        /// </summary>
        public void SetSettings(IDictionary<string, string> p0)
        {
            if (id_setSettings_Ljava_util_Map_ == IntPtr.Zero)
                id_setSettings_Ljava_util_Map_ = JNIEnv.GetMethodID(class_ref, "setSettings", "(Ljava/util/Map;)V");
            // The C# dictionary becomes a Java map local reference, and it is deleted once
            // CallVoidMethod returns.
            IntPtr native_p0 = JavaDictionary<string, string>.ToLocalJniHandle(p0);
            JNIEnv.CallVoidMethod(Handle, id_setSettings_Ljava_util_Map_, new JValue(native_p0));
            JNIEnv.DeleteLocalRef(native_p0);
        }
        /// <summary>
        /// Static reference to the Java interface class. As a static field initializer it is set
        /// before any static member of the class runs, which includes Validate, so the instance
        /// check in the constructor has a class to test against.
        /// </summary>
        static IntPtr java_class_ref = JNIEnv.FindClass("com/zebra/sdk/settings/SettingsProvider");
    }

}
