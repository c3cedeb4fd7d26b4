/*
 * Wraps a Java object of the registered class as a managed IFirmwareUpdaterLinkOs and carries
 * calls across JNI in both directions. Outgoing calls look up a method ID on the instance's own
 * class once, turn the file path into a Java string, invoke the void Java method and then release
 * that string. Incoming calls enter through the static n_ methods, whose delegates the
 * Get...Handler methods build on first request. Each of these converts its JNI handles to managed
 * values and calls the same interface method on the managed object. The global class reference
 * made in the constructor is shared by every method ID lookup and is released in Dispose.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Zebra.Printer {
	[global::Android.Runtime.RegisterAttribute ("com/zebra/sdk/printer/FirmwareUpdaterLinkOs", DoNotGenerateAcw=true)]
	internal class IFirmwareUpdaterLinkOsInvoker : global::Java.Lang.Object, IFirmwareUpdaterLinkOs {

		/// <summary>
		/// Looked up once when the type is first used. In this class it serves only the instance
		/// check in Validate; method lookups go through class_ref instead.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/FirmwareUpdaterLinkOs");
		/// <summary>
		/// Global reference to the runtime class of the wrapped object. It is created in the
		/// constructor and deleted in Dispose, and zero means none is held.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject so that a raw handle comes back typed as the interface.
		/// transfer tells the runtime whether it now owns that handle.
		/// </summary>
		public static new IFirmwareUpdaterLinkOs GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IFirmwareUpdaterLinkOs> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, so a handle to an object of the wrong Java
		/// class throws InvalidCastException, naming its real class, before the base ever receives
		/// the handle.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.FirmwareUpdaterLinkOs"));
			return handle;
		}

		/// <summary>
		/// Deletes the class reference before the base releases the object handle. Resetting the
		/// field to zero means a second Dispose will not delete the same global reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// GetObjectClass returns a local reference, which is valid only in the current JNI frame.
		/// It is therefore promoted to a global reference that can outlive the call, and the local
		/// one is deleted at once so it does not occupy a slot in the local reference table.
		/// </summary>
		public IFirmwareUpdaterLinkOsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Reports the runtime class captured in the constructor to the base, rather than the class
		/// found by the static lookup.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IFirmwareUpdaterLinkOsInvoker); }
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed entry point of the two-argument updateFirmware.
		/// It stays null until the getter below first runs.
		/// </summary>
		static Delegate cb_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the wrapped delegate on the first call and returns that same instance on every
		/// later call.
		/// </summary>
		static Delegate GetUpdateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler ()
		{
			if (cb_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ == null)
				cb_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_UpdateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_);
			return cb_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
		}

		/// <summary>
		/// Entry for calls coming from Java. All three handles are borrowed from the caller, so
		/// DoNotTransfer stops the runtime from taking or deleting them. The call is then
		/// dispatched to the managed object behind native__this.
		/// </summary>
		static void n_UpdateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firmwareFilePath, IntPtr native_handler)
		{
			global::Zebra.Printer.IFirmwareUpdaterLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdaterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string firmwareFilePath = JNIEnv.GetString (native_firmwareFilePath, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Printer.IFirmwareUpdateHandler handler = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandler> (native_handler, JniHandleOwnership.DoNotTransfer);
			__this.UpdateFirmware (firmwareFilePath, handler);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the Java method ID. IntPtr.Zero means it has not been looked up
		/// yet.
		/// </summary>
		IntPtr id_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
		public void UpdateFirmware (string firmwareFilePath, global::Zebra.Printer.IFirmwareUpdateHandler handler)
		{
			// Looked up against class_ref, the object's own runtime class. The descriptor
			// (Ljava/lang/String;Lcom/zebra/sdk/printer/FirmwareUpdateHandler;)V selects the
			// overload that takes a String and a handler and returns void.
			if (id_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ == IntPtr.Zero)
				id_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNIEnv.GetMethodID (class_ref, "updateFirmware", "(Ljava/lang/String;Lcom/zebra/sdk/printer/FirmwareUpdateHandler;)V");
			// NewString yields a local reference. It is deleted right after the call so that
			// repeated updates do not pile up local references.
			IntPtr native_firmwareFilePath = JNIEnv.NewString (firmwareFilePath);
			JNIEnv.CallVoidMethod  (this.Handle, id_updateFirmware_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_, new JValue (native_firmwareFilePath), new JValue (handler));
			JNIEnv.DeleteLocalRef (native_firmwareFilePath);
		}

		/// <summary>
		/// Same delegate cache for the overload that adds a timeout.
		/// </summary>
		static Delegate cb_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
#pragma warning disable 0169
		static Delegate GetUpdateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler ()
		{
			if (cb_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ == null)
				cb_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_UpdateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_);
			return cb_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
		}

		/// <summary>
		/// Matches the entry point above, except timeout arrives as a plain long and needs no
		/// conversion.
		/// </summary>
		static void n_UpdateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firmwareFilePath, long timeout, IntPtr native_handler)
		{
			global::Zebra.Printer.IFirmwareUpdaterLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdaterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string firmwareFilePath = JNIEnv.GetString (native_firmwareFilePath, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Printer.IFirmwareUpdateHandler handler = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandler> (native_handler, JniHandleOwnership.DoNotTransfer);
			__this.UpdateFirmware (firmwareFilePath, timeout, handler);
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate cache, because the two overloads have different method IDs.
		/// </summary>
		IntPtr id_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
		public void UpdateFirmware (string firmwareFilePath, long timeout, global::Zebra.Printer.IFirmwareUpdateHandler handler)
		{
			// The J between the String and the handler in the descriptor is the JNI code for a
			// Java long. It picks the timeout overload over the two-argument one.
			if (id_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ == IntPtr.Zero)
				id_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNIEnv.GetMethodID (class_ref, "updateFirmware", "(Ljava/lang/String;JLcom/zebra/sdk/printer/FirmwareUpdateHandler;)V");
			IntPtr native_firmwareFilePath = JNIEnv.NewString (firmwareFilePath);
			// The timeout crosses as the same 64-bit value, so 30000 on this side is 30000 in
			// Java.
			JNIEnv.CallVoidMethod  (this.Handle, id_updateFirmware_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_, new JValue (native_firmwareFilePath), new JValue (timeout), new JValue (handler));
			JNIEnv.DeleteLocalRef (native_firmwareFilePath);
		}

		/// <summary>
		/// Delegate cache for updateFirmwareUnconditionally. The whole path mirrors updateFirmware,
		/// and only the Java method name differs.
		/// </summary>
		static Delegate cb_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
#pragma warning disable 0169
		static Delegate GetUpdateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler ()
		{
			if (cb_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ == null)
				cb_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_UpdateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_);
			return cb_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
		}

		/// <summary>
		/// Unwraps the borrowed handles like the updateFirmware entry points and calls the
		/// unconditional variant on the managed object.
		/// </summary>
		static void n_UpdateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firmwareFilePath, IntPtr native_handler)
		{
			global::Zebra.Printer.IFirmwareUpdaterLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdaterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string firmwareFilePath = JNIEnv.GetString (native_firmwareFilePath, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Printer.IFirmwareUpdateHandler handler = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandler> (native_handler, JniHandleOwnership.DoNotTransfer);
			__this.UpdateFirmwareUnconditionally (firmwareFilePath, handler);
		}
#pragma warning restore 0169

		IntPtr id_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_;
		public void UpdateFirmwareUnconditionally (string firmwareFilePath, global::Zebra.Printer.IFirmwareUpdateHandler handler)
		{
			// Uses the same descriptor as the two-argument updateFirmware but a different method
			// name, so the IDs never collide.
			if (id_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ == IntPtr.Zero)
				id_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNIEnv.GetMethodID (class_ref, "updateFirmwareUnconditionally", "(Ljava/lang/String;Lcom/zebra/sdk/printer/FirmwareUpdateHandler;)V");
			IntPtr native_firmwareFilePath = JNIEnv.NewString (firmwareFilePath);
			JNIEnv.CallVoidMethod  (this.Handle, id_updateFirmwareUnconditionally_Ljava_lang_String_Lcom_zebra_sdk_printer_FirmwareUpdateHandler_, new JValue (native_firmwareFilePath), new JValue (handler));
			JNIEnv.DeleteLocalRef (native_firmwareFilePath);
		}

		/// <summary>
		/// Delegate cache for the unconditional overload that also takes a timeout.
		/// </summary>
		static Delegate cb_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
#pragma warning disable 0169
		static Delegate GetUpdateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_Handler ()
		{
			if (cb_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ == null)
				cb_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_UpdateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_);
			return cb_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
		}

		static void n_UpdateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firmwareFilePath, long timeout, IntPtr native_handler)
		{
			global::Zebra.Printer.IFirmwareUpdaterLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdaterLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string firmwareFilePath = JNIEnv.GetString (native_firmwareFilePath, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Printer.IFirmwareUpdateHandler handler = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandler> (native_handler, JniHandleOwnership.DoNotTransfer);
			__this.UpdateFirmwareUnconditionally (firmwareFilePath, timeout, handler);
		}
#pragma warning restore 0169

		IntPtr id_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_;
		public void UpdateFirmwareUnconditionally (string firmwareFilePath, long timeout, global::Zebra.Printer.IFirmwareUpdateHandler handler)
		{
			// The descriptor with J selects the long-timeout form of
			// updateFirmwareUnconditionally.
			if (id_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ == IntPtr.Zero)
				id_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_ = JNIEnv.GetMethodID (class_ref, "updateFirmwareUnconditionally", "(Ljava/lang/String;JLcom/zebra/sdk/printer/FirmwareUpdateHandler;)V");
			IntPtr native_firmwareFilePath = JNIEnv.NewString (firmwareFilePath);
			JNIEnv.CallVoidMethod  (this.Handle, id_updateFirmwareUnconditionally_Ljava_lang_String_JLcom_zebra_sdk_printer_FirmwareUpdateHandler_, new JValue (native_firmwareFilePath), new JValue (timeout), new JValue (handler));
			// Releases the path string after the Java call has returned, as in the other
			// overloads.
			JNIEnv.DeleteLocalRef (native_firmwareFilePath);
		}

	}
}
