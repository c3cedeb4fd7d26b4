/*
 * Wraps a Java class that keeps static connection-building state. This state is a set of
 * implementing connection classes and a verbosity flag. The class also offers static calls that
 * add or remove a connection class and build a connection from a string. Each static member looks
 * up its JNI field or method ID on first use and caches it in a static IntPtr, then calls through
 * class_ref. Build converts the Java result into a managed connection interface, and the other
 * calls return nothing or a flag.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal {
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/ConnectionBuilderInternal", DoNotGenerateAcw=true)]
	public class ConnectionBuilderInternal : global::Java.Lang.Object {

		/// <summary>
		/// The getter and setter share this field ID, and whichever runs first looks it up.
		/// </summary>
		static IntPtr implementingClasses_jfieldId;

		[global::Android.Runtime.Register ("implementingClasses")]
		public static global::System.Collections.ICollection ImplementingClasses {
			get  {
				if (implementingClasses_jfieldId == IntPtr.Zero)
					implementingClasses_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "implementingClasses", "Ljava/util/Set;");
				// Each get reads the Java field again and wraps the returned Set. The wrapper
				// takes ownership of the local reference, so changes made through it act on the
				// Java set itself.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, implementingClasses_jfieldId);
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set  {
				if (implementingClasses_jfieldId == IntPtr.Zero)
					implementingClasses_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "implementingClasses", "Ljava/util/Set;");
				// The value is converted to a Java set reference and stored in the static field.
				// The temporary local reference can then be deleted, because the Java field now
				// refers to the object.
				IntPtr native_value = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);JNIEnv.SetStaticField (class_ref, implementingClasses_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
						}
		}

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/ConnectionBuilderInternal", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConnectionBuilderInternal); }
		}

		protected ConnectionBuilderInternal (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public ConnectionBuilderInternal () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the activation constructor has already supplied a handle.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// Subclasses are created by their runtime Java type instead of through the cached
				// constructor ID of this class.
				if (GetType () != typeof (ConnectionBuilderInternal)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_isConnBuilderVerbose;
		/// <summary>
		/// The property is read-only; the flag is changed only through SetConnBuilderVerbosity.
		/// </summary>
		public static unsafe bool IsConnBuilderVerbose {
			[global::Android.Runtime.Register ("isConnBuilderVerbose", "()Z", "GetIsConnBuilderVerboseHandler")]
			get {
				if (id_isConnBuilderVerbose == IntPtr.Zero)
					id_isConnBuilderVerbose = JNIEnv.GetStaticMethodID (class_ref, "isConnBuilderVerbose", "()Z");
				// Reads the flag from Java on every access, so the result reflects the most recent
				// SetConnBuilderVerbosity call.
				return JNIEnv.CallStaticBooleanMethod  (class_ref, id_isConnBuilderVerbose);
			}
		}

		static IntPtr id_addConnectionType_Ljava_lang_Class_;
		[global::Android.Runtime.Register ("addConnectionType", "(Ljava/lang/Class;)V", "")]
		public static unsafe void AddConnectionType (global::Java.Lang.Class p0)
		{
			if (id_addConnectionType_Ljava_lang_Class_ == IntPtr.Zero)
				id_addConnectionType_Ljava_lang_Class_ = JNIEnv.GetStaticMethodID (class_ref, "addConnectionType", "(Ljava/lang/Class;)V");
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Calls the static Java method with the class object as the single argument.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_addConnectionType_Ljava_lang_Class_, __args);
			// Keeps p0 reachable until the JNI call that reads its handle has returned.
			GC.KeepAlive (p0);
		}

		static IntPtr id_build_Ljava_lang_String_;
		[global::Android.Runtime.Register ("build", "(Ljava/lang/String;)Lcom/zebra/sdk/comm/Connection;", "")]
		public static unsafe global::Zebra.Communications.IConnection Build (string p0)
		{
			if (id_build_Ljava_lang_String_ == IntPtr.Zero)
				id_build_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "build", "(Ljava/lang/String;)Lcom/zebra/sdk/comm/Connection;");
			// The string becomes a JNI local reference, which is deleted only after the Java
			// result has been wrapped.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			// TransferLocalRef hands ownership of the returned handle to the managed wrapper, so
			// no separate delete is needed for it.
			global::Zebra.Communications.IConnection __ret = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (JNIEnv.CallStaticObjectMethod  (class_ref, id_build_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_removeConnectionType_Ljava_lang_Class_;
		[global::Android.Runtime.Register ("removeConnectionType", "(Ljava/lang/Class;)V", "")]
		public static unsafe void RemoveConnectionType (global::Java.Lang.Class p0)
		{
			if (id_removeConnectionType_Ljava_lang_Class_ == IntPtr.Zero)
				id_removeConnectionType_Ljava_lang_Class_ = JNIEnv.GetStaticMethodID (class_ref, "removeConnectionType", "(Ljava/lang/Class;)V");
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_removeConnectionType_Ljava_lang_Class_, __args);
			// Keeps p0 reachable until the static call that removes the class has returned.
			GC.KeepAlive (p0);
		}

		static IntPtr id_setConnBuilderVerbosity_Z;
		[global::Android.Runtime.Register ("setConnBuilderVerbosity", "(Z)V", "")]
		public static unsafe void SetConnBuilderVerbosity (bool p0)
		{
			if (id_setConnBuilderVerbosity_Z == IntPtr.Zero)
				id_setConnBuilderVerbosity_Z = JNIEnv.GetStaticMethodID (class_ref, "setConnBuilderVerbosity", "(Z)V");
			JValue *__args = stackalloc JValue [1];
			// A bool is passed by value in the JValue, so there is no managed object to keep alive
			// after the call.
			__args [0] = new JValue (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setConnBuilderVerbosity_Z, __args);
		}
	}
}
