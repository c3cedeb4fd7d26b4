/*
 * Wraps a Java class's static packet-parsing methods and its constructor so C# code can call them
 * through JNI. class_ref looks up the Java class once and caches its handle. Each static wrapper
 * looks up its Java method ID on first use and keeps it in its own static field. The byte-array
 * methods all go through InvokeWithBuffer, which copies the managed array into a Java array, makes
 * the call, copies the array back and frees it. String results pass through CallString.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal
{
    [Register ("com/zebra/sdk/util/internal/PacketParsingUtil", DoNotGenerateAcw = true)]
    public class PacketParsingUtil : Java.Lang.Object
    {
        /// <summary>
        /// Starts as zero and is filled by the first FindClass call through class_ref.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Each of these method IDs stays zero until its wrapper is first called, and then holds
        /// the looked-up ID for later calls.
        /// </summary>
        static IntPtr id_ctor;
        static IntPtr id_byte2int_B;
        static IntPtr id_parseAddress_arrayBII;
        static IntPtr id_parseBoolean_arrayBII;
        static IntPtr id_parseGeneralByte_arrayBII;
        static IntPtr id_parseGeneralString_arrayBII;
        static IntPtr id_parseInteger_arrayBII;

        internal static IntPtr class_ref
        {
            // Passing java_class_handle by ref lets FindClass reuse the cached handle instead of
            // looking up the class each time.
            get { return JNIEnv.FindClass ("com/zebra/sdk/util/internal/PacketParsingUtil", ref java_class_handle); }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof (PacketParsingUtil); }
        }

        /// <summary>
        /// Wraps a Java object that already exists; transfer tells the wrapper whether it now owns
        /// the reference.
        /// </summary>
        protected PacketParsingUtil (IntPtr javaReference, JniHandleOwnership transfer)
            : base (javaReference, transfer)
        {
        }

        [Register (".ctor", "()V", "")]
        public PacketParsingUtil ()
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle set by the base constructor means the Java object already exists, so no
            // second one is created.
            if (Handle != IntPtr.Zero)
                return;

            // A managed subclass builds its Java object from its own type with the "()V"
            // signature, not from this class's cached constructor ID.
            if (GetType () != typeof (PacketParsingUtil)) {
                SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue[0]), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "()V", new JValue[0]);
                return;
            }

            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
            // TransferLocalRef hands the new local reference to this wrapper, which then owns it.
            SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue[0]), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue[0]);
        }

        [Register ("byte2int", "(B)I", "")]
        public static int Byte2int (sbyte p0)
        {
            if (id_byte2int_B == IntPtr.Zero)
                id_byte2int_B = JNIEnv.GetStaticMethodID (class_ref, "byte2int", "(B)I");
            // The sbyte argument matches the Java byte parameter in the "(B)I" signature.
            JValue[] args = { new JValue (p0) };
            return JNIEnv.CallStaticIntMethod (class_ref, id_byte2int_B, args);
        }

        [Register ("parseAddress", "([BII)Ljava/lang/String;", "")]
        public static string ParseAddress (byte[] p0, int p1, int p2)
        {
            // CallString turns the returned Java object reference into a managed string.
            return InvokeWithBuffer (ref id_parseAddress_arrayBII, "parseAddress", "([BII)Ljava/lang/String;", p0, p1, p2, CallString);
        }

        [Register ("parseBoolean", "([BII)Z", "")]
        public static bool ParseBoolean (byte[] p0, int p1, int p2)
        {
            return InvokeWithBuffer (ref id_parseBoolean_arrayBII, "parseBoolean", "([BII)Z", p0, p1, p2, JNIEnv.CallStaticBooleanMethod);
        }

        [Register ("parseGeneralByte", "([BII)Ljava/lang/String;", "")]
        public static string ParseGeneralByte (byte[] p0, int p1, int p2)
        {
            return InvokeWithBuffer (ref id_parseGeneralByte_arrayBII, "parseGeneralByte", "([BII)Ljava/lang/String;", p0, p1, p2, CallString);
        }

        [Register ("parseGeneralString", "([BII)Ljava/lang/String;", "")]
        public static string ParseGeneralString (byte[] p0, int p1, int p2)
        {
            return InvokeWithBuffer (ref id_parseGeneralString_arrayBII, "parseGeneralString", "([BII)Ljava/lang/String;", p0, p1, p2, CallString);
        }

        [Register ("parseInteger", "([BII)I", "")]
        public static int ParseInteger (byte[] p0, int p1, int p2)
        {
            return InvokeWithBuffer (ref id_parseInteger_arrayBII, "parseInteger", "([BII)I", p0, p1, p2, JNIEnv.CallStaticIntMethod);
        }

        /// <summary>
        /// The returned local reference is handed to GetString with TransferLocalRef, so it is
        /// released after conversion.
        /// </summary>
        static string CallString (IntPtr classHandle, IntPtr methodId, JValue[] args)
        {
            return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (classHandle, methodId, args), JniHandleOwnership.TransferLocalRef);
        }

        static T InvokeWithBuffer<T> (ref IntPtr methodId, string name, string signature, byte[] buffer, int p1, int p2, Func<IntPtr, IntPtr, JValue[], T> invoke)
        {
            if (methodId == IntPtr.Zero)
                methodId = JNIEnv.GetStaticMethodID (class_ref, name, signature);

            // The Java method receives this new Java byte array, not the managed array.
            IntPtr nativeBuffer = JNIEnv.NewArray (buffer);
            JValue[] args = { new JValue (nativeBuffer), new JValue (p1), new JValue (p2) };
            T result = invoke (class_ref, methodId, args);
            // Copying back carries any changes made by the Java method into the caller's array.
            // Deleting the local reference keeps repeated calls from building up local references.
            if (buffer != null) {
                JNIEnv.CopyArray (nativeBuffer, buffer);
                JNIEnv.DeleteLocalRef (nativeBuffer);
            }
            // Keeps the managed buffer reachable until the Java call and the copy-back have
            // finished.
            GC.KeepAlive (buffer);
            return result;
        }
    }
}
