/*
 * Wraps a Java status-connection class that extends the TCP connection wrapper, adding a status
 * port constant and four constructors. Each constructor follows the base's steps. It returns early
 * if a Java object is already bound, creates the object from the subclass's own Java type when
 * GetType() differs, and otherwise resolves and caches the constructor ID on this class. It then
 * binds the handle before running the Java constructor. Inherited getters reach this Java class
 * through the overridden ThresholdClass and ThresholdType.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpStatusConnection']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/TcpStatusConnection", DoNotGenerateAcw=true)]
	public class TcpStatusConnection : global::Zebra.Communications.TcpConnection, global::Zebra.Communications.IStatusConnection
	{

		/// <summary>The default tcp port used to get printer status.</summary>
		[global::Android.Runtime.RegisterAttribute ("DEFAULT_STATUS_TCP_PORT")]
		public const int DefaultStatusTcpPort = (int) 9200;
		/// <summary>
		/// Holds this class's own Java class handle; new hides TcpConnection's field, so the two
		/// classes never share one lookup.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/TcpStatusConnection", ref java_class_handle);
			}
		}

		/// <summary>
		/// Because this is overridden, inherited getters make a virtual call only for an exact
		/// TcpStatusConnection, and call this class's Java methods nonvirtually for managed
		/// subclasses of it.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (TcpStatusConnection); }
		}

		/// <summary>
		/// Wraps an existing Java object and passes the reference and ownership to the base
		/// unchanged.
		/// </summary>
		protected TcpStatusConnection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_String_;
// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpStatusConnection']/constructor[@name='TcpStatusConnection' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe TcpStatusConnection (string address) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already bound to this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// The address string's local reference is released on both return paths below.
			IntPtr native_address = JNIEnv.NewString (address);
			// A managed subclass is created from its own Java type so that Java can reach its
			// overrides.
			if (GetType () != typeof (TcpStatusConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_address)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_address));
				JNIEnv.DeleteLocalRef (native_address);
				return;
			}
			// Resolves the one-argument constructor ID on the first exact construction and reuses
			// it afterwards.
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			// SetHandle binds the Java object before FinishCreateInstance runs the constructor, so
			// callbacks during construction find this wrapper.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_address)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_address));
			JNIEnv.DeleteLocalRef (native_address);
		}

		static IntPtr id_ctor_Ljava_lang_String_I;
// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpStatusConnection']/constructor[@name='TcpStatusConnection' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;I)V", "")]
		public unsafe TcpStatusConnection (string address, int port) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The two-argument form follows the same steps as the one-argument form, passing the
			// port as a second value.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_address = JNIEnv.NewString (address);
			if (GetType () != typeof (TcpStatusConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;I)V", new JValue (native_address), new JValue (port)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;I)V", new JValue (native_address), new JValue (port));
				JNIEnv.DeleteLocalRef (native_address);
				return;
			}
			if (id_ctor_Ljava_lang_String_I == IntPtr.Zero)
				id_ctor_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;I)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_I, new JValue (native_address), new JValue (port)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_I, new JValue (native_address), new JValue (port));
			JNIEnv.DeleteLocalRef (native_address);
		}

		/// <summary>
		/// The four-argument form passes the read timeout and the wait-for-more-data time to the
		/// Java constructor unchanged.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_III;
// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpStatusConnection']/constructor[@name='TcpStatusConnection' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;III)V", "")]
		public unsafe TcpStatusConnection (string address, int port, int maxTimeoutForRead, int timeToWaitForMoreData) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_address = JNIEnv.NewString (address);
			if (GetType () != typeof (TcpStatusConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;III)V", new JValue (native_address), new JValue (port), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;III)V", new JValue (native_address), new JValue (port), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
				JNIEnv.DeleteLocalRef (native_address);
				return;
			}
			if (id_ctor_Ljava_lang_String_III == IntPtr.Zero)
				id_ctor_Ljava_lang_String_III = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;III)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_III, new JValue (native_address), new JValue (port), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_III, new JValue (native_address), new JValue (port), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
			JNIEnv.DeleteLocalRef (native_address);
		}

		/// <summary>
		/// This protected constructor passes p0 as an object argument, so no string is created and
		/// nothing needs deleting.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='TcpStatusConnection']/constructor[@name='TcpStatusConnection' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.comm.internal.ConnectionInfo']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", "")]
		protected unsafe TcpStatusConnection (global::Com.Zebra.Sdk.Comm.Internal.ConnectionInfo p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (TcpStatusConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", new JValue (p0));
				return;
			}
			if (id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_ == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_, new JValue (p0));
			// Keeps p0 reachable until its Java object has been passed to the constructor.
			GC.KeepAlive (p0);
		}
	}
}
