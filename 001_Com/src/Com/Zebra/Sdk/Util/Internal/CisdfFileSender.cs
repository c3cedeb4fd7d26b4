/*
 * Wraps a Java class that sends PrinterFileDescriptor items over an IConnection and calls it
 * through JNI. The constructor takes a connection and a list of descriptors. Two static Send
 * overloads take a connection with either a single descriptor or a list. Each member caches its
 * Java method ID on its first call. A list argument becomes a temporary Java List local reference
 * that is deleted after the call. The .NET arguments are held alive until the JNI call returns,
 * and class_ref supplies and caches the Java class handle that every member uses.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Zebra.Communications;

namespace Com.Zebra.Sdk.Util.Internal {
	[global::Android.Runtime.RegisterAttribute("com/zebra/sdk/util/internal/CisdfFileSender", DoNotGenerateAcw=true)]
	public class CisdfFileSender : global::Java.Lang.Object {
		/// <summary>
		/// Java class handle cache, filled by FindClass the first time class_ref is read.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/CisdfFileSender", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CisdfFileSender); }
		}

		protected CisdfFileSender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Caches the constructor method ID; the name carries the JNI signature, and the ID is used
		/// only when this exact type is constructed.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_comm_Connection_Ljava_util_List_;
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/zebra/sdk/comm/Connection;Ljava/util/List;)V", "")]
		public unsafe CisdfFileSender (global::Zebra.Communications.IConnection p0, global::System.Collections.Generic.IList<PrinterFileDescriptor> p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The handle is already bound, so no Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// The list is converted before the try, so the finally deletes it on every path,
			// including the early subclass return and any exception from the Java constructor.
			IntPtr native_p1 = JavaList<PrinterFileDescriptor>.ToLocalJniHandle (p1);
			try {
				// A .NET subclass constructs by its own type so that the matching Java subclass is
				// created.
				if (GetType () != typeof (CisdfFileSender)) {
					SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/comm/Connection;Ljava/util/List;)V", new JValue (p0), new JValue (native_p1)),
						JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/comm/Connection;Ljava/util/List;)V", new JValue (p0), new JValue (native_p1));
					return;
				}

				// For this exact type, the constructor ID is fetched once and then reused.
				if (id_ctor_Lcom_zebra_sdk_comm_Connection_Ljava_util_List_ == IntPtr.Zero)
					id_ctor_Lcom_zebra_sdk_comm_Connection_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/Connection;Ljava/util/List;)V");
				SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_Connection_Ljava_util_List_, new JValue (p0), new JValue (native_p1)),
					JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_Connection_Ljava_util_List_, new JValue (p0), new JValue (native_p1));
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps p0 and p1 reachable until after the JNI calls, so their Java peers cannot
				// be released while the Java constructor still uses them.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		static IntPtr id_send_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_util_internal_PrinterFileDescriptor_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CisdfFileSender']/method[@name='send' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.comm.Connection'] and parameter[2][@type='com.zebra.sdk.util.internal.PrinterFileDescriptor']]"
		[Register ("send", "(Lcom/zebra/sdk/comm/Connection;Lcom/zebra/sdk/util/internal/PrinterFileDescriptor;)V", "")]
		public static unsafe void Send (global::Zebra.Communications.IConnection p0, PrinterFileDescriptor p1)
		{
			// send is static on the Java side, so the ID comes from GetStaticMethodID and is
			// cached after the first call.
			if (id_send_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_util_internal_PrinterFileDescriptor_ == IntPtr.Zero)
				id_send_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_util_internal_PrinterFileDescriptor_ = JNIEnv.GetStaticMethodID (class_ref, "send", "(Lcom/zebra/sdk/comm/Connection;Lcom/zebra/sdk/util/internal/PrinterFileDescriptor;)V");
			// The descriptor is passed as its own Java peer with no conversion, so this overload
			// has no local reference to delete.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_send_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_util_internal_PrinterFileDescriptor_, new JValue (p0), new JValue (p1));
			global::System.GC.KeepAlive (p0);
			global::System.GC.KeepAlive (p1);
		}

		static IntPtr id_send_Lcom_zebra_sdk_comm_Connection_Ljava_util_List_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CisdfFileSender']/method[@name='send' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.comm.Connection'] and parameter[2][@type='java.util.List']]"
		[Register ("send", "(Lcom/zebra/sdk/comm/Connection;Ljava/util/List;)V", "")]
		public static unsafe void Send (global::Zebra.Communications.IConnection p0, global::System.Collections.Generic.IList<PrinterFileDescriptor> p1)
		{
			if (id_send_Lcom_zebra_sdk_comm_Connection_Ljava_util_List_ == IntPtr.Zero)
				id_send_Lcom_zebra_sdk_comm_Connection_Ljava_util_List_ = JNIEnv.GetStaticMethodID (class_ref, "send", "(Lcom/zebra/sdk/comm/Connection;Ljava/util/List;)V");
			// Converts the .NET list into a temporary Java List local reference, which is deleted
			// after the call.
			IntPtr native_p1 = JavaList<PrinterFileDescriptor>.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_send_Lcom_zebra_sdk_comm_Connection_Ljava_util_List_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
			global::System.GC.KeepAlive (p0);
			global::System.GC.KeepAlive (p1);
		}

	}
}
