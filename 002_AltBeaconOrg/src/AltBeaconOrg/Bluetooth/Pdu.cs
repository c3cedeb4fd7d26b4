/*
 * Managed peer of the Java Pdu class, using the Java.Interop member table instead of a hand-kept
 * class handle.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeaconOrg.Bluetooth
{
	/// <summary>
	/// One protocol data unit of a Bluetooth LE advertisement.
	/// </summary>
	[global::Android.Runtime.Register ("org/altbeacon/bluetooth/Pdu", DoNotGenerateAcw=true)]
	public class Pdu : global::Java.Lang.Object {

		/// <summary>
		/// One XAPeerMembers per class, built from the Java class name and this type; class_ref,
		/// ThresholdClass and ThresholdType all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/bluetooth/Pdu", typeof (Pdu));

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

		/// <summary>
		/// Wraps an existing Java reference; ownership of the handle follows transfer.
		/// </summary>
		protected Pdu (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
