/*
 * Exposes a Java Beacon's three identifiers, its received signal strength and its transmit power
 * as read-only properties. Each getter calls the matching Java getter through the shared member
 * table. The call uses an id made of the Java method name, a dot and the JNI signature. Object
 * results are wrapped as Identifier peers, and int results pass straight through.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeaconOrg.BoundBeacon
{
	/// <summary>
	/// A beacon seen while ranging: its identifiers, its calibrated transmit power and the signal strength received.
	/// </summary>
	[global::Android.Runtime.Register ("org/altbeacon/beacon/Beacon", DoNotGenerateAcw=true)]
	public class Beacon : global::Java.Lang.Object {

		/// <summary>
		/// Shared by every getter below; its InstanceMethods member resolves each method id against
		/// org/altbeacon/beacon/Beacon.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/Beacon", typeof (Beacon));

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

		protected Beacon (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public unsafe global::AltBeaconOrg.BoundBeacon.Identifier Id1 {
			[Register ("getId1", "()Lorg/altbeacon/beacon/Identifier;", "")]
			get {
				const string __id = "getId1.()Lorg/altbeacon/beacon/Identifier;";
				// Nonvirtual invocation runs the Java Beacon implementation of getId1 even when
				// the Java object belongs to a subclass; passing null means no arguments.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the local reference to GetObject, which then owns and
				// releases it; Id2 and Id3 follow the same pattern.
				return global::Java.Lang.Object.GetObject<global::AltBeaconOrg.BoundBeacon.Identifier> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::AltBeaconOrg.BoundBeacon.Identifier Id2 {
			[Register ("getId2", "()Lorg/altbeacon/beacon/Identifier;", "")]
			get {
				const string __id = "getId2.()Lorg/altbeacon/beacon/Identifier;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::AltBeaconOrg.BoundBeacon.Identifier> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::AltBeaconOrg.BoundBeacon.Identifier Id3 {
			[Register ("getId3", "()Lorg/altbeacon/beacon/Identifier;", "")]
			get {
				const string __id = "getId3.()Lorg/altbeacon/beacon/Identifier;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::AltBeaconOrg.BoundBeacon.Identifier> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe int Rssi {
			[Register ("getRssi", "()I", "")]
			get {
				const string __id = "getRssi.()I";
				// A Java int maps directly to a C# int, so no wrapping or reference release is
				// needed.
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		public unsafe int TxPower {
			[Register ("getTxPower", "()I", "")]
			get {
				const string __id = "getTxPower.()I";
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}
	}
}
