/*
 * Wraps Java classes behind managed types through JNI: ProfileToMirrorServer,
 * SmartcardReaderFactory and ZebraIllegalArgumentException forward managed calls to Java methods,
 * and IZebraImageIInvoker lets managed code read the height and width of any Java object that
 * implements ZebraImageI. Class references and method IDs are looked up on first use and cached in
 * fields. Each wrapper method turns its managed arguments into JNI local references, calls Java,
 * converts the result back and deletes those references. The static n_ callbacks run the other
 * way, so a Java call reaches a managed override through a delegate that is created once and
 * cached. A call from a managed subclass uses a nonvirtual Java call, which reaches the Java
 * implementation instead of looping back into the override.
 */
using Android.Runtime;
using System;
using System.Collections.Generic;


namespace Zebra.Device
{
    [Register ("com/zebra/sdk/device/ProfileToMirrorServer", DoNotGenerateAcw=true)]
    public class ProfileToMirrorServer : global::Java.Lang.Object
    {
        /// <summary>
        /// Slot that JNIEnv.FindClass fills through its ref argument in class_ref, so the class
        /// lookup happens once and later reads reuse the stored reference.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// JNI reference to the Java class; ThresholdClass and every cached method-ID lookup in
        /// this type go through it.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/zebra/sdk/device/ProfileToMirrorServer", ref java_class_handle); }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        /// <summary>
        /// Compared with GetType() in each wrapper method. If they are equal, the object is exactly
        /// this type and a normal virtual Java call is made. Otherwise a managed subclass is
        /// calling, and a nonvirtual call on ThresholdClass runs the Java implementation instead of
        /// re-entering the managed override.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get { return typeof (ProfileToMirrorServer); }
        }

        /// <summary>
        /// Wraps an existing Java reference; transfer says whether this wrapper takes over that JNI
        /// reference or leaves it with the caller.
        /// </summary>
        protected ProfileToMirrorServer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Constructor ID for the one-string Java constructor, resolved on the first construction
        /// of this exact type and reused afterwards.
        /// </summary>
        static IntPtr id_ctor_Ljava_lang_String_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.device']/class[@name='ProfileToMirrorServer']/constructor[@name='ProfileToMirrorServer' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe ProfileToMirrorServer (string pathToProfile) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the Java object exists and is being bound to this
            // managed peer, so no second Java instance is created.
            if (Handle != IntPtr.Zero)
                return;

            // Local reference to a Java string copy of the path; both return paths below delete it
            // once the constructor has run.
            IntPtr native_pathToProfile = JNIEnv.NewString (pathToProfile);
            // A managed subclass has its own Java peer class, so creation goes by the runtime type
            // and the signature rather than by the cached constructor ID, which belongs to this
            // class only.
            if (GetType () != typeof (ProfileToMirrorServer)) {
                SetHandle (
                        JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V",
                            new JValue (native_pathToProfile)),
                        JniHandleOwnership.TransferLocalRef);
                // StartCreateInstance yields the handle that SetHandle attaches to this object,
                // and FinishCreateInstance then runs the Java constructor on that handle with the
                // same string argument.
                JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_pathToProfile));
                JNIEnv.DeleteLocalRef (native_pathToProfile);
                return;
            }

            if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
                id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
            // Exact-type path: the same two steps, using the cached class reference and
            // constructor ID.
            SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_,
                        new JValue (native_pathToProfile)),
                    JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_,
                    new JValue (native_pathToProfile));
            JNIEnv.DeleteLocalRef (native_pathToProfile);
        }

        /// <summary>
        /// Cached so the runtime gets the same native callback delegate every time it asks for the
        /// handler.
        /// </summary>
        static Delegate cb_deleteAllFilesOnMirrorServer;
        /// <summary>
        /// Named in the Register attribute of DeleteAllFilesOnMirrorServer; it returns the callback
        /// through which Java reaches a managed override.
        /// </summary>
        static Delegate GetDeleteAllFilesOnMirrorServerHandler ()
        {
            if (cb_deleteAllFilesOnMirrorServer == null)
                cb_deleteAllFilesOnMirrorServer = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DeleteAllFilesOnMirrorServer);
            return cb_deleteAllFilesOnMirrorServer;
        }

        /// <summary>
        /// Runs when Java invokes deleteAllFilesOnMirrorServer on an object with a managed peer. It
        /// looks up the managed wrapper for the handle without taking ownership and calls the
        /// virtual method, so a subclass override runs.
        /// </summary>
        static void n_DeleteAllFilesOnMirrorServer (IntPtr jnienv, IntPtr native__this)
        {
            Zebra.Device.ProfileToMirrorServer __this = global::Java.Lang.Object.GetObject<Zebra.Device.ProfileToMirrorServer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.DeleteAllFilesOnMirrorServer ();
        }

        static IntPtr id_deleteAllFilesOnMirrorServer;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.device']/class[@name='ProfileToMirrorServer']/method[@name='deleteAllFilesOnMirrorServer' and count(parameter)=0]"
        [Register ("deleteAllFilesOnMirrorServer", "()V", "GetDeleteAllFilesOnMirrorServerHandler")]
        protected virtual unsafe void DeleteAllFilesOnMirrorServer ()
        {
            // The ID is resolved against class_ref once and cached; the nonvirtual branch below
            // looks up its ID on ThresholdClass on every call instead.
            if (id_deleteAllFilesOnMirrorServer == IntPtr.Zero)
                id_deleteAllFilesOnMirrorServer = JNIEnv.GetMethodID (class_ref, "deleteAllFilesOnMirrorServer", "()V");
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod (Handle, id_deleteAllFilesOnMirrorServer);
            else
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "deleteAllFilesOnMirrorServer", "()V"));
        }

        static Delegate cb_sendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        static Delegate GetSendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_sendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_sendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
            return cb_sendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-to-managed path: the three Java strings are read as managed strings without taking
        /// their references, and the managed method runs. Its list is then turned into a new local
        /// Java list handle, which is returned to Java.
        /// </summary>
        static IntPtr n_SendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_server, IntPtr native_user, IntPtr native_password)
        {
            global::Zebra.Device.ProfileToMirrorServer __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.ProfileToMirrorServer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string server = JNIEnv.GetString (native_server, JniHandleOwnership.DoNotTransfer);
            string user = JNIEnv.GetString (native_user, JniHandleOwnership.DoNotTransfer);
            string password = JNIEnv.GetString (native_password, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JavaList<string>.ToLocalJniHandle (__this.SendToMirrorServer (server, user, password));
            return __ret;
        }

        static IntPtr id_sendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.device']/class[@name='ProfileToMirrorServer']/method[@name='sendToMirrorServer' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
        [Register ("sendToMirrorServer", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;", "GetSendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe global::System.Collections.Generic.IList<string> SendToMirrorServer (string server, string user, string password)
        {
            if (id_sendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_sendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendToMirrorServer", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;");
            // Each argument becomes a Java string local reference, and all three are deleted after
            // the call whichever branch ran.
            IntPtr native_server = JNIEnv.NewString (server);
            IntPtr native_user = JNIEnv.NewString (user);
            IntPtr native_password = JNIEnv.NewString (password);
            global::System.Collections.Generic.IList<string> __ret;
            // The returned list takes over the local reference from the Java call through
            // TransferLocalRef, so that reference is not deleted here.
            if (GetType () == ThresholdType)
                __ret = JavaList<string>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_sendToMirrorServer_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_server), new JValue (native_user), new JValue (native_password)), JniHandleOwnership.TransferLocalRef);
            else
                __ret = JavaList<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendToMirrorServer", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;"), new JValue (native_server), new JValue (native_user), new JValue (native_password)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_server);
            JNIEnv.DeleteLocalRef (native_user);
            JNIEnv.DeleteLocalRef (native_password);
            return __ret;
        }

        static Delegate cb_storeFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_;
        static Delegate GetStoreFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_Handler ()
        {
            if (cb_storeFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_ == null)
                cb_storeFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_StoreFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_);
            return cb_storeFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_;
        }

        /// <summary>
        /// Java-to-managed path for the byte-array overload: the managed method receives a managed
        /// copy of the Java array.
        /// </summary>
        static void n_StoreFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            global::Zebra.Device.ProfileToMirrorServer __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.ProfileToMirrorServer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            byte[] p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
            string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            __this.StoreFileViaFtp (p0, p1, p2);
            // Writes any changes the managed method made back into the Java array so the Java
            // caller sees them; a null Java array gives a null copy and is skipped.
            if (p1 != null)
                JNIEnv.CopyArray (p1, native_p1);
        }

        /// <summary>
        /// ID slots for the two storeFileViaFtp overloads, which share a Java name and differ only
        /// in signature: a byte array in the middle, or an InputStream last.
        /// </summary>
        static IntPtr id_storeFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_;
        static IntPtr id_storeFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.device']/class[@name='ProfileToMirrorServer']/method[@name='storeFileViaFtp' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String']]"
        [Register ("storeFileViaFtp", "(Ljava/lang/String;[BLjava/lang/String;)V", "GetStoreFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_Handler")]
        protected virtual unsafe void StoreFileViaFtp (string p0, byte[] p1, string p2)
        {
            // The byte-array overload gets its ID from the first slot above, matched by signature.
            if (id_storeFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_ == IntPtr.Zero)
                id_storeFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "storeFileViaFtp", "(Ljava/lang/String;[BLjava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // The managed bytes are copied into a new Java array, and the Java method works on
            // that copy.
            IntPtr native_p1 = JNIEnv.NewArray (p1);
            IntPtr native_p2 = JNIEnv.NewString (p2);
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod (Handle, id_storeFileViaFtp_Ljava_lang_String_arrayBLjava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
            else
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "storeFileViaFtp", "(Ljava/lang/String;[BLjava/lang/String;)V"), new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
            JNIEnv.DeleteLocalRef (native_p0);
            // Copies the Java array back into p1 so that changes made on the Java side reach the
            // managed caller, then frees the array. The p1 check means a null array is neither
            // copied back nor deleted.
            if (p1 != null) {
                JNIEnv.CopyArray (native_p1, p1);
                JNIEnv.DeleteLocalRef (native_p1);
            }
            JNIEnv.DeleteLocalRef (native_p2);
            GC.KeepAlive (p1);
        }

        static Delegate cb_storeFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_;
        static Delegate GetStoreFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_Handler ()
        {
            if (cb_storeFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_ == null)
                cb_storeFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_StoreFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_);
            return cb_storeFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_;
        }

        /// <summary>
        /// The Java InputStream is wrapped as a managed Stream without taking the reference, so the
        /// caller keeps ownership of it.
        /// </summary>
        static void n_StoreFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            global::Zebra.Device.ProfileToMirrorServer __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.ProfileToMirrorServer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            global::System.IO.Stream p2 = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer);
            __this.StoreFileViaFtp (p0, p1, p2);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.device']/class[@name='ProfileToMirrorServer']/method[@name='storeFileViaFtp' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.io.InputStream']]"
        [Register ("storeFileViaFtp", "(Ljava/lang/String;Ljava/lang/String;Ljava/io/InputStream;)V", "GetStoreFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_Handler")]
        protected virtual unsafe void StoreFileViaFtp (string p0, string p1, global::System.IO.Stream p2)
        {
            // Uses the second ID slot declared beside the byte-array overload's ID.
            if (id_storeFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_ == IntPtr.Zero)
                id_storeFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_ = JNIEnv.GetMethodID (class_ref, "storeFileViaFtp", "(Ljava/lang/String;Ljava/lang/String;Ljava/io/InputStream;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            // The managed Stream is adapted into a Java InputStream local reference so the Java
            // method can read from it; the reference is deleted after the call.
            IntPtr native_p2 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p2);
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod (Handle, id_storeFileViaFtp_Ljava_lang_String_Ljava_lang_String_Ljava_io_InputStream_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
            else
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "storeFileViaFtp", "(Ljava/lang/String;Ljava/lang/String;Ljava/io/InputStream;)V"), new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
            JNIEnv.DeleteLocalRef (native_p2);
            // Keeps the managed stream reachable until the Java call and the reference cleanup are
            // done, because Java reads it through the adapter.
            GC.KeepAlive (p2);
        }

        static Delegate cb_storeFilesViaFtp_Ljava_util_List_;
        static Delegate GetStoreFilesViaFtp_Ljava_util_List_Handler ()
        {
            if (cb_storeFilesViaFtp_Ljava_util_List_ == null)
                cb_storeFilesViaFtp_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StoreFilesViaFtp_Ljava_util_List_);
            return cb_storeFilesViaFtp_Ljava_util_List_;
        }

        static void n_StoreFilesViaFtp_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Zebra.Device.ProfileToMirrorServer __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.ProfileToMirrorServer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wraps the incoming Java list as a managed list of FtpFileHolder without taking
            // ownership of the reference.
            global::System.Collections.Generic.IList<global::Com.Zebra.Sdk.Comm.Internal.FtpFileHolder> p0 = JavaList<global::Com.Zebra.Sdk.Comm.Internal.FtpFileHolder>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.StoreFilesViaFtp (p0);
        }

        static IntPtr id_storeFilesViaFtp_Ljava_util_List_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.device']/class[@name='ProfileToMirrorServer']/method[@name='storeFilesViaFtp' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
        [Register ("storeFilesViaFtp", "(Ljava/util/List;)V", "GetStoreFilesViaFtp_Ljava_util_List_Handler")]
        protected virtual unsafe void StoreFilesViaFtp (global::System.Collections.Generic.IList<global::Com.Zebra.Sdk.Comm.Internal.FtpFileHolder> p0)
        {
            if (id_storeFilesViaFtp_Ljava_util_List_ == IntPtr.Zero)
                id_storeFilesViaFtp_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "storeFilesViaFtp", "(Ljava/util/List;)V");
            // Converts the managed list into a Java list local reference for the call; it is
            // deleted afterwards, and p0 is kept alive until then.
            IntPtr native_p0 = JavaList<global::Com.Zebra.Sdk.Comm.Internal.FtpFileHolder>.ToLocalJniHandle (p0);
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod (Handle, id_storeFilesViaFtp_Ljava_util_List_, new JValue (native_p0));
            else
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "storeFilesViaFtp", "(Ljava/util/List;)V"), new JValue (native_p0));
            JNIEnv.DeleteLocalRef (native_p0);
            GC.KeepAlive (p0);
        }
    }



    /// <summary>
    /// Exposes only the static Java create method. The constructor is protected and only wraps an
    /// existing reference, so managed code gets readers through Create.
    /// </summary>
    [global::Android.Runtime.Register ("com/zebra/sdk/device/SmartcardReaderFactory", DoNotGenerateAcw=true)]
    public class SmartcardReaderFactory : global::Java.Lang.Object
    {
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/zebra/sdk/device/SmartcardReaderFactory", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (SmartcardReaderFactory); }
        }

        protected SmartcardReaderFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Static method ID, resolved with GetStaticMethodID on first use and cached.
        /// </summary>
        static IntPtr id_create_Lcom_zebra_sdk_printer_ZebraPrinter_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.device']/class[@name='SmartcardReaderFactory']/method[@name='create' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.printer.ZebraPrinter']]"
        [global::Android.Runtime.Register ("create", "(Lcom/zebra/sdk/printer/ZebraPrinter;)Lcom/zebra/sdk/device/SmartcardReader;", "")]
        public unsafe static global::Zebra.Device.ISmartcardReader Create(global::Zebra.Printer.IZebraPrinter printer)
        {
            // Passes the printer's Java object to the static create method and wraps the returned
            // Java object as ISmartcardReader. The wrapper takes over the returned local
            // reference.
            if (id_create_Lcom_zebra_sdk_printer_ZebraPrinter_ == IntPtr.Zero)
                id_create_Lcom_zebra_sdk_printer_ZebraPrinter_ = JNIEnv.GetStaticMethodID (class_ref, "create", "(Lcom/zebra/sdk/printer/ZebraPrinter;)Lcom/zebra/sdk/device/SmartcardReader;");
            // The finally block runs GC.KeepAlive on both the normal and the exception path, so
            // the printer wrapper stays reachable, and its Java reference valid, until the static
            // call has returned.
            try {
                global::Zebra.Device.ISmartcardReader __ret = global::Java.Lang.Object.GetObject<global::Zebra.Device.ISmartcardReader> (JNIEnv.CallStaticObjectMethod  (class_ref, id_create_Lcom_zebra_sdk_printer_ZebraPrinter_, new JValue (printer)), JniHandleOwnership.TransferLocalRef);
                return __ret;
            } finally {
                global::System.GC.KeepAlive (printer);
            }
        }
    }



    /// <summary>
    /// Managed peer of a Java exception class. It offers a constructor that wraps an existing
    /// handle and a message constructor that follows the same creation steps as
    /// ProfileToMirrorServer's constructor.
    /// </summary>
    [global::Android.Runtime.Register ("com/zebra/sdk/device/ZebraIllegalArgumentException", DoNotGenerateAcw=true)]
    public class ZebraIllegalArgumentException : global::Java.Lang.Exception
    {
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/zebra/sdk/device/ZebraIllegalArgumentException", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (ZebraIllegalArgumentException); }
        }

        protected ZebraIllegalArgumentException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Constructor ID for the message constructor, resolved only when the exact type is
        /// constructed.
        /// </summary>
        static IntPtr id_ctor_Ljava_lang_String_;
        [global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe ZebraIllegalArgumentException (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a Java exception object is already bound to this peer.
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_message = JNIEnv.NewString (message);
            // Subclasses are created by runtime type so that their own Java peer class is
            // instantiated; the message reference is freed on this path and on the one below.
            if (GetType () != typeof (ZebraIllegalArgumentException)) {
                SetHandle (
                        JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V",
                            new JValue (native_message)),
                        JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_message));
                JNIEnv.DeleteLocalRef (native_message);
                return;
            }

            if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
                id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
            SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_,
                        new JValue (native_message)),
                    JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_,
                    new JValue (native_message));
            JNIEnv.DeleteLocalRef (native_message);
        }
    }
}


namespace Zebra.Graphics
{
    /// <summary>
    /// Implements IZebraImageI for any Java object whose class implements the Java interface, so a
    /// Java-created image can be used through the managed interface.
    /// </summary>
    [Register ("com/zebra/sdk/graphics/ZebraImageI", DoNotGenerateAcw=true)]
    internal class IZebraImageIInvoker : global::Java.Lang.Object, IZebraImageI
    {
        /// <summary>
        /// Reference to the interface class, fetched once when the type is initialised and used
        /// only by Validate for the instance-of check.
        /// </summary>
        private static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/graphics/ZebraImageI");

        /// <summary>
        /// Global reference to the concrete class of the wrapped object. It is kept per instance
        /// because different objects can have different implementing classes, and the getter IDs
        /// are looked up on it.
        /// </summary>
        private IntPtr class_ref;

        /// <summary>
        /// Returns the managed peer for a Java handle under the given ownership rule.
        /// </summary>
        public static global::Zebra.Graphics.IZebraImageI GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Zebra.Graphics.IZebraImageI> (handle, transfer);
        }

        /// <summary>
        /// Runs before the base constructor takes the handle. A handle whose object does not
        /// implement the interface throws InvalidCastException naming its actual class, instead of
        /// becoming a wrapper that fails later.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.graphics.ZebraImageI"));
            return handle;
        }

        /// <summary>
        /// Frees the global class reference before the base dispose; setting it to zero makes a
        /// second Dispose skip the delete.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (this.class_ref != IntPtr.Zero) {
                JNIEnv.DeleteGlobalRef (this.class_ref);
            }
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IZebraImageIInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference that does not outlive the current JNI
            // frame, so a global reference is kept and the local one is freed at once.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// For the invoker, ThresholdClass is the wrapped object's own class rather than the
        /// interface.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (IZebraImageIInvoker); }
        }

        static Delegate cb_getHeight;
#pragma warning disable 0169
        /// <summary>
        /// Returns the Java-to-managed callback for getHeight, creating it once.
        /// </summary>
        static Delegate GetGetHeightHandler ()
        {
            if (cb_getHeight == null)
                cb_getHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHeight);
            return cb_getHeight;
        }

        /// <summary>
        /// Looks up the managed IZebraImageI peer for the Java handle without taking ownership and
        /// returns its Height.
        /// </summary>
        static int n_GetHeight (IntPtr jnienv, IntPtr native__this)
        {
            global::Zebra.Graphics.IZebraImageI __this = global::Java.Lang.Object.GetObject<global::Zebra.Graphics.IZebraImageI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Height;
        }
#pragma warning restore 0169
        /// <summary>
        /// Instance field rather than static, because the ID belongs to this object's class_ref.
        /// </summary>
        IntPtr id_getHeight;
        public unsafe int Height {
            get {
                if (id_getHeight == IntPtr.Zero)
                    id_getHeight = JNIEnv.GetMethodID (class_ref, "getHeight", "()I");
                // Makes a plain virtual Java call; unlike the class wrappers above, there is no
                // branch for a subclass.
                return JNIEnv.CallIntMethod (Handle, id_getHeight);
            }
        }

        static Delegate cb_getWidth;
#pragma warning disable 0169
        /// <summary>
        /// Returns the Java-to-managed callback for getWidth, creating it once.
        /// </summary>
        static Delegate GetGetWidthHandler ()
        {
            if (cb_getWidth == null)
                cb_getWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetWidth);
            return cb_getWidth;
        }

        /// <summary>
        /// Looks up the managed peer for the Java handle without taking ownership and returns its
        /// Width.
        /// </summary>
        static int n_GetWidth (IntPtr jnienv, IntPtr native__this)
        {
            global::Zebra.Graphics.IZebraImageI __this = global::Java.Lang.Object.GetObject<global::Zebra.Graphics.IZebraImageI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Width;
        }
#pragma warning restore 0169
        /// <summary>
        /// Per-instance ID for getWidth, resolved against this object's class on the first read.
        /// </summary>
        IntPtr id_getWidth;
        public unsafe int Width {
            get {
                if (id_getWidth == IntPtr.Zero)
                    id_getWidth = JNIEnv.GetMethodID (class_ref, "getWidth", "()I");
                // Calls getWidth on the wrapped Java object and returns the int unchanged.
                return JNIEnv.CallIntMethod (Handle, id_getWidth);
            }
        }
    }
}
