/*
 * Binds the Java FirmwareUpdateHandler interface, which brings together download progress
 * callbacks and a printer reconnection callback. IFirmwareUpdateHandler declares no members of its
 * own and takes them from IFirmwareUpdateHandlerBase and IPrinterReconnectionHandler.
 * IFirmwareUpdateHandlerInvoker implements all three callbacks for a Java object reached by a
 * handle, using the same pattern in each direction: cached method IDs for outgoing calls, and
 * cached delegates to n_ methods for calls arriving from Java.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer
{
	[Register ("com/zebra/sdk/printer/FirmwareUpdateHandler")]
	public partial interface IFirmwareUpdateHandler : IFirmwareUpdateHandlerBase, IPrinterReconnectionHandler
	{
	}

	public partial interface IFirmwareUpdateHandlerBase : global::Java.Lang.IObject
	{
		/// <summary>
		/// Takes no arguments and returns nothing, as its ()V signature shows.
		/// </summary>
		[Register ("firmwareDownloadComplete", "()V", "GetFirmwareDownloadCompleteHandler")]
		void FirmwareDownloadComplete ();

		/// <summary>
		/// (II)V means two Java ints; for example ProgressUpdate(512, 2048) passes 512 as
		/// bytesWritten and 2048 as totalBytes.
		/// </summary>
		[Register ("progressUpdate", "(II)V", "GetProgressUpdate_IIHandler")]
		void ProgressUpdate (int bytesWritten, int totalBytes);

	}

	/// <summary>
	/// Wraps Java objects that implement the combined interface; DoNotGenerateAcw=true because the
	/// Java type already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/FirmwareUpdateHandler", DoNotGenerateAcw=true)]
	internal class IFirmwareUpdateHandlerInvoker : global::Java.Lang.Object, IFirmwareUpdateHandler
	{
		/// <summary>
		/// Checked by Validate, so a handle is accepted only if its object implements the combined
		/// Java interface.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/FirmwareUpdateHandler");
		IntPtr class_ref;

		public static global::Zebra.Printer.IFirmwareUpdateHandler GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandler> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.FirmwareUpdateHandler"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs before the base constructor stores the handle; the class reference is then
		/// held globally and the temporary local reference is freed.
		/// </summary>
		public IFirmwareUpdateHandlerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IFirmwareUpdateHandlerInvoker); }
		}

		/// <summary>
		/// Kept in a static field so the delegate handed to Java is built only once and is not
		/// collected.
		/// </summary>
		static Delegate cb_firmwareDownloadComplete;
#pragma warning disable 0169
		static Delegate GetFirmwareDownloadCompleteHandler ()
		{
			if (cb_firmwareDownloadComplete == null)
				cb_firmwareDownloadComplete = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_FirmwareDownloadComplete);
			return cb_firmwareDownloadComplete;
		}

		static void n_FirmwareDownloadComplete (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.IFirmwareUpdateHandler __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareDownloadComplete ();
		}
#pragma warning restore 0169

		IntPtr id_firmwareDownloadComplete;
		public void FirmwareDownloadComplete ()
		{
			if (id_firmwareDownloadComplete == IntPtr.Zero)
				id_firmwareDownloadComplete = JNIEnv.GetMethodID (class_ref, "firmwareDownloadComplete", "()V");
			JNIEnv.CallVoidMethod (Handle, id_firmwareDownloadComplete);
		}

		static Delegate cb_progressUpdate_II;
#pragma warning disable 0169
		static Delegate GetProgressUpdate_IIHandler ()
		{
			if (cb_progressUpdate_II == null)
				cb_progressUpdate_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_ProgressUpdate_II);
			return cb_progressUpdate_II;
		}

		static void n_ProgressUpdate_II (IntPtr jnienv, IntPtr native__this, int bytesWritten, int totalBytes)
		{
			// The two ints arrive as plain values and are passed on unchanged; only the receiver
			// handle needs to be converted.
			global::Zebra.Printer.IFirmwareUpdateHandler __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ProgressUpdate (bytesWritten, totalBytes);
		}
#pragma warning restore 0169

		IntPtr id_progressUpdate_II;
		public void ProgressUpdate (int bytesWritten, int totalBytes)
		{
			if (id_progressUpdate_II == IntPtr.Zero)
				id_progressUpdate_II = JNIEnv.GetMethodID (class_ref, "progressUpdate", "(II)V");
			// Each int is wrapped in its own JValue, in the same order as the (II)V signature.
			JNIEnv.CallVoidMethod (Handle, id_progressUpdate_II, new JValue (bytesWritten), new JValue (totalBytes));
		}

		/// <summary>
		/// printerOnline comes from IPrinterReconnectionHandler; this invoker implements it because
		/// the combined interface inherits it.
		/// </summary>
		static Delegate cb_printerOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPrinterOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_Handler ()
		{
			if (cb_printerOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_ == null)
				cb_printerOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_PrinterOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_);
			return cb_printerOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_;
		}

		static void n_PrinterOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_printer, IntPtr native_firmwareVersion)
		{
			global::Zebra.Printer.IFirmwareUpdateHandler __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The printer arrives as a Java object handle and is wrapped as IZebraPrinterLinkOs
			// without taking over the caller's reference.
			global::Zebra.Printer.IZebraPrinterLinkOs printer = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinterLinkOs> (native_printer, JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a managed string; DoNotTransfer leaves the reference
			// with the Java caller.
			string firmwareVersion = JNIEnv.GetString (native_firmwareVersion, JniHandleOwnership.DoNotTransfer);
			__this.PrinterOnline (printer, firmwareVersion);
		}
#pragma warning restore 0169

		IntPtr id_printerOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_;
		public void PrinterOnline (global::Zebra.Printer.IZebraPrinterLinkOs printer, string firmwareVersion)
		{
			if (id_printerOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_ == IntPtr.Zero)
				id_printerOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printerOnline", "(Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;Ljava/lang/String;)V");
			// The managed string becomes a new Java string local reference, which has to be freed
			// after the call.
			IntPtr native_firmwareVersion = JNIEnv.NewString (firmwareVersion);
			JNIEnv.CallVoidMethod (Handle, id_printerOnline_Lcom_zebra_sdk_printer_ZebraPrinterLinkOs_Ljava_lang_String_, new JValue (printer), new JValue (native_firmwareVersion));
			// Freed only after CallVoidMethod returns, because Java reads the string during the
			// call.
			JNIEnv.DeleteLocalRef (native_firmwareVersion);
		}

	}
}
