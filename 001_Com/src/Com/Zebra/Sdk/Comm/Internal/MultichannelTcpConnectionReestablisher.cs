/*
 * Binds a Java reconnection helper class to .NET, so managed code can build it from a multichannel
 * connection and a long value and use it through the TCP reestablisher base class and the
 * IConnectionReestablisher interface. The Java class reference and constructor method ID are
 * looked up once and cached in static fields. The constructor either builds the Java object
 * directly or, for a managed subclass, builds that subclass's Java peer by signature.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal {
	[global::Android.Runtime.RegisterAttribute ("com/zebra/sdk/comm/internal/MultichannelTcpConnectionReestablisher", DoNotGenerateAcw=true)]
	public class MultichannelTcpConnectionReestablisher : global::Com.Zebra.Sdk.Comm.Internal.TcpConnectionReestablisher, global::Zebra.Communications.IConnectionReestablisher {
		/// <summary>
		/// Filled in by FindClass on the first lookup and reused afterwards, so the class is
		/// resolved only once.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/MultichannelTcpConnectionReestablisher", ref java_class_handle);
			}
		}
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		protected override global::System.Type ThresholdType {
			get { return typeof (MultichannelTcpConnectionReestablisher); }
		}
		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the reference.
		/// </summary>
		protected MultichannelTcpConnectionReestablisher (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor_Lcom_zebra_sdk_comm_MultichannelConnection_J;
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/zebra/sdk/comm/MultichannelConnection;J)V", "")]
		public unsafe MultichannelTcpConnectionReestablisher (global::Zebra.Communications.MultichannelConnection p0, long p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the Java side made this object first, so no second Java
			// instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs its own Java peer, so it is created by runtime type and
			// signature rather than by the cached method ID.
			if (GetType () != typeof (MultichannelTcpConnectionReestablisher)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/comm/MultichannelConnection;J)V", new JValue (p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/comm/MultichannelConnection;J)V", new JValue (p0), new JValue (p1));
				return;
			}

			if (id_ctor_Lcom_zebra_sdk_comm_MultichannelConnection_J == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_comm_MultichannelConnection_J = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/MultichannelConnection;J)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_MultichannelConnection_J, new JValue (p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_MultichannelConnection_J, new JValue (p0), new JValue (p1));
			// Keeps the connection wrapper alive until the JNI calls that read its handle have
			// finished.
			GC.KeepAlive (p0);
		}
	}
}
