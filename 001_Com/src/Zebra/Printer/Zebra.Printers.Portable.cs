/*
 * Wraps Java objects that implement two interfaces of the com.zebra.sdk.printer package, so
 * managed code can call their methods through JNI. Each wrapper first checks that the incoming
 * handle really is an instance of the expected Java interface. It then keeps a global reference to
 * the object's runtime class and, on first use of each overload, resolves and caches that
 * overload's method ID against it. Each call turns string and map arguments into JNI local
 * references, passes them in signature order, and deletes them afterwards. The static n_ methods
 * and their cached delegates go the other way, turning raw JNI handles from Java back into managed
 * values before calling the same interface methods.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Zebra.Printer {
	
	
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zebra.sdk.printer']/interface[@name='FormatUtilLinkOs']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/FormatUtilLinkOs", DoNotGenerateAcw=true)]
	internal class IFormatUtilLinkOsInvoker : global::Java.Lang.Object, global::Zebra.Printer.IFormatUtilLinkOs {
	
		/// <summary>
		/// Resolved once, when the type is first initialized, to the Java interface itself;
		/// Validate uses it only for instance-of checks, never for method lookup.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/FormatUtilLinkOs");
		/// <summary>
		/// Global reference to the runtime class of the wrapped object, which can be a concrete
		/// implementing class rather than the interface; every method ID below is looked up against
		/// it, so it must stay valid until Dispose.
		/// </summary>
		IntPtr class_ref;
	
		/// <summary>
		/// Hides the inherited GetObject so callers get the existing or new managed peer already
		/// typed as the interface, with handle ownership handled as transfer says.
		/// </summary>
		public static new global::Zebra.Printer.IFormatUtilLinkOs GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFormatUtilLinkOs> (handle, transfer);
		}
	
		/// <summary>
		/// Runs as the argument to the base constructor, so a wrong handle is rejected before any
		/// base-class state is set up.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The message names the handle's real Java class, which makes it clear which object
			// was passed where the interface was expected.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.FormatUtilLinkOs"));
			return handle;
		}
	
		/// <summary>
		/// Frees the global class reference this wrapper created; the base Dispose then releases
		/// the object handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing the field after deletion makes a second Dispose skip DeleteGlobalRef instead
			// of deleting the same reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}
	
		/// <summary>
		/// Validate has already passed by the time this body runs, so Handle here is known to
		/// implement the interface.
		/// </summary>
		public IFormatUtilLinkOsInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid within the current JNI
			// frame, so it is promoted to a global one before being stored.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			// The local reference is no longer needed once the global one exists; deleting it
			// keeps it from occupying a slot in the local reference table.
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}
	
		/// <summary>
		/// Hands the runtime class of the wrapped object to the base Java.Lang.Object machinery
		/// instead of the interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}
	
		/// <summary>
		/// Identifies this wrapper type to the base class, paired with ThresholdClass above.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (IFormatUtilLinkOsInvoker); }
		}
	
		/// <summary>
		/// Cached delegate for the Java-to-managed direction of the String, Map, Map overload; null
		/// until its handler getter first runs.
		/// </summary>
		static Delegate cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on the first request and returns the same instance afterwards;
		/// JNINativeWrapper.CreateDelegate wraps n_ so exceptions thrown in managed code are
		/// handled at the JNI boundary.
		/// </summary>
		static Delegate GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Handler ()
		{
			if (cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ == null)
				cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_);
			return cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_;
		}
	
		/// <summary>
		/// Entry point when Java calls this overload on a managed implementation: each raw handle
		/// is turned into a managed value with DoNotTransfer, because the references belong to the
		/// Java caller and must not be freed here.
		/// </summary>
		static void n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Zebra.Printer.IFormatUtilLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFormatUtilLinkOs> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The map arrives as a java.util.Map handle and is exposed as an IDictionary keyed by
			// Java.Lang.Integer, matching the interface signature.
			global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI> p1 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI>.FromJniHandle (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p2 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.FromJniHandle (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Dispatches through the interface, so whichever managed object is bound to
			// native__this receives the call.
			__this.PrintStoredFormatWithVarGraphics (p0, p1, p2);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Per-instance cache of the JNI method ID; IntPtr.Zero means it has not been looked up yet
		/// on this wrapper.
		/// </summary>
		IntPtr id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_;
		/// <summary>
		/// Calls the Java method with a String and two Maps: the first map holds images and the
		/// second holds strings, both keyed by Integer.
		/// </summary>
		public void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI> p1, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p2)
		{
			// The descriptor (Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V means a String
			// and two Maps, returning void; it is what separates this overload from the others
			// with the same Java name.
			if (id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ == IntPtr.Zero)
				id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V");
			// Each reference argument becomes a JNI local reference here, and the matching
			// DeleteLocalRef calls after the call release them.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI>.ToLocalJniHandle (p1);
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p2);
			// JValue slots must follow the order of the descriptor: slot 0 is the String, slots 1
			// and 2 are the two maps.
			JValue[] __args = new JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			// Invokes the method on the wrapped object's handle with the cached ID; the Java
			// method returns nothing, so there is no result to convert.
			JNIEnv.CallVoidMethod (Handle, id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_, __args);
			// Local references are freed only after CallVoidMethod returns, since Java reads the
			// arguments during the call.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
		}
	
		/// <summary>
		/// Delegate cache for the overload that adds a trailing String after the two maps.
		/// </summary>
		static Delegate cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_Handler ()
		{
			if (cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_ == null)
				cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_);
			return cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_;
		}
	
		/// <summary>
		/// Same pattern as the three-argument callback, with one more String handle converted
		/// before dispatch.
		/// </summary>
		static void n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Zebra.Printer.IFormatUtilLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFormatUtilLinkOs> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI> p1 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI>.FromJniHandle (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p2 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.FromJniHandle (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p3 = global::Android.Runtime.JNIEnv.GetString (native_p3, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PrintStoredFormatWithVarGraphics (p0, p1, p2, p3);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Method ID cache for the four-argument overload, kept separately because each JNI
		/// descriptor resolves to its own ID.
		/// </summary>
		IntPtr id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_;
		public void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI> p1, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p2, string p3)
		{
			// Descriptor (Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/lang/String;)V:
			// String, Map, Map, String, returning void.
			if (id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_ == IntPtr.Zero)
				id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Zebra.Graphics.IZebraImageI>.ToLocalJniHandle (p1);
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p2);
			// Both string arguments get their own local references, so four references are created
			// here and four are deleted after the call.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			JValue[] __args = new JValue [4];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			__args [3] = new JValue (native_p3);
			JNIEnv.CallVoidMethod (Handle, id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			JNIEnv.DeleteLocalRef (native_p3);
		}
	
		/// <summary>
		/// Delegate cache for the overload taking only a String and a single map of Integer to
		/// String.
		/// </summary>
		static Delegate cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Handler ()
		{
			if (cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_ == null)
				cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_);
			return cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_;
		}
	
		/// <summary>
		/// Converts the String and the Integer-to-String map from Java before calling the
		/// two-argument interface method.
		/// </summary>
		static void n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Zebra.Printer.IFormatUtilLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFormatUtilLinkOs> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.FromJniHandle (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PrintStoredFormatWithVarGraphics (p0, p1);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Method ID cache for the String-plus-one-Map overload.
		/// </summary>
		IntPtr id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_;
		public void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1)
		{
			// Descriptor (Ljava/lang/String;Ljava/util/Map;)V, so only two JValue slots are filled
			// below.
			if (id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p1);
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod (Handle, id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}
	
		/// <summary>
		/// Delegate cache for the String, Map, String overload, which has no image map.
		/// </summary>
		static Delegate cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_Handler ()
		{
			if (cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ == null)
				cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_);
			return cb_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_;
		}
	
		/// <summary>
		/// Mirrors the two-argument callback, with a trailing String converted from its handle.
		/// </summary>
		static void n_PrintStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Zebra.Printer.IFormatUtilLinkOs __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFormatUtilLinkOs> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.FromJniHandle (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p2 = global::Android.Runtime.JNIEnv.GetString (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PrintStoredFormatWithVarGraphics (p0, p1, p2);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Method ID cache for the String, Map, String overload.
		/// </summary>
		IntPtr id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_;
		public void PrintStoredFormatWithVarGraphics (string p0, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, string> p1, string p2)
		{
			// Descriptor (Ljava/lang/String;Ljava/util/Map;Ljava/lang/String;)V: String, Map,
			// String, returning void.
			if (id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ == IntPtr.Zero)
				id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "printStoredFormatWithVarGraphics", "(Ljava/lang/String;Ljava/util/Map;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, string>.ToLocalJniHandle (p1);
			// The trailing String is created after the map, and its slot index 2 follows that
			// position in the descriptor.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JValue[] __args = new JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			// Three local references are live during the call; all three are deleted once it
			// returns.
			JNIEnv.CallVoidMethod (Handle, id_printStoredFormatWithVarGraphics_Ljava_lang_String_Ljava_util_Map_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
		}
	}
	
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zebra.sdk.printer']/interface[@name='GraphicsUtil']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/GraphicsUtil", DoNotGenerateAcw=true)]
	internal class IGraphicsUtilInvoker : global::Java.Lang.Object, global::Zebra.Printer.IGraphicsUtil {
	
		/// <summary>
		/// Resolved once to the Java GraphicsUtil interface and used only by Validate to check
		/// incoming handles.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/GraphicsUtil");
		/// <summary>
		/// Global reference to the wrapped object's runtime class, created in the constructor and
		/// released in Dispose; every printImage and storeImage ID is resolved against it.
		/// </summary>
		IntPtr class_ref;
	
		/// <summary>
		/// Returns the managed peer for the handle typed as IGraphicsUtil.
		/// </summary>
		public static new global::Zebra.Printer.IGraphicsUtil GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Zebra.Printer.IGraphicsUtil> (handle, transfer);
		}
	
		/// <summary>
		/// Checked before the base constructor runs; a handle of another class raises
		/// InvalidCastException naming that class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.GraphicsUtil"));
			return handle;
		}
	
		/// <summary>
		/// Releases the global class reference once and clears it, so a repeated Dispose does not
		/// delete it again.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}
	
		/// <summary>
		/// Builds the wrapper after Validate succeeds and pins the object's class for later method
		/// lookups.
		/// </summary>
		public IGraphicsUtilInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			// Promotes the local class reference to a global one so it survives beyond the current
			// JNI frame; the local reference is then deleted.
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}
	
		/// <summary>
		/// Supplies the runtime class of the wrapped object to the base class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}
	
		protected override global::System.Type ThresholdType {
			get { return typeof (IGraphicsUtilInvoker); }
		}
	
		/// <summary>
		/// Delegate cache for the printImage overload taking an image object, four ints and a
		/// boolean.
		/// </summary>
		static Delegate cb_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ;
#pragma warning disable 0169
		/// <summary>
		/// Built lazily on the first request and reused afterwards.
		/// </summary>
		static Delegate GetPrintImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZHandler ()
		{
			if (cb_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ == null)
				cb_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int, int, bool>) n_PrintImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ);
			return cb_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ;
		}
	
		/// <summary>
		/// The ints and the boolean arrive as plain values and need no conversion; only the two
		/// object handles are mapped to managed peers.
		/// </summary>
		static void n_PrintImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ (IntPtr jnienv, IntPtr native__this, IntPtr native_image, int x, int y, int width, int height, bool insideFormat)
		{
			global::Zebra.Printer.IGraphicsUtil __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IGraphicsUtil> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The image handle is wrapped with DoNotTransfer, so the Java caller keeps ownership
			// of that reference.
			global::Zebra.Graphics.IZebraImageI image = global::Java.Lang.Object.GetObject<global::Zebra.Graphics.IZebraImageI> (native_image, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PrintImage (image, x, y, width, height, insideFormat);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Method ID cache for printImage(ZebraImageI, int, int, int, int, boolean).
		/// </summary>
		IntPtr id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ;
		public void PrintImage (global::Zebra.Graphics.IZebraImageI image, int x, int y, int width, int height, bool insideFormat)
		{
			if (id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ == IntPtr.Zero)
				id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ = JNIEnv.GetMethodID (class_ref, "printImage", "(Lcom/zebra/sdk/graphics/ZebraImageI;IIIIZ)V");
			JValue[] __args = new JValue [6];
			// The image is passed through its own existing handle, so no local reference is
			// created here and none needs deleting after the call.
			__args [0] = new JValue (image);
			__args [1] = new JValue (x);
			__args [2] = new JValue (y);
			__args [3] = new JValue (width);
			__args [4] = new JValue (height);
			__args [5] = new JValue (insideFormat);
			// Six slots match the six parameters of the descriptor; an int in the wrong slot would
			// still be accepted by JNI, so order matters.
			JNIEnv.CallVoidMethod (Handle, id_printImage_Lcom_zebra_sdk_graphics_ZebraImageI_IIIIZ, __args);
		}
	
		/// <summary>
		/// Delegate cache for the printImage overload taking a file path and two ints.
		/// </summary>
		static Delegate cb_printImage_Ljava_lang_String_II;
#pragma warning disable 0169
		static Delegate GetPrintImage_Ljava_lang_String_IIHandler ()
		{
			if (cb_printImage_Ljava_lang_String_II == null)
				cb_printImage_Ljava_lang_String_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_PrintImage_Ljava_lang_String_II);
			return cb_printImage_Ljava_lang_String_II;
		}
	
		/// <summary>
		/// Converts the path handle to a managed string and forwards x and y unchanged.
		/// </summary>
		static void n_PrintImage_Ljava_lang_String_II (IntPtr jnienv, IntPtr native__this, IntPtr native_imageFilePath, int x, int y)
		{
			global::Zebra.Printer.IGraphicsUtil __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IGraphicsUtil> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string imageFilePath = global::Android.Runtime.JNIEnv.GetString (native_imageFilePath, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PrintImage (imageFilePath, x, y);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Method ID cache for printImage(String, int, int).
		/// </summary>
		IntPtr id_printImage_Ljava_lang_String_II;
		public void PrintImage (string imageFilePath, int x, int y)
		{
			// Descriptor (Ljava/lang/String;II)V: a path and two ints, so three JValue slots.
			if (id_printImage_Ljava_lang_String_II == IntPtr.Zero)
				id_printImage_Ljava_lang_String_II = JNIEnv.GetMethodID (class_ref, "printImage", "(Ljava/lang/String;II)V");
			// Only the path needs a local reference; x and y go directly into their JValue slots.
			IntPtr native_imageFilePath = JNIEnv.NewString (imageFilePath);
			JValue[] __args = new JValue [3];
			__args [0] = new JValue (native_imageFilePath);
			__args [1] = new JValue (x);
			__args [2] = new JValue (y);
			JNIEnv.CallVoidMethod (Handle, id_printImage_Ljava_lang_String_II, __args);
			JNIEnv.DeleteLocalRef (native_imageFilePath);
		}
	
		/// <summary>
		/// Delegate cache for the path-based printImage with size and insideFormat.
		/// </summary>
		static Delegate cb_printImage_Ljava_lang_String_IIIIZ;
#pragma warning disable 0169
		static Delegate GetPrintImage_Ljava_lang_String_IIIIZHandler ()
		{
			if (cb_printImage_Ljava_lang_String_IIIIZ == null)
				cb_printImage_Ljava_lang_String_IIIIZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int, int, bool>) n_PrintImage_Ljava_lang_String_IIIIZ);
			return cb_printImage_Ljava_lang_String_IIIIZ;
		}
	
		/// <summary>
		/// Same as the three-argument path callback, with width, height and insideFormat also
		/// forwarded.
		/// </summary>
		static void n_PrintImage_Ljava_lang_String_IIIIZ (IntPtr jnienv, IntPtr native__this, IntPtr native_imageFilePath, int x, int y, int width, int height, bool insideFormat)
		{
			global::Zebra.Printer.IGraphicsUtil __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IGraphicsUtil> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string imageFilePath = global::Android.Runtime.JNIEnv.GetString (native_imageFilePath, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PrintImage (imageFilePath, x, y, width, height, insideFormat);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Method ID cache for printImage(String, int, int, int, int, boolean).
		/// </summary>
		IntPtr id_printImage_Ljava_lang_String_IIIIZ;
		public void PrintImage (string imageFilePath, int x, int y, int width, int height, bool insideFormat)
		{
			// Shares the Java name printImage with two other overloads; the descriptor
			// (Ljava/lang/String;IIIIZ)V picks this one.
			if (id_printImage_Ljava_lang_String_IIIIZ == IntPtr.Zero)
				id_printImage_Ljava_lang_String_IIIIZ = JNIEnv.GetMethodID (class_ref, "printImage", "(Ljava/lang/String;IIIIZ)V");
			// The single local reference made here is deleted right after the call.
			IntPtr native_imageFilePath = JNIEnv.NewString (imageFilePath);
			JValue[] __args = new JValue [6];
			__args [0] = new JValue (native_imageFilePath);
			__args [1] = new JValue (x);
			__args [2] = new JValue (y);
			__args [3] = new JValue (width);
			__args [4] = new JValue (height);
			__args [5] = new JValue (insideFormat);
			JNIEnv.CallVoidMethod (Handle, id_printImage_Ljava_lang_String_IIIIZ, __args);
			JNIEnv.DeleteLocalRef (native_imageFilePath);
		}
	
		/// <summary>
		/// Delegate cache for storeImage taking a file name string, an image object and two ints.
		/// </summary>
		static Delegate cb_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II;
#pragma warning disable 0169
		static Delegate GetStoreImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_IIHandler ()
		{
			if (cb_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II == null)
				cb_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int, int>) n_StoreImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II);
			return cb_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II;
		}
	
		/// <summary>
		/// The file name and the image arrive as handles owned by Java; width and height are plain
		/// ints.
		/// </summary>
		static void n_StoreImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceDriveAndFileName, IntPtr native_image, int width, int height)
		{
			global::Zebra.Printer.IGraphicsUtil __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IGraphicsUtil> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string deviceDriveAndFileName = global::Android.Runtime.JNIEnv.GetString (native_deviceDriveAndFileName, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Maps the image handle to its managed peer without taking ownership of the reference.
			global::Zebra.Graphics.IZebraImageI image = global::Java.Lang.Object.GetObject<global::Zebra.Graphics.IZebraImageI> (native_image, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.StoreImage (deviceDriveAndFileName, image, width, height);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Method ID cache for storeImage(String, ZebraImageI, int, int).
		/// </summary>
		IntPtr id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II;
		public void StoreImage (string deviceDriveAndFileName, global::Zebra.Graphics.IZebraImageI image, int width, int height)
		{
			// Descriptor (Ljava/lang/String;Lcom/zebra/sdk/graphics/ZebraImageI;II)V: a string, an
			// image, then width and height.
			if (id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II == IntPtr.Zero)
				id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II = JNIEnv.GetMethodID (class_ref, "storeImage", "(Ljava/lang/String;Lcom/zebra/sdk/graphics/ZebraImageI;II)V");
			// Only the file name string becomes a new local reference; the image is passed through
			// its existing handle.
			IntPtr native_deviceDriveAndFileName = JNIEnv.NewString (deviceDriveAndFileName);
			JValue[] __args = new JValue [4];
			__args [0] = new JValue (native_deviceDriveAndFileName);
			__args [1] = new JValue (image);
			__args [2] = new JValue (width);
			__args [3] = new JValue (height);
			JNIEnv.CallVoidMethod (Handle, id_storeImage_Ljava_lang_String_Lcom_zebra_sdk_graphics_ZebraImageI_II, __args);
			JNIEnv.DeleteLocalRef (native_deviceDriveAndFileName);
		}
	
		/// <summary>
		/// Delegate cache for storeImage taking two strings and two ints.
		/// </summary>
		static Delegate cb_storeImage_Ljava_lang_String_Ljava_lang_String_II;
#pragma warning disable 0169
		static Delegate GetStoreImage_Ljava_lang_String_Ljava_lang_String_IIHandler ()
		{
			if (cb_storeImage_Ljava_lang_String_Ljava_lang_String_II == null)
				cb_storeImage_Ljava_lang_String_Ljava_lang_String_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int, int>) n_StoreImage_Ljava_lang_String_Ljava_lang_String_II);
			return cb_storeImage_Ljava_lang_String_Ljava_lang_String_II;
		}
	
		/// <summary>
		/// Both string handles are converted before the call; width and height pass through
		/// unchanged.
		/// </summary>
		static void n_StoreImage_Ljava_lang_String_Ljava_lang_String_II (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceDriveAndFileName, IntPtr native_imageFullPath, int width, int height)
		{
			global::Zebra.Printer.IGraphicsUtil __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IGraphicsUtil> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string deviceDriveAndFileName = global::Android.Runtime.JNIEnv.GetString (native_deviceDriveAndFileName, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string imageFullPath = global::Android.Runtime.JNIEnv.GetString (native_imageFullPath, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.StoreImage (deviceDriveAndFileName, imageFullPath, width, height);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Method ID cache for storeImage(String, String, int, int).
		/// </summary>
		IntPtr id_storeImage_Ljava_lang_String_Ljava_lang_String_II;
		public void StoreImage (string deviceDriveAndFileName, string imageFullPath, int width, int height)
		{
			// Descriptor (Ljava/lang/String;Ljava/lang/String;II)V: the first string fills slot 0
			// and the second fills slot 1.
			if (id_storeImage_Ljava_lang_String_Ljava_lang_String_II == IntPtr.Zero)
				id_storeImage_Ljava_lang_String_Ljava_lang_String_II = JNIEnv.GetMethodID (class_ref, "storeImage", "(Ljava/lang/String;Ljava/lang/String;II)V");
			// Two local references are created here, one for each string argument.
			IntPtr native_deviceDriveAndFileName = JNIEnv.NewString (deviceDriveAndFileName);
			IntPtr native_imageFullPath = JNIEnv.NewString (imageFullPath);
			JValue[] __args = new JValue [4];
			__args [0] = new JValue (native_deviceDriveAndFileName);
			__args [1] = new JValue (native_imageFullPath);
			__args [2] = new JValue (width);
			__args [3] = new JValue (height);
			// Both string references stay alive until the call returns and are then deleted in the
			// order they were created.
			JNIEnv.CallVoidMethod (Handle, id_storeImage_Ljava_lang_String_Ljava_lang_String_II, __args);
			JNIEnv.DeleteLocalRef (native_deviceDriveAndFileName);
			JNIEnv.DeleteLocalRef (native_imageFullPath);
		}
	}
}
