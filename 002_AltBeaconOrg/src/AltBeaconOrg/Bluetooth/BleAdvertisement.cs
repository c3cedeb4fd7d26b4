/*
 * Wraps a Java object from the org/altbeacon/bluetooth package so managed code can build one from
 * raw bytes and read its Pdu list. All JNI work resolves through the shared _members table. The
 * constructor copies the bytes into Java and runs the Java constructor, and the Pdus getter calls
 * Java getPdus and wraps the result. n_GetPdus and GetGetPdusHandler form the reverse path, from
 * Java into a managed Pdus.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeaconOrg.Bluetooth
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.bluetooth']/class[@name='BleAdvertisement']"
	[global::Android.Runtime.Register ("org/altbeacon/bluetooth/BleAdvertisement", DoNotGenerateAcw=true)]
	public class BleAdvertisement : global::Java.Lang.Object {

		/// <summary>
		/// Keyed by the Java class name; every handle, type and method call below is resolved
		/// through this one table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/bluetooth/BleAdvertisement", typeof (BleAdvertisement));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected BleAdvertisement (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.altbeacon.bluetooth']/class[@name='BleAdvertisement']/constructor[@name='BleAdvertisement' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register (".ctor", "([B)V", "")]
		public unsafe BleAdvertisement (byte[] bytes)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java peer is already attached, so no second Java object is built.
			if (Handle != IntPtr.Zero)
				return;

			// Copies the managed bytes into a new Java byte[] local reference, the single argument
			// for signature ([B)V.
			IntPtr native_bytes = global::Android.Runtime.JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bytes);
				var __r = _members.InstanceMethods.StartCreateInstance ("([B)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([B)V", this, __args);
			} finally {
				// Copies the Java array back into bytes, so changes made by the Java constructor
				// reach the caller, then frees the local reference; this runs even when
				// construction throws.
				if (bytes != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_bytes, bytes);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bytes);
					global::System.GC.KeepAlive (bytes);
				}
			}
		}

		/// <summary>
		/// Built once by GetGetPdusHandler, the connector named in the Register attribute on the
		/// Pdus getter, and then reused.
		/// </summary>
		static Delegate cb_getPdus;
		#pragma warning disable 0169
		static Delegate GetGetPdusHandler ()
		{
			if (cb_getPdus == null)
				cb_getPdus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPdus);
			return cb_getPdus;
		}

		static IntPtr n_GetPdus (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed wrapper for the Java receiver without taking over its reference,
			// reads Pdus (possibly a managed override) and returns the list as a local JNI handle.
			global::AltBeaconOrg.Bluetooth.BleAdvertisement __this = global::Java.Lang.Object.GetObject<global::AltBeaconOrg.Bluetooth.BleAdvertisement> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::AltBeaconOrg.Bluetooth.Pdu>.ToLocalJniHandle (__this.Pdus);
		}
		#pragma warning restore 0169

		public virtual unsafe global::System.Collections.Generic.IList<global::AltBeaconOrg.Bluetooth.Pdu> Pdus {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.bluetooth']/class[@name='BleAdvertisement']/method[@name='getPdus' and count(parameter)=0]"
			[Register ("getPdus", "()Ljava/util/List;", "GetGetPdusHandler")]
			get {
				const string __id = "getPdus.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<AltBeaconOrg.Bluetooth.Pdu>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
