/*
 * Lets managed code create the Java ProfileAssembler class and call its Java methods over JNI.
 * These are five add methods that take streams, a map or a string, plus begin, which takes an
 * output stream, and end. Each public method caches its Java method ID, turns its arguments into
 * JNI local references, calls into Java, then releases the references. Each method also has a
 * static callback and a lazily built delegate, so that Java can reach an override in a managed
 * subclass. The class handle, the constructor ID and every method ID are kept in static fields and
 * shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Android.Runtime;

namespace Com.Zebra.Sdk.Device.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.device.internal']/class[@name='ProfileAssembler']"
	[global::Android.Runtime.Register ("com/zebra/sdk/device/internal/ProfileAssembler", DoNotGenerateAcw=true)]
	public class ProfileAssembler : global::Java.Lang.Object {

		/// <summary>
		/// Cached JNI class reference, filled by the first read of class_ref and reused by every
		/// method ID lookup below.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// FindClass writes the resolved handle back into java_class_handle, so later reads skip
		/// the lookup.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/device/internal/ProfileAssembler", ref java_class_handle);
			}
		}

		/// <summary>
		/// With ThresholdType, this lets each wrapper tell whether the runtime object is exactly
		/// this class; a mismatch means a managed subclass, and calls then switch to nonvirtual
		/// dispatch on this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ProfileAssembler); }
		}

		/// <summary>
		/// Wraps an existing Java object handle instead of creating a new Java instance; transfer
		/// decides whether the wrapper takes over that reference.
		/// </summary>
		protected ProfileAssembler (IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method ID for the no-argument Java constructor, looked up only on the first direct
		/// construction of this exact type.
		/// </summary>
		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public ProfileAssembler () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the object is already bound to a Java instance, so a second
			// one must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java instance is built from the subclass type so that
			// its own Java counterpart is created; the cached base constructor ID would build the
			// base class instead.
			if (GetType () != typeof (ProfileAssembler)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// Creation is split into a start step and a finish step, and SetHandle takes ownership
			// of the new local reference in between.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Delegate built on first request for Java-to-managed calls of addAlerts; the Register
		/// attribute on AddAlerts names the getter below as its source.
		/// </summary>
		static Delegate cb_addAlerts_Ljava_io_InputStream_;
#pragma warning disable 0169
		static Delegate GetAddAlerts_Ljava_io_InputStream_Handler ()
		{
			if (cb_addAlerts_Ljava_io_InputStream_ == null)
				cb_addAlerts_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddAlerts_Ljava_io_InputStream_);
			return cb_addAlerts_Ljava_io_InputStream_;
		}

		/// <summary>
		/// Runs when Java calls addAlerts on an object whose managed class overrides AddAlerts: it
		/// finds the managed wrapper for the Java this, wraps the Java InputStream as a Stream
		/// without taking its reference, and calls the virtual method.
		/// </summary>
		static void n_AddAlerts_Ljava_io_InputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.IO.Stream p0 = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddAlerts (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Java method ID for addAlerts, resolved against this class on the first call and reused
		/// afterwards.
		/// </summary>
		static IntPtr id_addAlerts_Ljava_io_InputStream_;
		[global::Android.Runtime.Register ("addAlerts", "(Ljava/io/InputStream;)V", "GetAddAlerts_Ljava_io_InputStream_Handler")]
		public virtual void AddAlerts (global::System.IO.Stream p0)
		{
			if (id_addAlerts_Ljava_io_InputStream_ == IntPtr.Zero)
				id_addAlerts_Ljava_io_InputStream_ = JNIEnv.GetMethodID (class_ref, "addAlerts", "(Ljava/io/InputStream;)V");
			// The managed Stream becomes a new local JNI reference that lives only for this call.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (native_p0);
			// For the exact type, a normal virtual call lets Java pick any override. For a
			// subclass, a nonvirtual call runs this class's Java code, so a base call from a
			// managed override reaches the Java implementation instead of re-entering the
			// override.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addAlerts_Ljava_io_InputStream_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addAlerts", "(Ljava/io/InputStream;)V"), __args);
			// Deleting the local reference stops the JNI local table from growing across repeated
			// calls; GC.KeepAlive keeps the Stream from being collected before the Java call
			// returns.
			JNIEnv.DeleteLocalRef (native_p0);
			GC.KeepAlive (p0);
		}

		static Delegate cb_addFiles_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetAddFiles_Ljava_util_Map_Handler ()
		{
			if (cb_addFiles_Ljava_util_Map_ == null)
				cb_addFiles_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddFiles_Ljava_util_Map_);
			return cb_addFiles_Ljava_util_Map_;
		}

		static void n_AddFiles_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java Map is viewed as a dictionary of string keys to Stream values, without
			// taking ownership of its handle.
			global::System.Collections.Generic.IDictionary<string, global::System.IO.Stream> p0 = global::Android.Runtime.JavaDictionary<string, global::System.IO.Stream>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddFiles (p0);
		}
#pragma warning restore 0169

		static IntPtr id_addFiles_Ljava_util_Map_;
		[global::Android.Runtime.Register ("addFiles", "(Ljava/util/Map;)V", "GetAddFiles_Ljava_util_Map_Handler")]
		public virtual void AddFiles (global::System.Collections.Generic.IDictionary<string, global::System.IO.Stream> p0)
		{
			if (id_addFiles_Ljava_util_Map_ == IntPtr.Zero)
				id_addFiles_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "addFiles", "(Ljava/util/Map;)V");
			// The dictionary is handed to Java as a local reference to a Java Map, which is
			// released after the call.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, global::System.IO.Stream>.ToLocalJniHandle (p0);
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (native_p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addFiles_Ljava_util_Map_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addFiles", "(Ljava/util/Map;)V"), __args);
			JNIEnv.DeleteLocalRef (native_p0);
			GC.KeepAlive (p0);
		}

		static Delegate cb_addFirmware_Ljava_lang_String_Ljava_io_InputStream_;
#pragma warning disable 0169
		static Delegate GetAddFirmware_Ljava_lang_String_Ljava_io_InputStream_Handler ()
		{
			if (cb_addFirmware_Ljava_lang_String_Ljava_io_InputStream_ == null)
				cb_addFirmware_Ljava_lang_String_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddFirmware_Ljava_lang_String_Ljava_io_InputStream_);
			return cb_addFirmware_Ljava_lang_String_Ljava_io_InputStream_;
		}

		static void n_AddFirmware_Ljava_lang_String_Ljava_io_InputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a managed string and the InputStream is wrapped
			// before the override is called.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::System.IO.Stream p1 = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AddFirmware (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_addFirmware_Ljava_lang_String_Ljava_io_InputStream_;
		[global::Android.Runtime.Register ("addFirmware", "(Ljava/lang/String;Ljava/io/InputStream;)V", "GetAddFirmware_Ljava_lang_String_Ljava_io_InputStream_Handler")]
		public virtual void AddFirmware (string p0, global::System.IO.Stream p1)
		{
			if (id_addFirmware_Ljava_lang_String_Ljava_io_InputStream_ == IntPtr.Zero)
				id_addFirmware_Ljava_lang_String_Ljava_io_InputStream_ = JNIEnv.GetMethodID (class_ref, "addFirmware", "(Ljava/lang/String;Ljava/io/InputStream;)V");
			// The string and the stream each become a local reference, and both are deleted after
			// the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p1);
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addFirmware_Ljava_lang_String_Ljava_io_InputStream_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addFirmware", "(Ljava/lang/String;Ljava/io/InputStream;)V"), __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p1);
		}

		static Delegate cb_addSettings_Ljava_io_InputStream_;
#pragma warning disable 0169
		static Delegate GetAddSettings_Ljava_io_InputStream_Handler ()
		{
			if (cb_addSettings_Ljava_io_InputStream_ == null)
				cb_addSettings_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddSettings_Ljava_io_InputStream_);
			return cb_addSettings_Ljava_io_InputStream_;
		}

		static void n_AddSettings_Ljava_io_InputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Like the addAlerts callback, this wraps the incoming InputStream without taking
			// ownership before calling AddSettings.
			global::System.IO.Stream p0 = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddSettings (p0);
		}
#pragma warning restore 0169

		static IntPtr id_addSettings_Ljava_io_InputStream_;
		[global::Android.Runtime.Register ("addSettings", "(Ljava/io/InputStream;)V", "GetAddSettings_Ljava_io_InputStream_Handler")]
		public virtual void AddSettings (global::System.IO.Stream p0)
		{
			if (id_addSettings_Ljava_io_InputStream_ == IntPtr.Zero)
				id_addSettings_Ljava_io_InputStream_ = JNIEnv.GetMethodID (class_ref, "addSettings", "(Ljava/io/InputStream;)V");
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (native_p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addSettings_Ljava_io_InputStream_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addSettings", "(Ljava/io/InputStream;)V"), __args);
			JNIEnv.DeleteLocalRef (native_p0);
			GC.KeepAlive (p0);
		}

		static Delegate cb_addSupplement_Ljava_io_InputStream_;
#pragma warning disable 0169
		static Delegate GetAddSupplement_Ljava_io_InputStream_Handler ()
		{
			if (cb_addSupplement_Ljava_io_InputStream_ == null)
				cb_addSupplement_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddSupplement_Ljava_io_InputStream_);
			return cb_addSupplement_Ljava_io_InputStream_;
		}

		static void n_AddSupplement_Ljava_io_InputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming InputStream is wrapped without taking ownership and passed to the
			// AddSupplement override.
			global::System.IO.Stream p0 = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddSupplement (p0);
		}
#pragma warning restore 0169

		static IntPtr id_addSupplement_Ljava_io_InputStream_;
		[global::Android.Runtime.Register ("addSupplement", "(Ljava/io/InputStream;)V", "GetAddSupplement_Ljava_io_InputStream_Handler")]
		public virtual void AddSupplement (global::System.IO.Stream p0)
		{
			if (id_addSupplement_Ljava_io_InputStream_ == IntPtr.Zero)
				id_addSupplement_Ljava_io_InputStream_ = JNIEnv.GetMethodID (class_ref, "addSupplement", "(Ljava/io/InputStream;)V");
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (native_p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addSupplement_Ljava_io_InputStream_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addSupplement", "(Ljava/io/InputStream;)V"), __args);
			JNIEnv.DeleteLocalRef (native_p0);
			GC.KeepAlive (p0);
		}

		static Delegate cb_begin_Ljava_io_OutputStream_;
#pragma warning disable 0169
		static Delegate GetBegin_Ljava_io_OutputStream_Handler ()
		{
			if (cb_begin_Ljava_io_OutputStream_ == null)
				cb_begin_Ljava_io_OutputStream_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Begin_Ljava_io_OutputStream_);
			return cb_begin_Ljava_io_OutputStream_;
		}

		static void n_Begin_Ljava_io_OutputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Unlike the add callbacks, this wraps a Java OutputStream, through
			// OutputStreamInvoker.
			global::System.IO.Stream p0 = global::Android.Runtime.OutputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Begin (p0);
		}
#pragma warning restore 0169

		static IntPtr id_begin_Ljava_io_OutputStream_;
		[global::Android.Runtime.Register ("begin", "(Ljava/io/OutputStream;)V", "GetBegin_Ljava_io_OutputStream_Handler")]
		public virtual void Begin (global::System.IO.Stream p0)
		{
			if (id_begin_Ljava_io_OutputStream_ == IntPtr.Zero)
				id_begin_Ljava_io_OutputStream_ = JNIEnv.GetMethodID (class_ref, "begin", "(Ljava/io/OutputStream;)V");
			// OutputStreamAdapter gives Java an OutputStream handle backed by the managed stream;
			// this is the only method here whose stream is written to rather than read.
			IntPtr native_p0 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p0);
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (native_p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_begin_Ljava_io_OutputStream_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "begin", "(Ljava/io/OutputStream;)V"), __args);
			JNIEnv.DeleteLocalRef (native_p0);
			GC.KeepAlive (p0);
		}

		static Delegate cb_end;
#pragma warning disable 0169
		static Delegate GetEndHandler ()
		{
			if (cb_end == null)
				cb_end = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_End);
			return cb_end;
		}

		static void n_End (IntPtr jnienv, IntPtr native__this)
		{
			// No arguments need converting; only the Java this is resolved to its managed wrapper
			// before End runs.
			global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Device.Internal.ProfileAssembler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.End ();
		}
#pragma warning restore 0169

		static IntPtr id_end;
		[global::Android.Runtime.Register ("end", "()V", "GetEndHandler")]
		public virtual void End ()
		{
			if (id_end == IntPtr.Zero)
				id_end = JNIEnv.GetMethodID (class_ref, "end", "()V");
			// With no arguments there is no argument array and no local reference to release, but
			// dispatch still follows the exact-type rule.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_end);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "end", "()V"));
		}

	}
}
