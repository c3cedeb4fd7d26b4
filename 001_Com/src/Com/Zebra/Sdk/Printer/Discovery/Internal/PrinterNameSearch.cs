/*
 * Wraps a Java discovery class through JNI so .NET code can construct it and call its
 * setSocketOptions method. Each constructor builds a Java peer object from the handler and the
 * list of strings, converting the list to a temporary JNI reference first. Method IDs and the
 * class handle are looked up on first use and cached in static fields. Java can also call
 * setSocketOptions back into .NET: the registered callback finds the managed wrapper and
 * dispatches to the virtual method, so a managed override runs.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal
{
    [Register("com/zebra/sdk/printer/discovery/internal/PrinterNameSearch", DoNotGenerateAcw = true)]
    public class PrinterNameSearch : BroadcastA
    {
        /// <summary>
        /// JNI descriptor for a constructor taking the handler and a java.util.List and returning
        /// void. The cached-ID path and the subclass path both use it.
        /// </summary>
        private const string ListCtorSignature = "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/util/List;)V";
        private const string ListTimeoutCtorSignature = "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/util/List;I)V";
        private const string SetSocketOptionsSignature = "(Lcom/zebra/sdk/printer/discovery/internal/ZebraDiscoSocket;)V";

        /// <summary>
        /// Filled by FindClass on the first read of class_ref. It stays zero until then.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Zero until the first construction of an exact PrinterNameSearch looks up the constructor
        /// ID.
        /// </summary>
        private static IntPtr id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_;
        private static IntPtr id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_I;
        /// <summary>
        /// Built once and kept in a static field, so the delegate handed to native code stays
        /// reachable for the life of the process.
        /// </summary>
        private static Delegate cb_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_;
        private static IntPtr id_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/zebra/sdk/printer/discovery/internal/PrinterNameSearch", ref java_class_handle); }
        }

        /// <summary>
        /// SetSocketOptions compares against these to choose between a virtual and a nonvirtual
        /// Java call.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(PrinterNameSearch); }
        }

        /// <summary>
        /// Wraps an existing Java reference; transfer states who owns that handle.
        /// </summary>
        protected PrinterNameSearch(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/util/List;)V", "")]
        public PrinterNameSearch(global::Zebra.Printer.Discovery.IDiscoveryHandler p0, IList<string> p1)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means a Java peer already exists, so no second Java object is
            // created.
            if (Handle != IntPtr.Zero)
                return;

            // Local JNI reference to a Java copy of the list. It is deleted on both paths once the
            // Java constructor has run.
            IntPtr nativeNames = JavaList<string>.ToLocalJniHandle(p1);
            JValue[] args = new JValue[2];
            args[0] = new JValue(p0);
            args[1] = new JValue(nativeNames);

            // For a managed subclass, the instance is created from the runtime type so the
            // subclass's Java wrapper is built. The signature is resolved there rather than
            // through the cached ID.
            if (GetType() != typeof(PrinterNameSearch))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), ListCtorSignature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, ListCtorSignature, args);
                JNIEnv.DeleteLocalRef(nativeNames);
                return;
            }

            if (id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_ == IntPtr.Zero)
                id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_ = JNIEnv.GetMethodID(class_ref, "<init>", ListCtorSignature);

            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_, args);
            JNIEnv.DeleteLocalRef(nativeNames);
            // Keeps the managed arguments reachable until the JNI construction has finished.
            GC.KeepAlive(p0);
            GC.KeepAlive(p1);
        }

        [Register(".ctor", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/util/List;I)V", "")]
        public PrinterNameSearch(global::Zebra.Printer.Discovery.IDiscoveryHandler p0, IList<string> p1, int p2)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            IntPtr nativeNames = JavaList<string>.ToLocalJniHandle(p1);
            JValue[] args = new JValue[3];
            args[0] = new JValue(p0);
            args[1] = new JValue(nativeNames);
            args[2] = new JValue(p2);

            if (GetType() != typeof(PrinterNameSearch))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), ListTimeoutCtorSignature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, ListTimeoutCtorSignature, args);
                JNIEnv.DeleteLocalRef(nativeNames);
                return;
            }

            if (id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_I == IntPtr.Zero)
                id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_I = JNIEnv.GetMethodID(class_ref, "<init>", ListTimeoutCtorSignature);

            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_I, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_I, args);
            JNIEnv.DeleteLocalRef(nativeNames);
            GC.KeepAlive(p0);
            GC.KeepAlive(p1);
        }

        /// <summary>
        /// Named in the Register attribute on SetSocketOptions. The runtime calls it to get the
        /// native callback, which is created only once.
        /// </summary>
        private static Delegate GetSetSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_Handler()
        {
            if (cb_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_ == null)
                cb_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_));
            return cb_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_;
        }

        /// <summary>
        /// Entry point when Java calls setSocketOptions. It wraps the Java this and the argument
        /// without taking ownership, then calls the virtual method so any managed override runs.
        /// </summary>
        private static void n_SetSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            PrinterNameSearch self = Java.Lang.Object.GetObject<PrinterNameSearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            IZebraDiscoSocket socket = Java.Lang.Object.GetObject<IZebraDiscoSocket>(native_p0, JniHandleOwnership.DoNotTransfer);
            self.SetSocketOptions(socket);
        }

        [Register("setSocketOptions", "(Lcom/zebra/sdk/printer/discovery/internal/ZebraDiscoSocket;)V", "GetSetSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_Handler")]
        protected override void SetSocketOptions(IZebraDiscoSocket p0)
        {
            if (id_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_ == IntPtr.Zero)
                id_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_ = JNIEnv.GetMethodID(class_ref, "setSocketOptions", SetSocketOptionsSignature);

            JValue[] args = new JValue[1];
            args[0] = new JValue(p0);

            // When the object is exactly this type, a plain virtual call goes to the Java method.
            // Otherwise a nonvirtual call targets this class's Java implementation, so a managed
            // override calling base does not dispatch back into itself.
            if (GetType() == ThresholdType)
            {
                JNIEnv.CallVoidMethod(Handle, id_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_, args);
                return;
            }

            // This method ID is looked up on every call on this path rather than cached.
            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setSocketOptions", SetSocketOptionsSignature), args);
            GC.KeepAlive(p0);
        }
    }
}
