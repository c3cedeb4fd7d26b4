/*
 * Lets .NET code call a Java printer-command object through JNI, and lets Java call back into
 * .NET. Each managed method looks up a Java method ID once and caches it. It then packs its
 * arguments into a JValue array, makes the Java call and, where there is a result, turns the
 * returned Java byte array into a managed byte[]. Calls from Java enter through the static n_
 * methods, which Java reaches through the delegates returned by the handler methods named in each
 * Register attribute. Those n_ methods wrap the raw handles as managed objects and call the
 * virtual managed method, so a subclass override runs. Class reference, method IDs and delegates
 * live in static fields shared by all instances.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.IO;

namespace Com.Zebra.Sdk.Comm.Internal {
	/// <summary>
	/// Binds this type to the named Java class; the subclass checks below depend on that class
	/// being found.
	/// </summary>
	[Register ("com/zebra/sdk/comm/internal/PrinterCommandImpl", DoNotGenerateAcw = true)]
	public class PrinterCommandImpl : global::Java.Lang.Object, IPrinterCommand {

		/// <summary>
		/// Global class reference that FindClass fills in on the first read of class_ref; it stays
		/// zero until then and is reused afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/PrinterCommandImpl", ref java_class_handle); }
		}

		/// <summary>
		/// Together with ThresholdType, this lets each method tell an exact PrinterCommandImpl from
		/// a managed subclass, and names the Java class whose own implementation a subclass must
		/// reach.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterCommandImpl); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference or only borrows it.
		/// </summary>
		protected PrinterCommandImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached Java constructor ID, looked up on the first construction of an exact
		/// PrinterCommandImpl only.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_;
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public PrinterCommandImpl (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object is already attached to this
			// wrapper, so no second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// The Java copy of the string is a local reference; both branches below delete it
			// after the Java constructor has used it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue[] args = new JValue[] { new JValue (native_p0) };
			// For a managed subclass, the instance is created from the subclass's own type with
			// the same constructor signature, so the Java object matches the subclass and not the
			// base class.
			if (GetType () != typeof (PrinterCommandImpl)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", args);
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			// Lazy lookup: the first exact-type construction pays for GetMethodID, and later ones
			// reuse the ID.
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			// The wrapper takes over the local reference returned for the new object, and the Java
			// constructor is then completed with the same arguments.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate for Java-to-.NET calls of the single-argument overload; it is created once and
		/// then reused.
		/// </summary>
		static Delegate cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_;
		/// <summary>
		/// Named in the Register attribute below, so the runtime calls it to get the callback; the
		/// null check makes every call after the first return the same delegate.
		/// </summary>
		static Delegate GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_Handler ()
		{
			if (cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_ == null)
				cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_);
			return cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_;
		}

		/// <summary>
		/// Runs when Java calls this method on a managed subclass. Both handles are borrowed
		/// (DoNotTransfer) and are not freed here. The managed byte[] result is copied into a new
		/// Java array that is returned to Java.
		/// </summary>
		static IntPtr n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PrinterCommandImpl __this = global::Java.Lang.Object.GetObject<PrinterCommandImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p0 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.SendAndWaitForResponse (p0));
		}

		/// <summary>
		/// Cached ID of the single-argument Java method, used only on the exact-type path.
		/// </summary>
		static IntPtr id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_;
		[Register ("sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;)[B", "GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_Handler")]
		public virtual byte[] SendAndWaitForResponse (global::Zebra.Communications.IConnection p0)
		{
			if (id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetMethodID (class_ref, "sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;)[B");
			JValue[] args = new JValue[] { new JValue (p0) };
			byte[] result;
			// An exact type makes an ordinary virtual Java call. A subclass calls this class's
			// Java implementation nonvirtually, so a subclass override that calls base does not
			// get routed back to itself and recurse. The nonvirtual branch looks up the method ID
			// on each call.
			if (GetType () == ThresholdType)
				result = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_, args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			else
				result = (byte[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;)[B"), args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			// Keeps the managed connection wrapper alive until the Java call that uses its handle
			// has returned.
			GC.KeepAlive (p0);
			return result;
		}

		/// <summary>
		/// Callback delegate for the overload that adds two int arguments, created once like the
		/// others.
		/// </summary>
		static Delegate cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II;
		static Delegate GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IIHandler ()
		{
			if (cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II == null)
				cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, int, IntPtr>) n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II);
			return cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II;
		}

		/// <summary>
		/// The two ints arrive as plain values and are passed on unchanged; only the connection
		/// handle needs wrapping.
		/// </summary>
		static IntPtr n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			PrinterCommandImpl __this = global::Java.Lang.Object.GetObject<PrinterCommandImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p0 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.SendAndWaitForResponse (p0, p1, p2));
		}

		/// <summary>
		/// Cached ID of the connection-plus-two-ints overload, told apart from its siblings only by
		/// signature.
		/// </summary>
		static IntPtr id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II;
		[Register ("sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;II)[B", "GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IIHandler")]
		public virtual byte[] SendAndWaitForResponse (global::Zebra.Communications.IConnection p0, int p1, int p2)
		{
			if (id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II == IntPtr.Zero)
				id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II = JNIEnv.GetMethodID (class_ref, "sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;II)[B");
			// The ints go into the JValue array directly and need no cleanup; only p0 refers to a
			// Java object.
			JValue[] args = new JValue[] { new JValue (p0), new JValue (p1), new JValue (p2) };
			byte[] result;
			if (GetType () == ThresholdType)
				result = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_II, args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			else
				result = (byte[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;II)[B"), args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			GC.KeepAlive (p0);
			return result;
		}

		/// <summary>
		/// Callback delegate for the overload that also takes a string.
		/// </summary>
		static Delegate cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
		static Delegate GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_Handler ()
		{
			if (cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ == null)
				cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, int, IntPtr, IntPtr>) n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_);
			return cb_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
		}

		/// <summary>
		/// The incoming Java string is copied into a managed string and the borrowed handle is not
		/// freed; the result is returned to Java as a new array, as in the other overloads.
		/// </summary>
		static IntPtr n_SendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, IntPtr native_p3)
		{
			PrinterCommandImpl __this = global::Java.Lang.Object.GetObject<PrinterCommandImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p0 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.SendAndWaitForResponse (p0, p1, p2, p3));
		}

		/// <summary>
		/// Cached ID for the connection, two ints and string signature.
		/// </summary>
		static IntPtr id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
		[Register ("sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)[B", "GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_Handler")]
		public virtual byte[] SendAndWaitForResponse (global::Zebra.Communications.IConnection p0, int p1, int p2, string p3)
		{
			if (id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ == IntPtr.Zero)
				id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)[B");
			// Creates a Java string local reference that must outlive the call and is deleted only
			// after it returns.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			JValue[] args = new JValue[] { new JValue (p0), new JValue (p1), new JValue (p2), new JValue (native_p3) };
			byte[] result;
			if (GetType () == ThresholdType)
				result = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_sendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_, args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			else
				result = (byte[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)[B"), args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			// Frees the Java string whichever branch ran; any exception from the Java call skips
			// this line.
			JNIEnv.DeleteLocalRef (native_p3);
			GC.KeepAlive (p0);
			return result;
		}

		/// <summary>
		/// Callback delegate for the stream overload; it is an Action because the Java method
		/// returns void.
		/// </summary>
		static Delegate cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_;
		static Delegate GetSendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_Handler ()
		{
			if (cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_ == null)
				cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_);
			return cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_;
		}

		/// <summary>
		/// The Java OutputStream is wrapped as a managed Stream and the connection as an
		/// IConnection, and both are borrowed, before the managed override is called. No value goes
		/// back to Java.
		/// </summary>
		static void n_SendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			PrinterCommandImpl __this = global::Java.Lang.Object.GetObject<PrinterCommandImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			System.IO.Stream p0 = OutputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p1 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendAndWaitForResponse (p0, p1);
		}

		/// <summary>
		/// Cached ID of the Java method that takes an OutputStream and a connection and returns
		/// nothing.
		/// </summary>
		static IntPtr id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_;
		[Register ("sendAndWaitForResponse", "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;)V", "GetSendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_Handler")]
		public virtual void SendAndWaitForResponse (System.IO.Stream p0, global::Zebra.Communications.IConnection p1)
		{
			if (id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetMethodID (class_ref, "sendAndWaitForResponse", "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;)V");
			// Wraps the managed Stream as a Java OutputStream local reference, so output written
			// on the Java side reaches p0; the reference is deleted after the call.
			IntPtr native_p0 = OutputStreamAdapter.ToLocalJniHandle (p0);
			JValue[] args = new JValue[] { new JValue (native_p0), new JValue (p1) };
			// No result to convert: the Java side delivers its output through the stream and not
			// as a return value.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_, args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendAndWaitForResponse", "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;)V"), args);
			JNIEnv.DeleteLocalRef (native_p0);
			// Both managed arguments are kept alive until here, because Java held handles to them
			// during the call.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Callback delegate for the stream overload that also takes two ints and a string.
		/// </summary>
		static Delegate cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
		static Delegate GetSendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_Handler ()
		{
			if (cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ == null)
				cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int, int, IntPtr>) n_SendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_);
			return cb_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
		}

		/// <summary>
		/// Wraps the stream, connection and string in that order, so the managed parameter order
		/// matches the Java signature.
		/// </summary>
		static void n_SendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2, int p3, IntPtr native_p4)
		{
			PrinterCommandImpl __this = global::Java.Lang.Object.GetObject<PrinterCommandImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			System.IO.Stream p0 = OutputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p1 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p1, JniHandleOwnership.DoNotTransfer);
			string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			__this.SendAndWaitForResponse (p0, p1, p2, p3, p4);
		}

		/// <summary>
		/// Cached ID of the five-argument void Java method.
		/// </summary>
		static IntPtr id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_;
		[Register ("sendAndWaitForResponse", "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)V", "GetSendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_Handler")]
		public virtual void SendAndWaitForResponse (System.IO.Stream p0, global::Zebra.Communications.IConnection p1, int p2, int p3, string p4)
		{
			if (id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ == IntPtr.Zero)
				id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendAndWaitForResponse", "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)V");
			// Two local references are made here, one for the stream and one for the string, and
			// both are deleted after the call.
			IntPtr native_p0 = OutputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			JValue[] args = new JValue[] { new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4) };
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_sendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_, args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendAndWaitForResponse", "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)V"), args);
			// Deletes both local references on the normal return path, before the managed
			// arguments are released.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p4);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Callback delegate for the JSON-named method, which has the same shape as the
		/// single-argument overload.
		/// </summary>
		static Delegate cb_sendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_;
		static Delegate GetSendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_Handler ()
		{
			if (cb_sendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_ == null)
				cb_sendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_);
			return cb_sendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_;
		}

		/// <summary>
		/// Unwraps the borrowed connection handle and returns the managed override's bytes to Java
		/// as a new array.
		/// </summary>
		static IntPtr n_SendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PrinterCommandImpl __this = global::Java.Lang.Object.GetObject<PrinterCommandImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Communications.IConnection p0 = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.SendAndWaitForValidJsonResponse (p0));
		}

		/// <summary>
		/// Cached ID of the sendAndWaitForValidJsonResponse Java method, a separate Java method
		/// from sendAndWaitForResponse even though the signature is the same.
		/// </summary>
		static IntPtr id_sendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_;
		[Register ("sendAndWaitForValidJsonResponse", "(Lcom/zebra/sdk/comm/Connection;)[B", "GetSendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_Handler")]
		public virtual byte[] SendAndWaitForValidJsonResponse (global::Zebra.Communications.IConnection p0)
		{
			if (id_sendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_sendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetMethodID (class_ref, "sendAndWaitForValidJsonResponse", "(Lcom/zebra/sdk/comm/Connection;)[B");
			JValue[] args = new JValue[] { new JValue (p0) };
			byte[] result;
			// Same exact-type or subclass dispatch as the other methods; the returned Java array
			// reference is taken over and converted to byte[].
			if (GetType () == ThresholdType)
				result = (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_sendAndWaitForValidJsonResponse_Lcom_zebra_sdk_comm_Connection_, args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			else
				result = (byte[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendAndWaitForValidJsonResponse", "(Lcom/zebra/sdk/comm/Connection;)[B"), args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			GC.KeepAlive (p0);
			return result;
		}
	}
}
