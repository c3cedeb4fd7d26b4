/*
 * Abstract managed peer that declares only SimpleConnectionName and leaves it to subclasses. When
 * Java calls getSimpleConnectionName on a managed subclass's Java object, the cached handler
 * routes the call through n_GetSimpleConnectionName to the managed override.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {

	/// <summary>
	/// A connection with a printing channel and a status channel to the same printer.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/MultichannelConnection", DoNotGenerateAcw=true)]
	public abstract class MultichannelConnection : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/comm/MultichannelConnection", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MultichannelConnection); }
		}

		protected MultichannelConnection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate made on the first request from native registration and reused afterwards.
		/// </summary>
		static Delegate cb_getSimpleConnectionName;
#pragma warning disable 0169
		static Delegate GetGetSimpleConnectionNameHandler ()
		{
			if (cb_getSimpleConnectionName == null)
				cb_getSimpleConnectionName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSimpleConnectionName);
			return cb_getSimpleConnectionName;
		}

		static IntPtr n_GetSimpleConnectionName (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.MultichannelConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.MultichannelConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The override's string goes back to Java as a new local string reference.
			return JNIEnv.NewString (__this.SimpleConnectionName);
		}
#pragma warning restore 0169

		/// <summary>
		/// Subclasses must implement this; the Register attribute ties it to the Java getter and
		/// its handler.
		/// </summary>
		public abstract string SimpleConnectionName {
			[global::Android.Runtime.Register ("getSimpleConnectionName", "()Ljava/lang/String;", "GetGetSimpleConnectionNameHandler")] get;
		}
	}
}
