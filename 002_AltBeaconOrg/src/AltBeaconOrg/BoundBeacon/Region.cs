/*
 * Wraps the Java Region class over JNI. A region is built from a unique id and either a list of
 * identifiers or up to three single identifiers. Getters read its identifiers and id back, and
 * HasSameIdentifiers compares it with another region. Each constructor makes temporary Java
 * references for its arguments and frees them in finally. It also keeps the managed argument
 * wrappers alive until the Java call has returned.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeaconOrg.BoundBeacon
{
	/// <summary>
	/// A set of beacons to range, named by a unique id and matched on up to three identifiers; a null identifier matches any.
	/// </summary>
	[global::Android.Runtime.Register ("org/altbeacon/beacon/Region", DoNotGenerateAcw=true)]
	public class Region : global::Java.Lang.Object {

		/// <summary>
		/// Caches the Java Region class and the constructor and method ids looked up by the __id
		/// strings below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/Region", typeof (Region));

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

		protected Region (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(Ljava/lang/String;Ljava/util/List;)V", "")]
		public unsafe Region (string uniqueId, IList<global::AltBeaconOrg.BoundBeacon.Identifier> identifiers)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/lang/String;Ljava/util/List;)V";

			// A peer whose Java object already exists keeps it, so no second Java Region is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_uniqueId = JNIEnv.NewString (uniqueId);
			// The managed list is turned into a java.util.List local reference so Java can read
			// the identifiers. That reference is deleted in finally along with the unique id
			// string.
			IntPtr native_identifiers = global::Android.Runtime.JavaList<global::AltBeaconOrg.BoundBeacon.Identifier>.ToLocalJniHandle (identifiers);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_uniqueId);
				__args [1] = new JniArgumentValue (native_identifiers);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// The new Java object's local reference is handed to this wrapper before
				// FinishCreateInstance completes the construction.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_uniqueId);
				JNIEnv.DeleteLocalRef (native_identifiers);
				// The caller's list is kept alive until the Java constructor has returned, so it
				// cannot be collected while Java is reading it.
				global::System.GC.KeepAlive (identifiers);
			}
		}

		[Register (".ctor", "(Ljava/lang/String;Lorg/altbeacon/beacon/Identifier;Lorg/altbeacon/beacon/Identifier;Lorg/altbeacon/beacon/Identifier;)V", "")]
		public unsafe Region (string uniqueId, global::AltBeaconOrg.BoundBeacon.Identifier id1, global::AltBeaconOrg.BoundBeacon.Identifier id2, global::AltBeaconOrg.BoundBeacon.Identifier id3)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/lang/String;Lorg/altbeacon/beacon/Identifier;Lorg/altbeacon/beacon/Identifier;Lorg/altbeacon/beacon/Identifier;)V";

			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_uniqueId = JNIEnv.NewString (uniqueId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_uniqueId);
				// A null identifier is passed as a zero handle, which Java receives as null. Id2
				// and id3 below are passed the same way.
				__args [1] = new JniArgumentValue ((id1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) id1).Handle);
				__args [2] = new JniArgumentValue ((id2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) id2).Handle);
				__args [3] = new JniArgumentValue ((id3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) id3).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_uniqueId);
				// Each identifier wrapper is kept alive until after the constructor call, so its
				// Java handle stays valid while Java uses it.
				global::System.GC.KeepAlive (id1);
				global::System.GC.KeepAlive (id2);
				global::System.GC.KeepAlive (id3);
			}
		}

		/// <summary>
		/// Id1, Id2 and Id3 each make a nonvirtual Java getter call and wrap the returned
		/// identifier. GetObject takes ownership of the local reference.
		/// </summary>
		public unsafe global::AltBeaconOrg.BoundBeacon.Identifier Id1 {
			[Register ("getId1", "()Lorg/altbeacon/beacon/Identifier;", "")]
			get {
				const string __id = "getId1.()Lorg/altbeacon/beacon/Identifier;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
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

		public unsafe string UniqueId {
			[Register ("getUniqueId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getUniqueId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// The Java string is copied into a managed string, and the local reference is
				// released by the transfer.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("hasSameIdentifiers", "(Lorg/altbeacon/beacon/Region;)Z", "")]
		public unsafe bool HasSameIdentifiers (global::AltBeaconOrg.BoundBeacon.Region region)
		{
			const string __id = "hasSameIdentifiers.(Lorg/altbeacon/beacon/Region;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null region is passed to Java as null. The result is whatever the Java
				// hasSameIdentifiers returns for it.
				__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// The argument region's wrapper stays alive until the Java call has returned.
				global::System.GC.KeepAlive (region);
			}
		}
	}
}
