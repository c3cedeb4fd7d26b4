/*
 * Wraps a Java object that implements com.zebra.sdk.comm.internal.PrinterCommand so managed code
 * can use it as IPrinterCommand. Calls go in two directions. Managed calls reach Java through JNI
 * method IDs, each looked up on first use against class_ref. The static n_ callbacks, handed out
 * by their Get…Handler methods, carry calls from Java into a managed IPrinterCommand. The
 * constructor checks the handle's type and holds a global class reference, which Dispose releases.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/interface[@name='PrinterCommand']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/PrinterCommand", DoNotGenerateAcw=true)]
	internal class IPrinterCommandInvoker : global::Java.Lang.Object, global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand {

		/// <summary>
		/// Global reference to the concrete runtime class of the wrapped object. It is set in the
		/// constructor, used for every GetMethodID lookup and as ThresholdClass, and deleted in
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed peer for a JNI handle. transfer says whether this call takes
		/// ownership of the handle or leaves it with the caller.
		/// </summary>
		public static IPrinterCommand GetObject (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base-constructor argument, so a handle whose object does not implement the
		/// Java interface throws InvalidCastException before any wrapper state exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.comm.internal.PrinterCommand"));
			return handle;
		}
	
		protected override void Dispose (bool disposing)
		{
			// The zero check plus the reset below make a second Dispose harmless instead of
			// deleting the same global reference twice.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			// The class reference is released first, then the base class releases the instance
			// handle.
			base.Dispose (disposing);
		}
	
		public IPrinterCommandInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Asks for the object's own class rather than the interface, so method lookups resolve
			// against the real implementation. The local reference is promoted to a global one
			// because it must outlive the current JNI frame, then freed so the local table does
			// not fill up.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Reports the class and managed type this wrapper is bound to. ThresholdClass hands the
		/// runtime the per-instance class reference.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IPrinterCommandInvoker); }
		}

		/// <summary>
		/// Interface class, resolved once when the type is initialized. Validate tests every
		/// incoming handle against it, whereas class_ref holds each instance's concrete class.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/comm/internal/PrinterCommand");


		/// <summary>
		/// Cached delegate for the Java-to-managed path. It is built on first request and then
		/// reused for every later call.
		/// </summary>
		static Delegate cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_;
#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SendAndWaitForResponse… in JNINativeWrapper.CreateDelegate. The Func shape is
		/// (JNI env, this, argument) returning a handle, which matches the native entry point Java
		/// calls.
		/// </summary>
		static Delegate GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_Handler ()
		{
			if (cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_ == null)
				cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_);
			return cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_;
		}

		/// <summary>
		/// Entry from Java. It maps the Java this and connection to managed objects without taking
		/// ownership, since those references belong to the Java caller. It then calls the managed
		/// method and copies the resulting byte[] into a new Java array whose handle is returned.
		/// </summary>
		static IntPtr n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p0 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewArray (__this.SendAndWaitForResponse (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache: zero means not yet looked up. The descriptor
		/// "(Lcom/zebra/sdk/comm/Connection;)[B" means a method taking a Connection and returning a
		/// byte array.
		/// </summary>
		IntPtr id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_;
		public unsafe byte[] SendAndWaitForResponse (global::Zebra.Communications.IConnection p0)
		{
			if (id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetMethodID (class_ref, "sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;)[B");
			// CallObjectMethod yields a local reference to a Java byte[]. GetArray copies it into
			// a managed array and, because of TransferLocalRef, also frees that local reference.
			byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_, new JValue (p0)), JniHandleOwnership.TransferLocalRef, typeof (byte));
			return __ret;
		}

		static Delegate cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II;
#pragma warning disable 0169
		static Delegate GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IIHandler ()
		{
			if (cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II == null)
				cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, int, IntPtr>) n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II);
			return cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II;
		}

		/// <summary>
		/// Same path as the one-argument callback. The two ints arrive as plain JNI ints and pass
		/// through unchanged.
		/// </summary>
		static IntPtr n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p0 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewArray (__this.SendAndWaitForResponse (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II;
		public unsafe byte[] SendAndWaitForResponse (global::Zebra.Communications.IConnection p0, int p1, int p2)
		{
			if (id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II == IntPtr.Zero)
				id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II = JNIEnv.GetMethodID (class_ref, "sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;II)[B");
			// Each argument is wrapped in a JValue in declaration order, which must match the
			// descriptor above or the Java call receives wrong values.
			byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II, new JValue (p0), new JValue (p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef, typeof (byte));
			return __ret;
		}

		static Delegate cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_Handler ()
		{
			if (cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ == null)
				cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, int, IntPtr, IntPtr>) n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_);
			return cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
		}

		static IntPtr n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, IntPtr native_p3)
		{
			global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p0 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without taking ownership of the Java
			// reference.
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewArray (__this.SendAndWaitForResponse (p0, p1, p2, p3));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
		public unsafe byte[] SendAndWaitForResponse (global::Zebra.Communications.IConnection p0, int p1, int p2, string p3)
		{
			if (id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ == IntPtr.Zero)
				id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)[B");
			// NewString creates a Java string held by a local reference. It has to stay alive
			// during the call, so it is deleted only after GetArray has finished.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (native_p3)), JniHandleOwnership.TransferLocalRef, typeof (byte));
			JNIEnv.DeleteLocalRef (native_p3);
			return __ret;
		}

		static Delegate cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_;
#pragma warning disable 0169
		static Delegate GetSendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_Handler ()
		{
			if (cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_ == null)
				cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_);
			return cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_;
		}

		/// <summary>
		/// Void variant: nothing goes back to Java. The Java OutputStream is presented to managed
		/// code as a System.IO.Stream through OutputStreamInvoker.
		/// </summary>
		static void n_SendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.IO.Stream p0 = global::Android.Runtime.OutputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p1 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The managed implementation writes its output into p0, which forwards the writes to
			// the Java stream supplied by the caller.
			__this.SendAndWaitForResponse (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_;
		public unsafe void SendAndWaitForResponse (global::System.IO.Stream p0, global::Zebra.Communications.IConnection p1)
		{
			if (id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetMethodID (class_ref, "sendAndWaitForResponse", "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;)V");
			// Wraps the managed Stream as a Java OutputStream held by a local reference. The Java
			// method writes into it, and the reference is deleted after the call returns.
			IntPtr native_p0 = OutputStreamAdapter.ToLocalJniHandle (p0);
			// The "V" descriptor means no return value, so any result travels only through the
			// stream.
			JNIEnv.CallVoidMethod (Handle, id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_Handler ()
		{
			if (cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ == null)
				cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int, int, IntPtr>) n_SendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_);
			return cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
		}

		/// <summary>
		/// Five-argument callback. Stream, connection and string are converted without taking
		/// ownership; the ints pass straight through.
		/// </summary>
		static void n_SendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2, int p3, IntPtr native_p4)
		{
			global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.IPrinterCommand> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.IO.Stream p0 = global::Android.Runtime.OutputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p1 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p1, JniHandleOwnership.DoNotTransfer);
			string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			__this.SendAndWaitForResponse (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		IntPtr id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
		public unsafe void SendAndWaitForResponse (global::System.IO.Stream p0, global::Zebra.Communications.IConnection p1, int p2, int p3, string p4)
		{
			if (id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ == IntPtr.Zero)
				id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendAndWaitForResponse", "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)V");
			// Two local references are created here: one for the stream adapter and one for the
			// string.
			IntPtr native_p0 = OutputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			// JValue order (stream, connection, int, int, string) follows the descriptor
			// "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)V".
			JNIEnv.CallVoidMethod (Handle, id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4));
			// Both local references are freed once the call returns. Because they are independent,
			// the order of the two deletions does not matter.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p4);
		}

	}
}
