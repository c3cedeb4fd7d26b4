/*
 * Exposes a Java enum to C# over JNI. Each static property reads or writes one enum constant
 * through a Java static field, and each method calls the Java method of the same name and wraps
 * its result as a managed object. Field IDs and method IDs are looked up by name and signature the
 * first time they are needed, then kept in static fields so later calls skip the lookup. Every
 * lookup and call goes through class_ref, which resolves the Java class into java_class_handle on
 * first use. Any member can be used first.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal
{
    [Register("com/zebra/sdk/printer/discovery/internal/PrinterInterface", DoNotGenerateAcw = true)]
    public sealed class PrinterInterface : Java.Lang.Enum
    {
        /// <summary>
        /// JNI type descriptor for every constant field, since each constant has the enum's own
        /// type; GetStaticValue and SetStaticValue pass it along with the field name.
        /// </summary>
        const string FieldSignature = "Lcom/zebra/sdk/printer/discovery/internal/PrinterInterface;";

        /// <summary>
        /// Cached static field IDs, one per constant; IntPtr.Zero means that constant's field has
        /// not been looked up yet.
        /// </summary>
        static IntPtr BATTERY_jfieldId;
        static IntPtr BLUETOOTH_jfieldId;
        static IntPtr EXTERNAL_WIRED_jfieldId;
        static IntPtr INTERNAL_WIRED_jfieldId;
        static IntPtr PARALLEL_jfieldId;
        static IntPtr SD_CARD_jfieldId;
        static IntPtr SERIAL_jfieldId;
        static IntPtr UNKNOWN_jfieldId;
        static IntPtr USB_jfieldId;
        static IntPtr WIRELESS_jfieldId;

        /// <summary>
        /// Filled by class_ref the first time the Java class is resolved.
        /// </summary>
        internal static IntPtr java_class_handle;

        /// <summary>
        /// Cached method IDs, each filled by its matching *_methodHandler property.
        /// </summary>
        static IntPtr id_bitFieldValue;
        static IntPtr id_getEnumSetFromBitmask_I;
        static IntPtr id_intToEnum_I;
        static IntPtr id_valueOf_Ljava_lang_String_;
        static IntPtr id_values;

        [Register("BATTERY")]
        public static PrinterInterface Battery
        {
            get { return GetStaticValue(ref BATTERY_jfieldId, "BATTERY"); }
            // The setter writes the Java static field, so every later getter call returns the new
            // value rather than the original constant.
            set { SetStaticValue(ref BATTERY_jfieldId, "BATTERY", value); }
        }

        [Register("BLUETOOTH")]
        public static PrinterInterface Bluetooth
        {
            get { return GetStaticValue(ref BLUETOOTH_jfieldId, "BLUETOOTH"); }
            set { SetStaticValue(ref BLUETOOTH_jfieldId, "BLUETOOTH", value); }
        }

        [Register("EXTERNAL_WIRED")]
        public static PrinterInterface ExternalWired
        {
            get { return GetStaticValue(ref EXTERNAL_WIRED_jfieldId, "EXTERNAL_WIRED"); }
            set { SetStaticValue(ref EXTERNAL_WIRED_jfieldId, "EXTERNAL_WIRED", value); }
        }

        [Register("INTERNAL_WIRED")]
        public static PrinterInterface InternalWired
        {
            get { return GetStaticValue(ref INTERNAL_WIRED_jfieldId, "INTERNAL_WIRED"); }
            set { SetStaticValue(ref INTERNAL_WIRED_jfieldId, "INTERNAL_WIRED", value); }
        }

        [Register("PARALLEL")]
        public static PrinterInterface Parallel
        {
            get { return GetStaticValue(ref PARALLEL_jfieldId, "PARALLEL"); }
            set { SetStaticValue(ref PARALLEL_jfieldId, "PARALLEL", value); }
        }

        [Register("SD_CARD")]
        public static PrinterInterface SdCard
        {
            get { return GetStaticValue(ref SD_CARD_jfieldId, "SD_CARD"); }
            set { SetStaticValue(ref SD_CARD_jfieldId, "SD_CARD", value); }
        }

        [Register("SERIAL")]
        public static PrinterInterface Serial
        {
            get { return GetStaticValue(ref SERIAL_jfieldId, "SERIAL"); }
            set { SetStaticValue(ref SERIAL_jfieldId, "SERIAL", value); }
        }

        [Register("UNKNOWN")]
        public static PrinterInterface Unknown
        {
            get { return GetStaticValue(ref UNKNOWN_jfieldId, "UNKNOWN"); }
            set { SetStaticValue(ref UNKNOWN_jfieldId, "UNKNOWN", value); }
        }

        [Register("USB")]
        public static PrinterInterface Usb
        {
            get { return GetStaticValue(ref USB_jfieldId, "USB"); }
            set { SetStaticValue(ref USB_jfieldId, "USB", value); }
        }

        [Register("WIRELESS")]
        public static PrinterInterface Wireless
        {
            get { return GetStaticValue(ref WIRELESS_jfieldId, "WIRELESS"); }
            set { SetStaticValue(ref WIRELESS_jfieldId, "WIRELESS", value); }
        }

        /// <summary>
        /// FindClass with a ref argument returns java_class_handle when it is already set, and
        /// otherwise finds the class and stores it there.
        /// </summary>
        internal static IntPtr class_ref =>
            JNIEnv.FindClass("com/zebra/sdk/printer/discovery/internal/PrinterInterface", ref java_class_handle);

        /// <summary>
        /// Both overrides tell the Java.Lang.Object base which Java class and managed type this
        /// wrapper stands for.
        /// </summary>
        protected override IntPtr ThresholdClass => class_ref;

        protected override Type ThresholdType => typeof(PrinterInterface);

        /// <summary>
        /// Wraps an existing Java reference; transfer says whether the wrapper takes over that
        /// reference.
        /// </summary>
        internal PrinterInterface(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The field ID is looked up only while fieldId is IntPtr.Zero. Because fieldId is passed
        /// by ref, the ID is stored in the caller's own static field: the first Battery read fills
        /// BATTERY_jfieldId, and later reads go straight to GetStaticObjectField.
        /// </summary>
        static PrinterInterface GetStaticValue(ref IntPtr fieldId, string name)
        {
            if (fieldId == IntPtr.Zero)
                fieldId = JNIEnv.GetStaticFieldID(class_ref, name, FieldSignature);
            IntPtr handle = JNIEnv.GetStaticObjectField(class_ref, fieldId);
            // TransferLocalRef hands the local reference to GetObject, which releases it after
            // wrapping, so no DeleteLocalRef is needed here.
            return GetObject<PrinterInterface>(handle, JniHandleOwnership.TransferLocalRef);
        }

        static void SetStaticValue(ref IntPtr fieldId, string name, PrinterInterface value)
        {
            if (fieldId == IntPtr.Zero)
                fieldId = JNIEnv.GetStaticFieldID(class_ref, name, FieldSignature);
            // ToLocalJniHandle creates a local reference that this method owns, so it is deleted
            // right after the store. The Java static field keeps the object reachable on its own.
            IntPtr handle = JNIEnv.ToLocalJniHandle(value);
            JNIEnv.SetStaticField(class_ref, fieldId, handle);
            JNIEnv.DeleteLocalRef(handle);
        }

        /// <summary>
        /// Uses the same cache pattern as the field IDs: look up once, then return the stored ID.
        /// bitFieldValue is an instance method, so this uses GetMethodID and not GetStaticMethodID.
        /// </summary>
        static IntPtr Id_BitFieldValue_methodHandler =>
            id_bitFieldValue != IntPtr.Zero
                ? id_bitFieldValue
                : (id_bitFieldValue = JNIEnv.GetMethodID(class_ref, "bitFieldValue", "()I"));

        static IntPtr Id_getEnumSetFromBitmask_I_methodHandler =>
            id_getEnumSetFromBitmask_I != IntPtr.Zero
                ? id_getEnumSetFromBitmask_I
                : (id_getEnumSetFromBitmask_I = JNIEnv.GetStaticMethodID(class_ref, "getEnumSetFromBitmask", "(I)Ljava/util/Set;"));

        static IntPtr Id_intToEnum_I_methodHandler =>
            id_intToEnum_I != IntPtr.Zero
                ? id_intToEnum_I
                : (id_intToEnum_I = JNIEnv.GetStaticMethodID(class_ref, "intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/PrinterInterface;"));

        static IntPtr Id_valueOf_Ljava_lang_String_methodHandler =>
            id_valueOf_Ljava_lang_String_ != IntPtr.Zero
                ? id_valueOf_Ljava_lang_String_
                : (id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/PrinterInterface;"));

        static IntPtr Id_values_methodHandler =>
            id_values != IntPtr.Zero
                ? id_values
                : (id_values = JNIEnv.GetStaticMethodID(class_ref, "values", "()[Lcom/zebra/sdk/printer/discovery/internal/PrinterInterface;"));

        /// <summary>
        /// Calls bitFieldValue on this constant's Java object through Handle and returns the int
        /// unchanged.
        /// </summary>
        [Register("bitFieldValue", "()I", "")]
        public int BitFieldValue() =>
            JNIEnv.CallIntMethod(Handle, Id_BitFieldValue_methodHandler);

        /// <summary>
        /// Passes p0 as a JNI int and wraps the returned java.util.Set as a managed collection,
        /// which takes over the local reference.
        /// </summary>
        [Register("getEnumSetFromBitmask", "(I)Ljava/util/Set;", "")]
        public static ICollection<PrinterInterface> GetEnumSetFromBitmask(int p0) => 
            JavaSet<PrinterInterface>.FromJniHandle(JNIEnv.CallStaticObjectMethod(class_ref, Id_getEnumSetFromBitmask_I_methodHandler, new JValue(p0)), JniHandleOwnership.TransferLocalRef);
        
        /// <summary>
        /// The Java method decides which constant an int maps to. A null Java result comes back as
        /// null.
        /// </summary>
        [Register("intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/PrinterInterface;", "")]
        public static PrinterInterface IntToEnum(int p0) => 
            GetObject<PrinterInterface>(JNIEnv.CallStaticObjectMethod(class_ref, Id_intToEnum_I_methodHandler, new JValue(p0)), JniHandleOwnership.TransferLocalRef);
        
        [Register("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/PrinterInterface;", "")]
        public static PrinterInterface ValueOf(string p0) {
            // The Java string is a local reference owned here, so it is deleted after the call.
            // The result has already been wrapped by then, so deleting tmp does not affect it.
            IntPtr tmp = JNIEnv.NewString(p0);
            var     ret = GetObject<PrinterInterface>(JNIEnv.CallStaticObjectMethod(class_ref, Id_valueOf_Ljava_lang_String_methodHandler, new JValue(tmp)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef(tmp);
            return ret;
        }

        [Register("values", "()[Lcom/zebra/sdk/printer/discovery/internal/PrinterInterface;", "")]
        public static PrinterInterface[] Values() => 
            (PrinterInterface[])JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod(class_ref, Id_values_methodHandler), JniHandleOwnership.TransferLocalRef, typeof(PrinterInterface));
        
    }
}
