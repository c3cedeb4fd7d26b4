/*
 * Wraps the Java Identifier class over JNI. FromInt and Parse are static factories that build a
 * Java Identifier from an int or a string and wrap it. ToInt reads the value back as an int. All
 * calls go through the shared _members table, keyed by name-and-signature strings.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeaconOrg.BoundBeacon
{
	/// <summary>
	/// One identifier of a beacon or a region: a UUID or a number.
	/// </summary>
	[global::Android.Runtime.Register ("org/altbeacon/beacon/Identifier", DoNotGenerateAcw=true)]
	public class Identifier : global::Java.Lang.Object {

		/// <summary>
		/// Caches the Java class and the method ids that the __id strings below look up. Both the
		/// static and the instance calls use it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/Identifier", typeof (Identifier));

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

		protected Identifier (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("fromInt", "(I)Lorg/altbeacon/beacon/Identifier;", "")]
		public static unsafe global::AltBeaconOrg.BoundBeacon.Identifier FromInt (int intValue)
		{
			const string __id = "fromInt.(I)Lorg/altbeacon/beacon/Identifier;";
			// The single int argument is passed in a one-slot buffer on the stack, so the call
			// allocates nothing on the heap.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (intValue);
			// This is a static call, so no Java instance is needed. The returned local reference
			// is handed to GetObject to wrap.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::AltBeaconOrg.BoundBeacon.Identifier> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("parse", "(Ljava/lang/String;)Lorg/altbeacon/beacon/Identifier;", "")]
		public static unsafe global::AltBeaconOrg.BoundBeacon.Identifier Parse (string stringValue)
		{
			const string __id = "parse.(Ljava/lang/String;)Lorg/altbeacon/beacon/Identifier;";
			// The managed string becomes a Java string local reference. The finally block deletes
			// it whether Parse returns or throws.
			IntPtr native_stringValue = JNIEnv.NewString (stringValue);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_stringValue);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::AltBeaconOrg.BoundBeacon.Identifier> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_stringValue);
			}
		}

		[Register ("toInt", "()I", "")]
		public unsafe int ToInt ()
		{
			const string __id = "toInt.()I";
			// The Java int comes back directly as a C# int, so no reference needs to be released.
			var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			return __rm;
		}
	}
}
