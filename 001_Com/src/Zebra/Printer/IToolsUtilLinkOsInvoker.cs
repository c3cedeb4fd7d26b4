/*
 * Wraps a Java object of class com/zebra/sdk/printer/ToolsUtilLinkOs so managed code can call it
 * through JNI as IToolsUtilLinkOs. The constructor first checks the handle against a class
 * reference looked up once for the type. It then keeps a global reference to the instance's own
 * runtime class, which every method-ID lookup and ThresholdClass use. Each public method resolves
 * its Java method ID on first use, caches it, and invokes it on the wrapped handle. The static n_
 * callbacks, reached through lazily built delegates, go the other way: they find the managed
 * object for a Java handle and call the matching interface method.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {
	[global::Android.Runtime.RegisterAttribute ("com/zebra/sdk/printer/ToolsUtilLinkOs", DoNotGenerateAcw=true)]
	internal class IToolsUtilLinkOsInvoker : global::Java.Lang.Object, global::Zebra.Printer.IToolsUtilLinkOs {

		/// <summary>
		/// Resolved when the type is first initialised and used only by Validate, so a missing Java
		/// class fails at that point.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/ToolsUtilLinkOs");
		
		/// <summary>
		/// Global reference owned by this instance; it is released in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed wrapper for the handle; transfer tells the runtime whether ownership
		/// of the JNI reference passes with it.
		/// </summary>
		public static new global::Zebra.Printer.IToolsUtilLinkOs GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Zebra.Printer.IToolsUtilLinkOs> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle of another Java class throws
		/// InvalidCastException before any wrapper state exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.ToolsUtilLinkOs"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing after the delete makes a repeated Dispose skip DeleteGlobalRef instead of
			// freeing the reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IToolsUtilLinkOsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference, valid only in the current JNI frame. It is
			// promoted to a global one before the local one is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Method IDs are looked up against this class rather than java_class_ref, so they come
		/// from the instance's actual runtime class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IToolsUtilLinkOsInvoker); }
		}

		/// <summary>
		/// Holds the wrapped delegate, created on the first request and reused afterwards.
		/// </summary>
		static Delegate cb_printDirectoryLabel;
#pragma warning disable 0169
		static Delegate GetPrintDirectoryLabelHandler ()
		{
			if (cb_printDirectoryLabel == null)
				cb_printDirectoryLabel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PrintDirectoryLabel);
			return cb_printDirectoryLabel;
		}

		/// <summary>
		/// DoNotTransfer because the Java side still owns the reference to the receiving object.
		/// </summary>
		static void n_PrintDirectoryLabel (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.IToolsUtilLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IToolsUtilLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PrintDirectoryLabel ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the method ID, zero until PrintDirectoryLabel first runs.
		/// </summary>
		IntPtr id_printDirectoryLabel;
		public void PrintDirectoryLabel ()
		{
			if (id_printDirectoryLabel == IntPtr.Zero)
				id_printDirectoryLabel = JNIEnv.GetMethodID (class_ref, "printDirectoryLabel", "()V");
				// Despite the indentation, this call is outside the if and runs on every
				// invocation.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_printDirectoryLabel);
		}

		static Delegate cb_printNetworkConfigurationLabel;
#pragma warning disable 0169
		static Delegate GetPrintNetworkConfigurationLabelHandler ()
		{
			if (cb_printNetworkConfigurationLabel == null)
				cb_printNetworkConfigurationLabel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PrintNetworkConfigurationLabel);
			return cb_printNetworkConfigurationLabel;
		}

		static void n_PrintNetworkConfigurationLabel (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.IToolsUtilLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IToolsUtilLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PrintNetworkConfigurationLabel ();
		}
#pragma warning restore 0169

		IntPtr id_printNetworkConfigurationLabel;
		public void PrintNetworkConfigurationLabel ()
		{
			if (id_printNetworkConfigurationLabel == IntPtr.Zero)
				id_printNetworkConfigurationLabel = JNIEnv.GetMethodID (class_ref, "printNetworkConfigurationLabel", "()V");
				// Like the other void methods, this call runs every time; only the ID lookup above
				// is conditional.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_printNetworkConfigurationLabel);
		}

		static Delegate cb_resetNetwork;
#pragma warning disable 0169
		static Delegate GetResetNetworkHandler ()
		{
			if (cb_resetNetwork == null)
				cb_resetNetwork = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ResetNetwork);
			return cb_resetNetwork;
		}

		static void n_ResetNetwork (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.IToolsUtilLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IToolsUtilLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResetNetwork ();
		}
#pragma warning restore 0169

		IntPtr id_resetNetwork;
		public void ResetNetwork ()
		{
			if (id_resetNetwork == IntPtr.Zero)
				id_resetNetwork = JNIEnv.GetMethodID (class_ref, "resetNetwork", "()V");
				// Runs on every call, whether or not the ID was just looked up.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_resetNetwork);
		}

		static Delegate cb_restoreNetworkDefaults;
#pragma warning disable 0169
		static Delegate GetRestoreNetworkDefaultsHandler ()
		{
			if (cb_restoreNetworkDefaults == null)
				cb_restoreNetworkDefaults = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RestoreNetworkDefaults);
			return cb_restoreNetworkDefaults;
		}

		static void n_RestoreNetworkDefaults (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.IToolsUtilLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IToolsUtilLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RestoreNetworkDefaults ();
		}
#pragma warning restore 0169

		IntPtr id_restoreNetworkDefaults;
		public void RestoreNetworkDefaults ()
		{
			if (id_restoreNetworkDefaults == IntPtr.Zero)
				id_restoreNetworkDefaults = JNIEnv.GetMethodID (class_ref, "restoreNetworkDefaults", "()V");
				// Runs on every call, whether or not the ID was just looked up.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_restoreNetworkDefaults);
		}

		static Delegate cb_setClock_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetClock_Ljava_lang_String_Handler ()
		{
			if (cb_setClock_Ljava_lang_String_ == null)
				cb_setClock_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetClock_Ljava_lang_String_);
			return cb_setClock_Ljava_lang_String_;
		}

		static void n_SetClock_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Zebra.Printer.IToolsUtilLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IToolsUtilLinkOs> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string; the caller still owns native_p0, so it
			// is not deleted here.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetClock (p0);
		}
#pragma warning restore 0169

		IntPtr id_setClock_Ljava_lang_String_;
		public void SetClock (string p0)
		{
			if (id_setClock_Ljava_lang_String_ == IntPtr.Zero)
				id_setClock_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setClock", "(Ljava/lang/String;)V");
			// NewString creates a JNI local reference for the argument. It is deleted right after
			// the call so that repeated calls do not accumulate local references.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setClock_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
