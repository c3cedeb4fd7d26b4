/*
 * Wraps a Java object that implements com.zebra.sdk.printer.ZebraPrinter so managed code can use
 * it through IZebraPrinter. Construction first checks the handle against the interface's class,
 * then keeps a global reference to the object's concrete class. Every member resolves its Java
 * method against that class, and Dispose releases the reference before handing over to the base
 * Dispose. Managed arguments become JNI values in a stack buffer, and Java results are turned into
 * managed objects, arrays or lists. Non-null string arrays passed in have Java's array contents
 * copied back into them after the call.
 */
using System;

using Android.Runtime;

namespace Zebra.Printer
{
    /// <summary>
    /// Managed wrapper around an existing Java object that implements the Java interface
    /// com/zebra/sdk/printer/ZebraPrinter, as ZebraPrinterFactory.getInstance gives it. It forwards
    /// the interface's members to the Java object as IZebraPrinterLinkOsInvoker does: a method ID
    /// looked up on the object's own class on first use and cached, the arguments turned into JNI
    /// references, the call made through the wrapped handle, and the local references it created
    /// deleted.
    /// </summary>
    [Register("com/zebra/sdk/printer/ZebraPrinter", DoNotGenerateAcw=true)]
    internal class IZebraPrinterInvoker : global::Java.Lang.Object, IZebraPrinter
    {
        /// <summary>
        /// Resolved once, when the type is first used, and read only by Validate; because it is the
        /// interface's class, any Java class that implements ZebraPrinter passes the check.
        /// </summary>
        static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/ZebraPrinter");
        /// <summary>
        /// Global reference to the wrapped object's own runtime class, set in the constructor and
        /// released in Dispose. Every GetMethodID call below uses it, so method IDs come from the
        /// concrete class rather than from the interface.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Returns the managed wrapper for handle, reusing one already registered for that Java
        /// object; transfer says whether the passed reference is taken over and released.
        /// </summary>
        public static Zebra.Printer.IZebraPrinter GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<Zebra.Printer.IZebraPrinter> (handle, transfer);
        }

        /// <summary>
        /// Used as the argument to the base constructor, so a handle of the wrong class throws
        /// before the base stores it.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            // On a mismatch, the message names the instance's actual Java class as {0} and the
            // expected interface as {1}.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.ZebraPrinter"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // The delete runs only while the field holds a reference. Zeroing the field afterwards
            // makes a second Dispose skip the delete, so this code never deletes the global
            // reference twice.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            // The base call comes last, after the class reference this wrapper owns has been
            // released.
            base.Dispose (disposing);
        }

        /// <summary>
        /// Validate runs first; the body can then read Handle, which the base constructor has set,
        /// to find the object's class.
        /// </summary>
        public IZebraPrinterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference, which stays valid only until the current
            // JNI frame ends.
            IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            // Promoted to a global reference so the class stays usable for method lookups in later
            // calls, on any thread.
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            // The local reference is no longer needed once the global one exists; deleting it
            // frees its slot in the local reference table.
            JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// The Java.Lang.Object base reads ThresholdClass and ThresholdType to learn which Java
        /// class and managed type this wrapper stands for; here the class is the object's own
        /// runtime class, not a fixed one.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return this.class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (IZebraPrinterInvoker); }
        }

        /// <summary>
        /// Each method ID field starts at zero and is filled on the member's first call. The fields
        /// belong to the instance, so every new wrapper looks its IDs up again.
        /// </summary>
        IntPtr id_getConnection;
        IntPtr id_setConnection_Lcom_zebra_sdk_comm_Connection_;
        public unsafe global::Zebra.Communications.IConnection Connection {
            get {
                // The lookup is by name and signature; both strings must match the Java method
                // exactly, or GetMethodID fails.
                if (id_getConnection == IntPtr.Zero)
                    id_getConnection = JNIEnv.GetMethodID (class_ref, "getConnection", "()Lcom/zebra/sdk/comm/Connection;");
                // CallObjectMethod returns a local reference, and TransferLocalRef lets GetObject
                // take it over and release it. So no DeleteLocalRef follows here, unlike for the
                // strings created elsewhere.
                return global::Java.Lang.Object.GetObject<Zebra.Communications.IConnection> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getConnection), JniHandleOwnership.TransferLocalRef);
            }
            set {
                // The setter caches its own method ID, separate from the getter's, because
                // setConnection is a different Java method.
                if (id_setConnection_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
                    id_setConnection_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetMethodID (class_ref, "setConnection", "(Lcom/zebra/sdk/comm/Connection;)V");
                // One JValue slot per Java parameter, allocated on the stack and valid only for
                // this call, which needs the unsafe context these members declare.
                JValue* __args = stackalloc JValue [1];
                // A Java object argument goes by the handle its wrapper already holds, so no local
                // reference is created and none is deleted after the call.
                __args [0] = new JValue (value);
                JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setConnection_Lcom_zebra_sdk_comm_Connection_, __args);
            }
        }

        IntPtr id_getCurrentStatus;
        public unsafe global::Zebra.Printer.PrinterStatus CurrentStatus {
            get {
                if (id_getCurrentStatus == IntPtr.Zero)
                    id_getCurrentStatus = JNIEnv.GetMethodID (class_ref, "getCurrentStatus", "()Lcom/zebra/sdk/printer/PrinterStatus;");
                // Each read calls Java again; only the method ID is cached, not the status.
                return global::Java.Lang.Object.GetObject<Zebra.Printer.PrinterStatus> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getCurrentStatus), JniHandleOwnership.TransferLocalRef);
            }
        }

        IntPtr id_getPrinterControlLanguage;
        public unsafe global::Zebra.Printer.PrinterLanguage PrinterControlLanguage {
            get {
                if (id_getPrinterControlLanguage == IntPtr.Zero)
                    id_getPrinterControlLanguage = JNIEnv.GetMethodID (class_ref, "getPrinterControlLanguage", "()Lcom/zebra/sdk/printer/PrinterLanguage;");
                // Same shape as CurrentStatus, wrapping the returned PrinterLanguage reference.
                return global::Java.Lang.Object.GetObject<Zebra.Printer.PrinterLanguage> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getPrinterControlLanguage), JniHandleOwnership.TransferLocalRef);
            }
        }

        IntPtr id_retrieveFileNames;
        public unsafe string[] RetrieveFileNames ()
        {
            if (id_retrieveFileNames == IntPtr.Zero)
                id_retrieveFileNames = JNIEnv.GetMethodID (class_ref, "retrieveFileNames", "()[Ljava/lang/String;");
            // GetArray converts the returned Java String[] into a managed string[] and, with
            // TransferLocalRef, releases the array's local reference.
            return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_retrieveFileNames), JniHandleOwnership.TransferLocalRef, typeof (string));
        }

        IntPtr id_retrieveFileNames_arrayLjava_lang_String_;
        public unsafe string[] RetrieveFileNames (string[] extensions)
        {
            if (id_retrieveFileNames_arrayLjava_lang_String_ == IntPtr.Zero)
                id_retrieveFileNames_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "retrieveFileNames", "([Ljava/lang/String;)[Ljava/lang/String;");
            // NewArray builds a Java String[] from extensions as a local reference, kept alive
            // until after the call so Java can read it.
            IntPtr native_extensions = JNIEnv.NewArray (extensions);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_extensions);
            // The result is converted before any cleanup, while native_extensions is still valid.
            string[] __ret = (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_retrieveFileNames_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (string));
            // This runs only for a non-null extensions. CopyArray writes the Java array's contents
            // back into extensions, so a change the Java method made to its argument reaches the
            // caller. It must come before DeleteLocalRef, after which the Java array can no longer
            // be read. For a null extensions, both steps are skipped.
            if (extensions != null) {
                JNIEnv.CopyArray (native_extensions, extensions);
                JNIEnv.DeleteLocalRef (native_extensions);
            }
            return __ret;
        }

        IntPtr id_retrieveObjectsProperties;
        public unsafe global::System.Collections.Generic.IList<global::Zebra.Printer.PrinterObjectProperties> RetrieveObjectsProperties ()
        {
            if (id_retrieveObjectsProperties == IntPtr.Zero)
                id_retrieveObjectsProperties = JNIEnv.GetMethodID (class_ref, "retrieveObjectsProperties", "()Ljava/util/List;");
            // FromJniHandle wraps the returned java.util.List as an IList of
            // PrinterObjectProperties and takes over its local reference.
            return Android.Runtime.JavaList<global::Zebra.Printer.PrinterObjectProperties>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_retrieveObjectsProperties), JniHandleOwnership.TransferLocalRef);
        }

        IntPtr id_sendFileContents_Ljava_lang_String_;
        public unsafe void SendFileContents (string filePath)
        {
            if (id_sendFileContents_Ljava_lang_String_ == IntPtr.Zero)
                id_sendFileContents_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendFileContents", "(Ljava/lang/String;)V");
            // NewString makes a Java string from filePath as a local reference; this method owns
            // it and deletes it right after the call.
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_filePath);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sendFileContents_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_filePath);
        }

        IntPtr id_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_;
        public unsafe void SendFileContents (string filePath, global::Zebra.Device.IProgressMonitor handler)
        {
            if (id_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_ == IntPtr.Zero)
                id_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_ = JNIEnv.GetMethodID (class_ref, "sendFileContents", "(Ljava/lang/String;Lcom/zebra/sdk/device/ProgressMonitor;)V");
            IntPtr native_filePath = JNIEnv.NewString (filePath);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_filePath);
            // handler goes by its existing handle, so only native_filePath is deleted afterwards.
            __args [1] = new JValue (handler);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sendFileContents_Ljava_lang_String_Lcom_zebra_sdk_device_ProgressMonitor_, __args);
            JNIEnv.DeleteLocalRef (native_filePath);
        }

        IntPtr id_getVariableFields_Ljava_lang_String_;
        public unsafe global::Zebra.Printer.FieldDescriptionData[] GetVariableFields (string formatString)
        {
            if (id_getVariableFields_Ljava_lang_String_ == IntPtr.Zero)
                id_getVariableFields_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getVariableFields", "(Ljava/lang/String;)[Lcom/zebra/sdk/printer/FieldDescriptionData;");
            IntPtr native_formatString = JNIEnv.NewString (formatString);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_formatString);
            // The returned Java FieldDescriptionData[] becomes a managed array of wrappers before
            // native_formatString is deleted. The result is held in __ret so the cleanup can run
            // before the method returns.
            global::Zebra.Printer.FieldDescriptionData[] __ret = (global::Zebra.Printer.FieldDescriptionData[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getVariableFields_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (global::Zebra.Printer.FieldDescriptionData));
            JNIEnv.DeleteLocalRef (native_formatString);
            return __ret;
        }

        IntPtr id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_;
        public unsafe void PrintStoredFormat (string formatPathOnPrinter, string[] vars)
        {
            if (id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
                id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printStoredFormat", "(Ljava/lang/String;[Ljava/lang/String;)V");
            IntPtr native_formatPathOnPrinter = JNIEnv.NewString (formatPathOnPrinter);
            // vars gets the same round trip as extensions in RetrieveFileNames(string[]): a new
            // local Java String[] for the call, with its contents copied back into vars when vars
            // is non-null.
            IntPtr native_vars = JNIEnv.NewArray (vars);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_formatPathOnPrinter);
            __args [1] = new JValue (native_vars);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_, __args);
            // The format path is released first, independent of vars; the array's release sits
            // inside the null check below.
            JNIEnv.DeleteLocalRef (native_formatPathOnPrinter);
            if (vars != null) {
                JNIEnv.CopyArray (native_vars, vars);
                JNIEnv.DeleteLocalRef (native_vars);
            }
        }

        IntPtr id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_;
        public unsafe void PrintStoredFormat (string formatPathOnPrinter, string[] vars, string encoding)
        {
            if (id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printStoredFormat", "(Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_formatPathOnPrinter = JNIEnv.NewString (formatPathOnPrinter);
            IntPtr native_vars = JNIEnv.NewArray (vars);
            // Three local references are made here. encoding is released last and outside the vars
            // check, so it is deleted even when vars is null.
            IntPtr native_encoding = JNIEnv.NewString (encoding);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_formatPathOnPrinter);
            __args [1] = new JValue (native_vars);
            __args [2] = new JValue (native_encoding);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormat_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_formatPathOnPrinter);
            if (vars != null) {
                JNIEnv.CopyArray (native_vars, vars);
                JNIEnv.DeleteLocalRef (native_vars);
            }
            JNIEnv.DeleteLocalRef (native_encoding);
        }

        IntPtr id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_;
        public unsafe void PrintStoredFormat (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1)
        {
            if (id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
                id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "printStoredFormat", "(Ljava/lang/String;Ljava/util/Map;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // ToLocalJniHandle gives a local reference to a java.util.Map for p1, which is
            // released after the call alongside native_p0.
            IntPtr native_p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p1);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (native_p1);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
        }

        IntPtr id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_;
        public unsafe void PrintStoredFormat (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1, string p2)
        {
            if (id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ == IntPtr.Zero)
                id_printStoredFormat_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printStoredFormat", "(Ljava/lang/String;Ljava/util/Map;Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p1);
            // Works like the two-argument form, with p2 sent as a third Java string; all three
            // local references are released after the call.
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

        IntPtr id_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_;
        public unsafe void RetrieveFormatFromPrinter (global::System.IO.Stream formatData, string formatPathOnPrinter)
        {
            if (id_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ == IntPtr.Zero)
                id_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "retrieveFormatFromPrinter", "(Ljava/io/OutputStream;Ljava/lang/String;)V");
            // OutputStreamAdapter presents formatData to Java as a java.io.OutputStream, so what
            // the Java method writes lands in formatData. Only the adapter's local reference is
            // deleted afterwards.
            IntPtr native_formatData = Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (formatData);
            IntPtr native_formatPathOnPrinter = JNIEnv.NewString (formatPathOnPrinter);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_formatData);
            __args [1] = new JValue (native_formatPathOnPrinter);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_retrieveFormatFromPrinter_Ljava_io_OutputStream_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_formatData);
            JNIEnv.DeleteLocalRef (native_formatPathOnPrinter);
        }

        IntPtr id_retrieveFormatFromPrinter_Ljava_lang_String_;
        public unsafe byte[] RetrieveFormatFromPrinter (string formatPathOnPrinter)
        {
            if (id_retrieveFormatFromPrinter_Ljava_lang_String_ == IntPtr.Zero)
                id_retrieveFormatFromPrinter_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "retrieveFormatFromPrinter", "(Ljava/lang/String;)[B");
            IntPtr native_formatPathOnPrinter = JNIEnv.NewString (formatPathOnPrinter);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_formatPathOnPrinter);
            // The Java byte[] result ([B in the signature) becomes a managed byte[], and its local
            // reference is released.
            byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_retrieveFormatFromPrinter_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
            JNIEnv.DeleteLocalRef (native_formatPathOnPrinter);
            return __ret;
        }

        IntPtr id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ;
        public unsafe void PrintImage (global::Zebra.Graphics.IZebraImageI image, int x, int y, int width, int height, bool insideFormat)
        {
            if (id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ == IntPtr.Zero)
                id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ = JNIEnv.GetMethodID (class_ref, "printImage", "(Lcom/zebra/sdk/graphics/ZebraImageI;IIIIZ)V");
            // The slots follow the signature (Lcom/zebra/sdk/graphics/ZebraImageI;IIIIZ)V: slot 0
            // is image, slots 1 to 4 are the ints x, y, width and height, and slot 5 is the
            // boolean. A swap among the four int slots would not be caught, since all four share
            // type I.
            JValue* __args = stackalloc JValue [6];
            __args [0] = new JValue (image);
            __args [1] = new JValue (x);
            __args [2] = new JValue (y);
            __args [3] = new JValue (width);
            __args [4] = new JValue (height);
            // new JValue(bool) carries insideFormat as a JNI boolean, the Z at the end of the
            // signature.
            __args [5] = new JValue (insideFormat);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ, __args);
        }

        IntPtr id_printImage_Ljava_lang_String_II;
        public unsafe void PrintImage (string imageFilePath, int x, int y)
        {
            if (id_printImage_Ljava_lang_String_II == IntPtr.Zero)
                id_printImage_Ljava_lang_String_II = JNIEnv.GetMethodID (class_ref, "printImage", "(Ljava/lang/String;II)V");
            // (Ljava/lang/String;II)V takes one local string, then x and y as ints; only the
            // string is deleted after the call.
            IntPtr native_imageFilePath = JNIEnv.NewString (imageFilePath);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_imageFilePath);
            __args [1] = new JValue (x);
            __args [2] = new JValue (y);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printImage_Ljava_lang_String_II, __args);
            JNIEnv.DeleteLocalRef (native_imageFilePath);
        }

        IntPtr id_printImage_Ljava_lang_String_IIIIZ;
        public unsafe void PrintImage (string imageFilePath, int x, int y, int width, int height, bool insideFormat)
        {
            if (id_printImage_Ljava_lang_String_IIIIZ == IntPtr.Zero)
                id_printImage_Ljava_lang_String_IIIIZ = JNIEnv.GetMethodID (class_ref, "printImage", "(Ljava/lang/String;IIIIZ)V");
            // Same six slots as the image-object overload, with the path as a local string in slot
            // 0 instead of an object handle.
            IntPtr native_imageFilePath = JNIEnv.NewString (imageFilePath);
            JValue* __args = stackalloc JValue [6];
            __args [0] = new JValue (native_imageFilePath);
            __args [1] = new JValue (x);
            __args [2] = new JValue (y);
            __args [3] = new JValue (width);
            __args [4] = new JValue (height);
            __args [5] = new JValue (insideFormat);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printImage_Ljava_lang_String_IIIIZ, __args);
            // Only the string created above needs releasing; ints and booleans are passed by
            // value.
            JNIEnv.DeleteLocalRef (native_imageFilePath);
        }

        IntPtr id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II;
        public unsafe void StoreImage (string deviceDriveAndFileName, global::Zebra.Graphics.IZebraImageI image, int width, int height)
        {
            if (id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II == IntPtr.Zero)
                id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II = JNIEnv.GetMethodID (class_ref, "storeImage", "(Ljava/lang/String;Lcom/zebra/sdk/graphics/ZebraImageI;II)V");
            // Only the name string is created here; image goes by its existing handle, and width
            // and height go by value.
            IntPtr native_deviceDriveAndFileName = JNIEnv.NewString (deviceDriveAndFileName);
            JValue* __args = stackalloc JValue [4];
            __args [0] = new JValue (native_deviceDriveAndFileName);
            __args [1] = new JValue (image);
            __args [2] = new JValue (width);
            __args [3] = new JValue (height);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II, __args);
            JNIEnv.DeleteLocalRef (native_deviceDriveAndFileName);
        }

        IntPtr id_storeImage_Ljava_lang_String_Ljava_lang_String_II;
        public unsafe void StoreImage (string deviceDriveAndFileName, string imageFullPath, int width, int height)
        {
            if (id_storeImage_Ljava_lang_String_Ljava_lang_String_II == IntPtr.Zero)
                id_storeImage_Ljava_lang_String_Ljava_lang_String_II = JNIEnv.GetMethodID (class_ref, "storeImage", "(Ljava/lang/String;Ljava/lang/String;II)V");
            IntPtr native_deviceDriveAndFileName = JNIEnv.NewString (deviceDriveAndFileName);
            // Both path strings are created as local references, in slot order, and both are
            // deleted after the call.
            IntPtr native_imageFullPath = JNIEnv.NewString (imageFullPath);
            JValue* __args = stackalloc JValue [4];
            __args [0] = new JValue (native_deviceDriveAndFileName);
            __args [1] = new JValue (native_imageFullPath);
            __args [2] = new JValue (width);
            __args [3] = new JValue (height);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_storeImage_Ljava_lang_String_Ljava_lang_String_II, __args);
            JNIEnv.DeleteLocalRef (native_deviceDriveAndFileName);
            JNIEnv.DeleteLocalRef (native_imageFullPath);
        }

        /// <summary>
        /// Parameterless methods use the CallVoidMethod overload with no argument buffer and create
        /// no references, so nothing needs releasing. PrintConfigurationLabel, Reset and
        /// RestoreDefaults below follow the same shape.
        /// </summary>
        IntPtr id_calibrate;
        public unsafe void Calibrate ()
        {
            if (id_calibrate == IntPtr.Zero)
                id_calibrate = JNIEnv.GetMethodID (class_ref, "calibrate", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_calibrate);
        }

        IntPtr id_printConfigurationLabel;
        public unsafe void PrintConfigurationLabel ()
        {
            if (id_printConfigurationLabel == IntPtr.Zero)
                id_printConfigurationLabel = JNIEnv.GetMethodID (class_ref, "printConfigurationLabel", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_printConfigurationLabel);
        }

        IntPtr id_reset;
        public unsafe void Reset ()
        {
            if (id_reset == IntPtr.Zero)
                id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_reset);
        }

        IntPtr id_restoreDefaults;
        public unsafe void RestoreDefaults ()
        {
            if (id_restoreDefaults == IntPtr.Zero)
                id_restoreDefaults = JNIEnv.GetMethodID (class_ref, "restoreDefaults", "()V");
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_restoreDefaults);
        }

        IntPtr id_sendCommand_Ljava_lang_String_;
        public unsafe void SendCommand (string p0)
        {
            if (id_sendCommand_Ljava_lang_String_ == IntPtr.Zero)
                id_sendCommand_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendCommand", "(Ljava/lang/String;)V");
            // p0 becomes a local Java string for the call and is deleted afterwards; this wrapper
            // does not inspect it.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sendCommand_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
        }

        IntPtr id_sendCommand_Ljava_lang_String_Ljava_lang_String_;
        public unsafe void SendCommand (string p0, string p1)
        {
            if (id_sendCommand_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_sendCommand_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendCommand", "(Ljava/lang/String;Ljava/lang/String;)V");
            // p0 and p1 go as Java strings in signature order, and both are deleted after the
            // call.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (native_p1);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sendCommand_Ljava_lang_String_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
        }
    }
}
