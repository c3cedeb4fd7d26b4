/*
 * Wraps the Java BeaconParser class over JNI. The constructor creates the Java object, and
 * SetBeaconLayout hands a layout string to the Java setBeaconLayout and wraps the parser that call
 * returns. Every call finds its Java method through the shared _members table by a
 * name-and-signature string.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeaconOrg.BoundBeacon
{
	/// <summary>
	/// Reads the beacons of one advertisement layout out of Bluetooth LE advertisements.
	/// </summary>
	[global::Android.Runtime.Register ("org/altbeacon/beacon/BeaconParser", DoNotGenerateAcw=true)]
	public class BeaconParser : global::Java.Lang.Object {

		/// <summary>
		/// Holds the Java class and the constructor and method ids, keyed by each __id string.
		/// Every member of this wrapper calls Java through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/BeaconParser", typeof (BeaconParser));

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

		protected BeaconParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe BeaconParser ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A peer whose Java object already exists keeps that object, so no second Java
			// instance is created.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		[Register ("setBeaconLayout", "(Ljava/lang/String;)Lorg/altbeacon/beacon/BeaconParser;", "")]
		public unsafe global::AltBeaconOrg.BoundBeacon.BeaconParser SetBeaconLayout (string beaconLayout)
		{
			const string __id = "setBeaconLayout.(Ljava/lang/String;)Lorg/altbeacon/beacon/BeaconParser;";
			// The layout is copied into a Java string local reference. The finally block frees it
			// even when the call throws.
			IntPtr native_beaconLayout = JNIEnv.NewString (beaconLayout);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_beaconLayout);
				// The call is nonvirtual, so the setBeaconLayout declared on the Java BeaconParser
				// class is the one that runs.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// GetObject takes ownership of the returned local reference and gives back a
				// managed BeaconParser for it.
				return global::Java.Lang.Object.GetObject<global::AltBeaconOrg.BoundBeacon.BeaconParser> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_beaconLayout);
			}
		}
	}
}
