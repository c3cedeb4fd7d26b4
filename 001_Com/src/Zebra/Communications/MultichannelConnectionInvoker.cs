/*
 * Wraps a Java MultichannelConnection object so managed code can read its simple connection name
 * through JNI, looking up the Java method ID on first use and converting the returned Java string.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications
{
    [global::Android.Runtime.Register ("com/zebra/sdk/comm/MultichannelConnection", DoNotGenerateAcw=true)]
    internal class MultichannelConnectionInvoker : global::Zebra.Communications.MultichannelConnection {
        /// <summary>
        /// Stays zero until the first read of SimpleConnectionName, then is reused by every
        /// instance.
        /// </summary>
        static IntPtr id_getSimpleConnectionName;

        protected override global::System.Type ThresholdType {
            get { return typeof (MultichannelConnectionInvoker); }
        }
                
        /// <summary>
        /// Adopts an existing Java object handle; transfer states who releases it.
        /// </summary>
        public MultichannelConnectionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }
        
                
        public override unsafe global::System.String SimpleConnectionName {
            [Register ("getSimpleConnectionName", "()Ljava/lang/String;", "GetGetSimpleConnectionNameHandler")]
            get {
                if (id_getSimpleConnectionName == IntPtr.Zero)
                    id_getSimpleConnectionName = JNIEnv.GetMethodID (class_ref, "getSimpleConnectionName", "()Ljava/lang/String;");
                // TransferLocalRef hands the returned local reference to GetString, which releases
                // it after building the managed string.
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSimpleConnectionName), JniHandleOwnership.TransferLocalRef);
            }
        }
        
    }
}
