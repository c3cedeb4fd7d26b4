/*
 * Wraps a Java FirmwareUpdateHandlerBase object for managed callers and sends calls from Java back
 * to managed implementations, limited to the download complete and progress callbacks. It repeats
 * the invoker pattern of the combined handler without the reconnection callback: a type check when
 * constructed, a global reference to the runtime class, method IDs fetched on first use, and
 * cached delegates for calls coming in from Java.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer
{

	/// <summary>
	/// DoNotGenerateAcw=true because the Java type is already defined and needs no generated
	/// Android callable wrapper.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/FirmwareUpdateHandlerBase", DoNotGenerateAcw=true)]
	internal class IFirmwareUpdateHandlerBaseInvoker : global::Java.Lang.Object, IFirmwareUpdateHandlerBase
	{
		/// <summary>
		/// Used only to reject handles whose object does not implement the base Java interface.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/FirmwareUpdateHandlerBase");
		IntPtr class_ref;

		public static global::Zebra.Printer.IFirmwareUpdateHandlerBase GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandlerBase> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// On failure the message names the object's actual Java class and the expected
			// interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.FirmwareUpdateHandlerBase"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete keeps a repeated Dispose from releasing the same global
			// reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The local class reference lasts only for the current native frame, so it is made global
		/// before being deleted.
		/// </summary>
		public IFirmwareUpdateHandlerBaseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IFirmwareUpdateHandlerBaseInvoker); }
		}

		/// <summary>
		/// Built lazily by its getter and reused, so Java keeps calling the same delegate.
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
			// DoNotTransfer because the receiver reference belongs to the Java caller's frame.
			global::Zebra.Printer.IFirmwareUpdateHandlerBase __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandlerBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareDownloadComplete ();
		}
#pragma warning restore 0169

		IntPtr id_firmwareDownloadComplete;
		public void FirmwareDownloadComplete ()
		{
			// Looked up on the object's runtime class the first time it is needed and reused for
			// later calls on this instance.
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
			global::Zebra.Printer.IFirmwareUpdateHandlerBase __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFirmwareUpdateHandlerBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ProgressUpdate (bytesWritten, totalBytes);
		}
#pragma warning restore 0169

		IntPtr id_progressUpdate_II;
		public void ProgressUpdate (int bytesWritten, int totalBytes)
		{
			if (id_progressUpdate_II == IntPtr.Zero)
				id_progressUpdate_II = JNIEnv.GetMethodID (class_ref, "progressUpdate", "(II)V");
			// The two ints are passed in signature order; Java progress values go straight through
			// with no conversion or range check.
			JNIEnv.CallVoidMethod (Handle, id_progressUpdate_II, new JValue (bytesWritten), new JValue (totalBytes));
		}
	}
}
