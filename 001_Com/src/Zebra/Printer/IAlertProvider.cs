/*
 * Lets managed code and Java code call each other through the Java AlertProvider interface.
 * IAlertProvider declares each Java method with its JNI name and signature, and
 * IAlertProviderInvoker implements it for Java objects reached only through a handle. Calls going
 * out look up and cache a method ID, convert arguments to JNI values and call the Java method.
 * Calls coming in from Java go through a static handler getter, which builds a cached delegate to
 * an n_ method; that method turns the raw handles back into managed objects and calls the
 * interface member. Alert lists cross the boundary as java.util.List through JavaList.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Zebra.Printer
{
	[Register ("com/zebra/sdk/printer/AlertProvider")]
	public partial interface IAlertProvider : global::Java.Lang.IObject
	{

		/// <summary>
		/// Each Register attribute names the Java method, its exact JNI signature and the static
		/// handler getter in the invoker; if the signature does not match the Java method, the
		/// method ID lookup fails when the member is first used.
		/// </summary>
		[Register ("getConfiguredAlerts", "()Ljava/util/List;", "GetGetConfiguredAlertsHandler")]
		IList<PrinterAlert> ConfiguredAlerts { get; }

		[Register ("configureAlert", "(Lcom/zebra/sdk/printer/PrinterAlert;)V", "GetConfigureAlert_Lcom_zebra_sdk_printer_PrinterAlert_Handler")]
		void ConfigureAlert (PrinterAlert alert);

		/// <summary>
		/// The list crosses the boundary as a java.util.List, so the invoker converts it with
		/// JavaList on the way out and on the way in.
		/// </summary>
		[Register ("configureAlerts", "(Ljava/util/List;)V", "GetConfigureAlerts_Ljava_util_List_Handler")]
		void ConfigureAlerts (IList<PrinterAlert> p0);

		[Register ("removeAlert", "(Lcom/zebra/sdk/printer/PrinterAlert;)V", "GetRemoveAlert_Lcom_zebra_sdk_printer_PrinterAlert_Handler")]
		void RemoveAlert (PrinterAlert alert);

		[Register ("removeAllAlerts", "()V", "GetRemoveAllAlertsHandler")]
		void RemoveAllAlerts ();

	}

	/// <summary>
	/// DoNotGenerateAcw=true stops the build from producing an Android callable wrapper, because
	/// the Java type this wraps already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/AlertProvider", DoNotGenerateAcw=true)]
	internal class IAlertProviderInvoker : global::Java.Lang.Object, IAlertProvider
	{
		/// <summary>
		/// Resolved once, when the type is initialized; it is used only by Validate to check
		/// incoming handles.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/AlertProvider");
		/// <summary>
		/// A global reference to the object's own runtime class, not to the interface; every method
		/// ID below is looked up on it.
		/// </summary>
		IntPtr class_ref;

		public static global::Zebra.Printer.IAlertProvider GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			// The transfer value says whether the wrapper takes over the handle's reference or
			// leaves it with the caller.
			return global::Java.Lang.Object.GetObject<global::Zebra.Printer.IAlertProvider> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle whose object does not implement the
		/// interface throws InvalidCastException before any wrapper state is set up.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.AlertProvider"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The global reference is released only once and then zeroed, so a second Dispose does
			// not delete it again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAlertProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid in the current native
			// frame, so it is promoted to a global reference for the invoker's lifetime and the
			// local one is freed at once to release its slot.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the object's runtime class and the invoker type as the
		/// class and type to use for its calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IAlertProviderInvoker); }
		}

		/// <summary>
		/// Cached so the same delegate is returned on every request and stays reachable while Java
		/// can call it.
		/// </summary>
		static Delegate cb_getConfiguredAlerts;
#pragma warning disable 0169
		static Delegate GetGetConfiguredAlertsHandler ()
		{
			// Created lazily on the first request; JNINativeWrapper.CreateDelegate wraps
			// n_GetConfiguredAlerts so it can be bound to the Java method.
			if (cb_getConfiguredAlerts == null)
				cb_getConfiguredAlerts = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConfiguredAlerts);
			return cb_getConfiguredAlerts;
		}

		static IntPtr n_GetConfiguredAlerts (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference belongs to the calling Java frame and
			// must not be released here.
			global::Zebra.Printer.IAlertProvider __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IAlertProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to a Java list as the return
			// value.
			return JavaList<global::Zebra.Printer.PrinterAlert>.ToLocalJniHandle (__this.ConfiguredAlerts);
		}
#pragma warning restore 0169

		/// <summary>
		/// Zero until the first call; the lookup is then reused for this instance.
		/// </summary>
		IntPtr id_getConfiguredAlerts;
		public IList<global::Zebra.Printer.PrinterAlert> ConfiguredAlerts {
			get {
				if (id_getConfiguredAlerts == IntPtr.Zero)
					id_getConfiguredAlerts = JNIEnv.GetMethodID (class_ref, "getConfiguredAlerts", "()Ljava/util/List;");
				// CallObjectMethod returns a local reference; TransferLocalRef makes the returned
				// JavaList own it and release it.
				return JavaList<global::Zebra.Printer.PrinterAlert>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getConfiguredAlerts), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
#pragma warning disable 0169
		static Delegate GetConfigureAlert_Lcom_zebra_sdk_printer_PrinterAlert_Handler ()
		{
			if (cb_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_ == null)
				cb_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConfigureAlert_Lcom_zebra_sdk_printer_PrinterAlert_);
			return cb_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
		}

		static void n_ConfigureAlert_Lcom_zebra_sdk_printer_PrinterAlert_ (IntPtr jnienv, IntPtr native__this, IntPtr native_alert)
		{
			global::Zebra.Printer.IAlertProvider __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IAlertProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Printer.PrinterAlert alert = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (native_alert, JniHandleOwnership.DoNotTransfer);
			__this.ConfigureAlert (alert);
		}
#pragma warning restore 0169

		IntPtr id_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
		public void ConfigureAlert (global::Zebra.Printer.PrinterAlert alert)
		{
			if (id_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_ == IntPtr.Zero)
				id_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_ = JNIEnv.GetMethodID (class_ref, "configureAlert", "(Lcom/zebra/sdk/printer/PrinterAlert;)V");
			// The alert is passed by its own handle, so no new reference is created and none has
			// to be deleted.
			JNIEnv.CallVoidMethod (Handle, id_configureAlert_Lcom_zebra_sdk_printer_PrinterAlert_, new JValue (alert));
		}

		static Delegate cb_configureAlerts_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetConfigureAlerts_Ljava_util_List_Handler ()
		{
			if (cb_configureAlerts_Ljava_util_List_ == null)
				cb_configureAlerts_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConfigureAlerts_Ljava_util_List_);
			return cb_configureAlerts_Ljava_util_List_;
		}

		static void n_ConfigureAlerts_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Zebra.Printer.IAlertProvider __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IAlertProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Zebra.Printer.PrinterAlert> p0 = JavaList<global::Zebra.Printer.PrinterAlert>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ConfigureAlerts (p0);
		}
#pragma warning restore 0169

		IntPtr id_configureAlerts_Ljava_util_List_;
		public void ConfigureAlerts (IList<global::Zebra.Printer.PrinterAlert> p0)
		{
			if (id_configureAlerts_Ljava_util_List_ == IntPtr.Zero)
				id_configureAlerts_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "configureAlerts", "(Ljava/util/List;)V");
			// Builds a Java list from the managed list as a new local reference.
			IntPtr native_p0 = JavaList<global::Zebra.Printer.PrinterAlert>.ToLocalJniHandle (p0);
			JNIEnv.CallVoidMethod (Handle, id_configureAlerts_Ljava_util_List_, new JValue (native_p0));
			// Deleted once the Java method returns; otherwise repeated calls within one native
			// frame would keep filling the local reference table.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
#pragma warning disable 0169
		static Delegate GetRemoveAlert_Lcom_zebra_sdk_printer_PrinterAlert_Handler ()
		{
			if (cb_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_ == null)
				cb_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveAlert_Lcom_zebra_sdk_printer_PrinterAlert_);
			return cb_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
		}

		static void n_RemoveAlert_Lcom_zebra_sdk_printer_PrinterAlert_ (IntPtr jnienv, IntPtr native__this, IntPtr native_alert)
		{
			global::Zebra.Printer.IAlertProvider __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IAlertProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Zebra.Printer.PrinterAlert alert = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (native_alert, JniHandleOwnership.DoNotTransfer);
			__this.RemoveAlert (alert);
		}
#pragma warning restore 0169

		IntPtr id_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_;
		public void RemoveAlert (global::Zebra.Printer.PrinterAlert alert)
		{
			if (id_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_ == IntPtr.Zero)
				id_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_ = JNIEnv.GetMethodID (class_ref, "removeAlert", "(Lcom/zebra/sdk/printer/PrinterAlert;)V");
			JNIEnv.CallVoidMethod (Handle, id_removeAlert_Lcom_zebra_sdk_printer_PrinterAlert_, new JValue (alert));
		}

		static Delegate cb_removeAllAlerts;
#pragma warning disable 0169
		static Delegate GetRemoveAllAlertsHandler ()
		{
			if (cb_removeAllAlerts == null)
				cb_removeAllAlerts = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RemoveAllAlerts);
			return cb_removeAllAlerts;
		}

		/// <summary>
		/// Called from Java when Java code calls removeAllAlerts on a managed implementation of the
		/// interface.
		/// </summary>
		static void n_RemoveAllAlerts (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.IAlertProvider __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IAlertProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RemoveAllAlerts ();
		}
#pragma warning restore 0169

		IntPtr id_removeAllAlerts;
		public void RemoveAllAlerts ()
		{
			if (id_removeAllAlerts == IntPtr.Zero)
				id_removeAllAlerts = JNIEnv.GetMethodID (class_ref, "removeAllAlerts", "()V");
			// Takes no arguments, matching the ()V signature.
			JNIEnv.CallVoidMethod (Handle, id_removeAllAlerts);
		}

	}
}
