/*
 * Wraps the Java PrinterMediaType enum for C# in the same way as PrinterInterface. Static
 * properties read or write the three constants through static field IDs that are cached after
 * first use, and the methods call Java's intToEnum, value, valueOf and values through method IDs
 * that are cached the same way. class_ref resolves the Java class into java_class_handle once, and
 * every field and method lookup goes through it.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal
{
    [Register("com/zebra/sdk/printer/discovery/internal/PrinterMediaType", DoNotGenerateAcw = true)]
    public sealed class PrinterMediaType : Java.Lang.Enum
    {
        /// <summary>
        /// Descriptor for every constant field, since all three constants share the enum type.
        /// </summary>
        const string FieldSignature = "Lcom/zebra/sdk/printer/discovery/internal/PrinterMediaType;";

        /// <summary>
        /// One field ID per constant; each stays IntPtr.Zero until the first get or set of that
        /// constant.
        /// </summary>
        static IntPtr BLACK_MARK_jfieldId;
        static IntPtr CONTINUOUS_jfieldId;
        static IntPtr GAP_jfieldId;

        internal static IntPtr java_class_handle;

        /// <summary>
        /// Method IDs, each filled by its matching *_methodHandler property.
        /// </summary>
        static IntPtr id_intToEnum_I;
        static IntPtr id_value;
        static IntPtr id_valueOf_Ljava_lang_String_;
        static IntPtr id_values;

        [Register("BLACK_MARK")]
        public static PrinterMediaType BlackMark
        {
            get { return GetStaticValue(ref BLACK_MARK_jfieldId, "BLACK_MARK"); }
            set { SetStaticValue(ref BLACK_MARK_jfieldId, "BLACK_MARK", value); }
        }

        [Register("CONTINUOUS")]
        public static PrinterMediaType Continuous
        {
            get { return GetStaticValue(ref CONTINUOUS_jfieldId, "CONTINUOUS"); }
            set { SetStaticValue(ref CONTINUOUS_jfieldId, "CONTINUOUS", value); }
        }

        [Register("GAP")]
        public static PrinterMediaType Gap
        {
            get { return GetStaticValue(ref GAP_jfieldId, "GAP"); }
            set { SetStaticValue(ref GAP_jfieldId, "GAP", value); }
        }

        /// <summary>
        /// Returns java_class_handle once it is set; on first use FindClass finds the class and
        /// stores it there.
        /// </summary>
        internal static IntPtr class_ref =>
            JNIEnv.FindClass("com/zebra/sdk/printer/discovery/internal/PrinterMediaType", ref java_class_handle);

        protected override IntPtr ThresholdClass => class_ref;

        protected override Type ThresholdType => typeof(PrinterMediaType);

        internal PrinterMediaType(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Because fieldId is passed by ref, the first read of Gap stores the ID in GAP_jfieldId,
        /// and later reads skip GetStaticFieldID.
        /// </summary>
        static PrinterMediaType GetStaticValue(ref IntPtr fieldId, string name)
        {
            if (fieldId == IntPtr.Zero)
                fieldId = JNIEnv.GetStaticFieldID(class_ref, name, FieldSignature);
            IntPtr handle = JNIEnv.GetStaticObjectField(class_ref, fieldId);
            // TransferLocalRef lets GetObject release the local reference returned by
            // GetStaticObjectField.
            return GetObject<PrinterMediaType>(handle, JniHandleOwnership.TransferLocalRef);
        }

        static void SetStaticValue(ref IntPtr fieldId, string name, PrinterMediaType value)
        {
            if (fieldId == IntPtr.Zero)
                fieldId = JNIEnv.GetStaticFieldID(class_ref, name, FieldSignature);
            // The local handle for value is deleted after SetStaticField; the static field keeps
            // the object reachable on the Java side.
            IntPtr handle = JNIEnv.ToLocalJniHandle(value);
            JNIEnv.SetStaticField(class_ref, fieldId, handle);
            JNIEnv.DeleteLocalRef(handle);
        }

        static IntPtr Id_intToEnum_I_methodHandler =>
            id_intToEnum_I != IntPtr.Zero
                ? id_intToEnum_I
                : (id_intToEnum_I = JNIEnv.GetStaticMethodID(class_ref, "intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/PrinterMediaType;"));

        /// <summary>
        /// value is an instance method, so this uses GetMethodID, while the other three IDs belong
        /// to static methods.
        /// </summary>
        static IntPtr Id_value_methodHandler =>
            id_value != IntPtr.Zero
                ? id_value
                : (id_value = JNIEnv.GetMethodID(class_ref, "value", "()I"));

        static IntPtr Id_valueOf_Ljava_lang_String_methodHandler =>
            id_valueOf_Ljava_lang_String_ != IntPtr.Zero
                ? id_valueOf_Ljava_lang_String_
                : (id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/PrinterMediaType;"));

        static IntPtr Id_values_methodHandler =>
            id_values != IntPtr.Zero
                ? id_values
                : (id_values = JNIEnv.GetStaticMethodID(class_ref, "values", "()[Lcom/zebra/sdk/printer/discovery/internal/PrinterMediaType;"));

        [Register("intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/PrinterMediaType;", "")]
        public static PrinterMediaType IntToEnum(int p0) =>
            GetObject<PrinterMediaType>(JNIEnv.CallStaticObjectMethod(class_ref, Id_intToEnum_I_methodHandler, new JValue(p0)), JniHandleOwnership.TransferLocalRef);

        [Register("value", "()I", "")]
        public int Value() => JNIEnv.CallIntMethod (Handle, Id_value_methodHandler);

        [Register("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/PrinterMediaType;", "")]
        public static PrinterMediaType ValueOf(string p0) {
            // tmp is owned here and deleted after the call; ret has already been wrapped by then,
            // so it stays valid.
            IntPtr tmp = JNIEnv.NewString(p0);
            var     ret = GetObject<PrinterMediaType>(JNIEnv.CallStaticObjectMethod(class_ref, Id_valueOf_Ljava_lang_String_methodHandler, new JValue(tmp)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef(tmp);
            return ret;
        }

        [Register("values", "()[Lcom/zebra/sdk/printer/discovery/internal/PrinterMediaType;", "")]
        public static PrinterMediaType[] Values() => 
            (PrinterMediaType[])JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod(class_ref, Id_values_methodHandler), JniHandleOwnership.TransferLocalRef, typeof(PrinterMediaType));
    }
}
