/*
 * Binds the Java BeaconManager. A static call fetches the instance for an application context.
 * Instance calls bind and unbind consumers, add or clear range notifiers, start and stop ranging
 * per region, and switch scanning modes. Every call builds a method id from the Java name and JNI
 * signature and goes through the shared member table, nonvirtually for instance methods. Calls
 * that pass Java objects put each one's handle in a stackalloc argument array and keep the managed
 * argument alive until the call returns.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeaconOrg.BoundBeacon
{
	/// <summary>
	/// The application's beacon scanning: binds consumers to the scanning service, ranges regions and tells the range notifiers what it sees.
	/// </summary>
	[global::Android.Runtime.Register ("org/altbeacon/beacon/BeaconManager", DoNotGenerateAcw=true)]
	public class BeaconManager : global::Java.Lang.Object {

		/// <summary>
		/// Member table for org/altbeacon/beacon/BeaconManager; every static and instance call
		/// below looks up its method through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/BeaconManager", typeof (BeaconManager));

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
		/// Wraps a reference coming back from Java, as GetObject does for the result of
		/// GetInstanceForApplication.
		/// </summary>
		protected BeaconManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("getInstanceForApplication", "(Landroid/content/Context;)Lorg/altbeacon/beacon/BeaconManager;", "")]
		public static unsafe global::AltBeaconOrg.BoundBeacon.BeaconManager GetInstanceForApplication (global::Android.Content.Context context)
		{
			const string __id = "getInstanceForApplication.(Landroid/content/Context;)Lorg/altbeacon/beacon/BeaconManager;";
			try {
				// The argument array lives on the stack for this call only, so nothing has to be
				// freed afterward; its size matches the one parameter in the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a zero handle, which JNI treats as null; otherwise the
				// handle of the Java peer is passed.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Static invocation, since the Java method is static; GetObject with
				// TransferLocalRef wraps the returned local reference and releases it.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::AltBeaconOrg.BoundBeacon.BeaconManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps context reachable until the Java call is done, because only its raw handle
				// sits in the argument array and the GC could otherwise collect the wrapper during
				// the call.
				global::System.GC.KeepAlive (context);
			}
		}

		public unsafe IList<global::AltBeaconOrg.BoundBeacon.BeaconParser> BeaconParsers {
			[Register ("getBeaconParsers", "()Ljava/util/List;", "")]
			get {
				const string __id = "getBeaconParsers.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// The returned java.util.List becomes a JavaList of BeaconParser, which takes over
				// the local reference.
				return global::Android.Runtime.JavaList<global::AltBeaconOrg.BoundBeacon.BeaconParser>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe int ForegroundServiceNotificationId {
			[Register ("getForegroundServiceNotificationId", "()I", "")]
			get {
				const string __id = "getForegroundServiceNotificationId.()I";
				// The id is read from the Java side on each access; this wrapper stores nothing.
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool IsAnyConsumerBound {
			[Register ("isAnyConsumerBound", "()Z", "")]
			get {
				const string __id = "isAnyConsumerBound.()Z";
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		[Register ("addRangeNotifier", "(Lorg/altbeacon/beacon/RangeNotifier;)V", "")]
		public unsafe void AddRangeNotifier (global::AltBeaconOrg.BoundBeacon.IRangeNotifier notifier)
		{
			const string __id = "addRangeNotifier.(Lorg/altbeacon/beacon/RangeNotifier;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a zero handle, as in GetInstanceForApplication, and the KeepAlive
				// in finally guards the notifier the same way; Bind, Unbind and both ranging calls
				// repeat this pattern.
				__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (notifier);
			}
		}

		[Register ("bind", "(Lorg/altbeacon/beacon/BeaconConsumer;)V", "")]
		public unsafe void Bind (global::AltBeaconOrg.BoundBeacon.IBeaconConsumer consumer)
		{
			const string __id = "bind.(Lorg/altbeacon/beacon/BeaconConsumer;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (consumer);
			}
		}

		[Register ("disableForegroundServiceScanning", "()V", "")]
		public unsafe void DisableForegroundServiceScanning ()
		{
			const string __id = "disableForegroundServiceScanning.()V";
			// No arguments, so null is passed for the argument pointer and no try/finally is
			// needed.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		[Register ("enableForegroundServiceScanning", "(Landroid/app/Notification;I)V", "")]
		public unsafe void EnableForegroundServiceScanning (global::Android.App.Notification notification, int notificationId)
		{
			const string __id = "enableForegroundServiceScanning.(Landroid/app/Notification;I)V";
			try {
				// Two slots in signature order: the Notification handle first, then the int id,
				// which is copied by value.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((notification == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notification).Handle);
				__args [1] = new JniArgumentValue (notificationId);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the notification is kept alive; the int has no managed object behind it.
				global::System.GC.KeepAlive (notification);
			}
		}

		[Register ("removeAllRangeNotifiers", "()V", "")]
		public unsafe void RemoveAllRangeNotifiers ()
		{
			const string __id = "removeAllRangeNotifiers.()V";
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		[Register ("setEnableScheduledScanJobs", "(Z)V", "")]
		public unsafe void SetEnableScheduledScanJobs (bool enabled)
		{
			const string __id = "setEnableScheduledScanJobs.(Z)V";
			// A bool argument holds no managed object, so there is nothing to keep alive and no
			// try/finally.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enabled);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		[Register ("startRangingBeaconsInRegion", "(Lorg/altbeacon/beacon/Region;)V", "")]
		public unsafe void StartRangingBeaconsInRegion (global::AltBeaconOrg.BoundBeacon.Region region)
		{
			const string __id = "startRangingBeaconsInRegion.(Lorg/altbeacon/beacon/Region;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (region);
			}
		}

		[Register ("stopRangingBeaconsInRegion", "(Lorg/altbeacon/beacon/Region;)V", "")]
		public unsafe void StopRangingBeaconsInRegion (global::AltBeaconOrg.BoundBeacon.Region region)
		{
			// Mirror of StartRangingBeaconsInRegion with the Java stopRangingBeaconsInRegion id;
			// the marshalling and the KeepAlive are identical.
			const string __id = "stopRangingBeaconsInRegion.(Lorg/altbeacon/beacon/Region;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (region);
			}
		}

		[Register ("unbind", "(Lorg/altbeacon/beacon/BeaconConsumer;)V", "")]
		public unsafe void Unbind (global::AltBeaconOrg.BoundBeacon.IBeaconConsumer consumer)
		{
			// Counterpart of Bind with the same signature shape; the consumer is passed as its
			// handle or as zero.
			const string __id = "unbind.(Lorg/altbeacon/beacon/BeaconConsumer;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (consumer);
			}
		}
	}
}
