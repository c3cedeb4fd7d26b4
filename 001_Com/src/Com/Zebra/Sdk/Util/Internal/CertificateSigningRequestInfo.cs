/*
 * Wraps a Java object of com/zebra/sdk/util/internal/CertificateSigningRequestInfo so managed code
 * can read and write its twelve string properties. Each getter and setter is a JNI call into the
 * Java object, and no copy of the value is kept on the managed side. Calls from managed code go
 * through the property accessors, which cache method IDs against class_ref and then call either
 * virtually or nonvirtually on ThresholdClass. Calls from Java into managed overrides run the
 * other way: through the handler named in each Register attribute, then its cached delegate, then
 * an n_ callback that finds the managed peer. The only shared state is static (class handle,
 * constructor and method IDs, delegates), and each is filled on first use.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/CertificateSigningRequestInfo", DoNotGenerateAcw=true)]
	public class CertificateSigningRequestInfo : global::Java.Lang.Object {



		/// <summary>
		/// Cache for the JNI class reference, filled by FindClass through the ref argument. The new
		/// modifier hides the base class's field of the same name, so this type keeps its own
		/// handle instead of sharing the base one.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class on first access and returns the cached handle afterwards. Every
		/// method ID in this class is looked up against this value, either directly or through
		/// ThresholdClass, so a wrong class name here breaks all of them.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/CertificateSigningRequestInfo", ref java_class_handle);
			}
		}

		/// <summary>
		/// When GetType() differs from ThresholdType, the accessors use this class for nonvirtual
		/// calls. Returning class_ref pins those calls to this Java class's own implementation
		/// rather than a subclass's.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Names the exact managed type whose accessors may use plain virtual JNI calls. Any
		/// managed subclass compares unequal here and is sent down the nonvirtual branch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (CertificateSigningRequestInfo); }
		}

		/// <summary>
		/// Used when an existing Java object has to be wrapped rather than created. The transfer
		/// value says whether the wrapper takes over the incoming JNI reference or leaves it with
		/// the caller.
		/// </summary>
		protected CertificateSigningRequestInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID of the no-argument Java constructor. It is looked up once and then reused, and
		/// only the exact-type construction path reads it.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/constructor[@name='CertificateSigningRequestInfo' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public CertificateSigningRequestInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists and this managed peer is
			// being attached to it. Returning here keeps the constructor from creating a second
			// Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a managed subclass, the Java object must be an instance of that subclass's
				// generated Java type, not of this class. Only then can Java-side calls to the
				// getters and setters reach the managed overrides through the n_ callbacks.
				if (GetType () != typeof (CertificateSigningRequestInfo)) {
					// StartCreateInstance allocates the Java object and returns a local reference.
					// TransferLocalRef lets SetHandle take that reference over and release it, so
					// no other code here may delete it.
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// The Java constructor runs only at this point, after SetHandle has bound the
					// handle. If that constructor calls back into overridden members, the managed
					// peer can already be found. The return that follows skips the exact-type
					// path.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Exact-type path: fetches the ID for the "()V" descriptor (no parameters, void
				// result) once and keeps it in id_ctor for later instances.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// Same two-step creation as the subclass branch, but against class_ref and the
				// cached constructor ID, because no generated Java subtype is involved.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate to which Java-side getCommonName calls are routed for subclasses. The
		/// static field keeps the delegate reachable for as long as native code may call it.
		/// </summary>
		static Delegate cb_getCommonName;
#pragma warning disable 0169
		/// <summary>
		/// The third argument of the getter's Register attribute names this method, so renaming it
		/// without updating that string breaks overriding of CommonName. It creates the delegate
		/// only on the first request. JNINativeWrapper.CreateDelegate wraps n_GetCommonName so that
		/// managed exceptions are passed back to Java instead of escaping across the native
		/// boundary.
		/// </summary>
		static Delegate GetGetCommonNameHandler ()
		{
			if (cb_getCommonName == null)
				cb_getCommonName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCommonName);
			return cb_getCommonName;
		}

		/// <summary>
		/// Entry point for Java calls on a subclass's Java object. DoNotTransfer leaves
		/// native__this owned by the JNI caller. GetObject returns the managed peer, and reading
		/// __this.CommonName then dispatches to the most derived override.
		/// </summary>
		static IntPtr n_GetCommonName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString returns a new local reference, which becomes the Java return value. The
			// JNI frame of this native call releases it once the call returns.
			return JNIEnv.NewString (__this.CommonName);
		}
#pragma warning restore 0169

		static Delegate cb_setCommonName_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCommonName_Ljava_lang_String_Handler ()
		{
			if (cb_setCommonName_Ljava_lang_String_ == null)
				cb_setCommonName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCommonName_Ljava_lang_String_);
			return cb_setCommonName_Ljava_lang_String_;
		}

		/// <summary>
		/// Mirror of n_GetCommonName for the setter. The incoming string reference is turned into a
		/// managed string without taking ownership, then assigned through the virtual property so
		/// that an override receives it.
		/// </summary>
		static void n_SetCommonName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CommonName = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method IDs for the exact-type path. They are zero until the first get or set and are
		/// then reused by every instance.
		/// </summary>
		static IntPtr id_getCommonName;
		static IntPtr id_setCommonName_Ljava_lang_String_;
		public virtual unsafe string CommonName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getCommonName' and count(parameter)=0]"
			[Register ("getCommonName", "()Ljava/lang/String;", "GetGetCommonNameHandler")]
			get {
				// Method ID lookup is lazy, and because class_ref is an argument here, the first
				// access also triggers its FindClass.
				if (id_getCommonName == IntPtr.Zero)
					id_getCommonName = JNIEnv.GetMethodID (class_ref, "getCommonName", "()Ljava/lang/String;");
				// For the exact type this is a virtual JNI call. A managed subclass instead gets a
				// nonvirtual call on ThresholdClass, which runs this class's Java getCommonName
				// rather than the subclass's generated override.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCommonName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCommonName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setCommonName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCommonName", "(Ljava/lang/String;)V", "GetSetCommonName_Ljava_lang_String_Handler")]
			set {
				if (id_setCommonName_Ljava_lang_String_ == IntPtr.Zero)
					id_setCommonName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCommonName", "(Ljava/lang/String;)V");
				// Copies the managed value into a Java string whose local reference has to stay
				// valid until the call below returns.
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCommonName_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCommonName", "(Ljava/lang/String;)V"), new JValue (native_value));
				// Releases that local reference once the call is done. The getter needs no such
				// line, because GetString with TransferLocalRef frees the returned reference
				// itself.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for getCompanyCity callbacks, filled once by the handler below and then
		/// reused for every bound call.
		/// </summary>
		static Delegate cb_getCompanyCity;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by the name given in the CompanyCity getter's Register attribute when a
		/// managed subclass overriding that getter is bound to its Java type.
		/// </summary>
		static Delegate GetGetCompanyCityHandler ()
		{
			if (cb_getCompanyCity == null)
				cb_getCompanyCity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCompanyCity);
			return cb_getCompanyCity;
		}

		/// <summary>
		/// Worked trace: Java calls getCompanyCity() on a subclass's Java object. The native method
		/// bound through GetGetCompanyCityHandler reaches this callback, which runs the subclass's
		/// CompanyCity getter. If that override reads base.CompanyCity, the base getter sees
		/// GetType() != ThresholdType and calls Java's CertificateSigningRequestInfo.getCompanyCity
		/// nonvirtually, which ends the chain.
		/// </summary>
		static IntPtr n_GetCompanyCity (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CompanyCity);
		}
#pragma warning restore 0169

		static Delegate cb_setCompanyCity_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCompanyCity_Ljava_lang_String_Handler ()
		{
			if (cb_setCompanyCity_Ljava_lang_String_ == null)
				cb_setCompanyCity_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCompanyCity_Ljava_lang_String_);
			return cb_setCompanyCity_Ljava_lang_String_;
		}

		/// <summary>
		/// The converted argument is assigned through CompanyCity, so a subclass override of the
		/// setter sees the value Java passed.
		/// </summary>
		static void n_SetCompanyCity_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CompanyCity = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getCompanyCity;
		static IntPtr id_setCompanyCity_Ljava_lang_String_;
		public virtual unsafe string CompanyCity {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getCompanyCity' and count(parameter)=0]"
			[Register ("getCompanyCity", "()Ljava/lang/String;", "GetGetCompanyCityHandler")]
			get {
				if (id_getCompanyCity == IntPtr.Zero)
					id_getCompanyCity = JNIEnv.GetMethodID (class_ref, "getCompanyCity", "()Ljava/lang/String;");
				// A virtual call from a subclass would land on the generated Java override of
				// getCompanyCity. That override calls n_GetCompanyCity, which calls the managed
				// override again, so reading base.CompanyCity would recurse without end. The
				// nonvirtual branch below avoids that.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCompanyCity), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCompanyCity", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setCompanyCity' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCompanyCity", "(Ljava/lang/String;)V", "GetSetCompanyCity_Ljava_lang_String_Handler")]
			set {
				if (id_setCompanyCity_Ljava_lang_String_ == IntPtr.Zero)
					id_setCompanyCity_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCompanyCity", "(Ljava/lang/String;)V");
				// The Java string created here is a local reference owned by this setter until the
				// DeleteLocalRef at the end.
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCompanyCity_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCompanyCity", "(Ljava/lang/String;)V"), new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Callback delegate for getCompanyCountry, created lazily and kept for reuse across calls.
		/// </summary>
		static Delegate cb_getCompanyCountry;
#pragma warning disable 0169
		static Delegate GetGetCompanyCountryHandler ()
		{
			if (cb_getCompanyCountry == null)
				cb_getCompanyCountry = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCompanyCountry);
			return cb_getCompanyCountry;
		}

		/// <summary>
		/// Resolves the managed peer without taking ownership of native__this, then returns the
		/// override's value as a fresh Java string reference.
		/// </summary>
		static IntPtr n_GetCompanyCountry (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CompanyCountry);
		}
#pragma warning restore 0169

		static Delegate cb_setCompanyCountry_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCompanyCountry_Ljava_lang_String_Handler ()
		{
			if (cb_setCompanyCountry_Ljava_lang_String_ == null)
				cb_setCompanyCountry_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCompanyCountry_Ljava_lang_String_);
			return cb_setCompanyCountry_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the incoming Java string and routes it through the CompanyCountry setter, so
		/// overriding code runs.
		/// </summary>
		static void n_SetCompanyCountry_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CompanyCountry = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getCompanyCountry;
		static IntPtr id_setCompanyCountry_Ljava_lang_String_;
		public virtual unsafe string CompanyCountry {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getCompanyCountry' and count(parameter)=0]"
			[Register ("getCompanyCountry", "()Ljava/lang/String;", "GetGetCompanyCountryHandler")]
			get {
				// "()Ljava/lang/String;" is the JNI descriptor for no parameters and a
				// java.lang.String result. It must match the Java method exactly, or GetMethodID
				// fails and the getter cannot be called.
				if (id_getCompanyCountry == IntPtr.Zero)
					id_getCompanyCountry = JNIEnv.GetMethodID (class_ref, "getCompanyCountry", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCompanyCountry), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCompanyCountry", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setCompanyCountry' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCompanyCountry", "(Ljava/lang/String;)V", "GetSetCompanyCountry_Ljava_lang_String_Handler")]
			set {
				// "(Ljava/lang/String;)V" describes one String parameter and a void result. The
				// nonvirtual branch repeats the same descriptor, so the two must be changed
				// together.
				if (id_setCompanyCountry_Ljava_lang_String_ == IntPtr.Zero)
					id_setCompanyCountry_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCompanyCountry", "(Ljava/lang/String;)V");
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCompanyCountry_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCompanyCountry", "(Ljava/lang/String;)V"), new JValue (native_value));
				// Frees the Java copy of the argument once the Java setter has returned.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the getCompanyEmailAddress callback.
		/// </summary>
		static Delegate cb_getCompanyEmailAddress;
#pragma warning disable 0169
		static Delegate GetGetCompanyEmailAddressHandler ()
		{
			if (cb_getCompanyEmailAddress == null)
				cb_getCompanyEmailAddress = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCompanyEmailAddress);
			return cb_getCompanyEmailAddress;
		}

		/// <summary>
		/// native__this is only borrowed from the JNI caller (DoNotTransfer), so the peer lookup
		/// must not delete it.
		/// </summary>
		static IntPtr n_GetCompanyEmailAddress (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CompanyEmailAddress);
		}
#pragma warning restore 0169

		static Delegate cb_setCompanyEmailAddress_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCompanyEmailAddress_Ljava_lang_String_Handler ()
		{
			if (cb_setCompanyEmailAddress_Ljava_lang_String_ == null)
				cb_setCompanyEmailAddress_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCompanyEmailAddress_Ljava_lang_String_);
			return cb_setCompanyEmailAddress_Ljava_lang_String_;
		}

		static void n_SetCompanyEmailAddress_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer on native_p0: the argument reference belongs to the JNI frame of the
			// incoming call, and deleting it here would release a reference the VM still tracks.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CompanyEmailAddress = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getCompanyEmailAddress;
		static IntPtr id_setCompanyEmailAddress_Ljava_lang_String_;
		public virtual unsafe string CompanyEmailAddress {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getCompanyEmailAddress' and count(parameter)=0]"
			[Register ("getCompanyEmailAddress", "()Ljava/lang/String;", "GetGetCompanyEmailAddressHandler")]
			get {
				if (id_getCompanyEmailAddress == IntPtr.Zero)
					id_getCompanyEmailAddress = JNIEnv.GetMethodID (class_ref, "getCompanyEmailAddress", "()Ljava/lang/String;");
				// TransferLocalRef hands the local reference returned by CallObjectMethod to
				// GetString, which copies the characters into a managed string and deletes that
				// reference.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCompanyEmailAddress), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCompanyEmailAddress", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setCompanyEmailAddress' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCompanyEmailAddress", "(Ljava/lang/String;)V", "GetSetCompanyEmailAddress_Ljava_lang_String_Handler")]
			set {
				if (id_setCompanyEmailAddress_Ljava_lang_String_ == IntPtr.Zero)
					id_setCompanyEmailAddress_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCompanyEmailAddress", "(Ljava/lang/String;)V");
				// The setter owns this new reference, unlike the n_ callback above, which only
				// borrows its argument.
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCompanyEmailAddress_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCompanyEmailAddress", "(Ljava/lang/String;)V"), new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the getCompanyPhoneNumber callback, kept static so native code can
		/// keep calling it.
		/// </summary>
		static Delegate cb_getCompanyPhoneNumber;
#pragma warning disable 0169
		static Delegate GetGetCompanyPhoneNumberHandler ()
		{
			if (cb_getCompanyPhoneNumber == null)
				cb_getCompanyPhoneNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCompanyPhoneNumber);
			return cb_getCompanyPhoneNumber;
		}

		/// <summary>
		/// Returns whatever the most derived CompanyPhoneNumber getter produces, converted to a new
		/// Java string reference.
		/// </summary>
		static IntPtr n_GetCompanyPhoneNumber (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CompanyPhoneNumber);
		}
#pragma warning restore 0169

		static Delegate cb_setCompanyPhoneNumber_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCompanyPhoneNumber_Ljava_lang_String_Handler ()
		{
			if (cb_setCompanyPhoneNumber_Ljava_lang_String_ == null)
				cb_setCompanyPhoneNumber_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCompanyPhoneNumber_Ljava_lang_String_);
			return cb_setCompanyPhoneNumber_Ljava_lang_String_;
		}

		/// <summary>
		/// Hands the Java-supplied value to the managed setter, which may be a subclass override.
		/// </summary>
		static void n_SetCompanyPhoneNumber_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CompanyPhoneNumber = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getCompanyPhoneNumber;
		static IntPtr id_setCompanyPhoneNumber_Ljava_lang_String_;
		/// <summary>
		/// No managed field backs this property. Each read is a JNI round trip, so two reads return
		/// separate managed strings and reflect any change made from Java in between.
		/// </summary>
		public virtual unsafe string CompanyPhoneNumber {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getCompanyPhoneNumber' and count(parameter)=0]"
			[Register ("getCompanyPhoneNumber", "()Ljava/lang/String;", "GetGetCompanyPhoneNumberHandler")]
			get {
				// Lazily caches the getter's method ID against class_ref so later exact-type reads
				// skip the lookup.
				if (id_getCompanyPhoneNumber == IntPtr.Zero)
					id_getCompanyPhoneNumber = JNIEnv.GetMethodID (class_ref, "getCompanyPhoneNumber", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCompanyPhoneNumber), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCompanyPhoneNumber", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setCompanyPhoneNumber' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCompanyPhoneNumber", "(Ljava/lang/String;)V", "GetSetCompanyPhoneNumber_Ljava_lang_String_Handler")]
			set {
				if (id_setCompanyPhoneNumber_Ljava_lang_String_ == IntPtr.Zero)
					id_setCompanyPhoneNumber_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCompanyPhoneNumber", "(Ljava/lang/String;)V");
				// Creates the Java copy of the new value and passes it to setCompanyPhoneNumber
				// below.
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCompanyPhoneNumber_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCompanyPhoneNumber", "(Ljava/lang/String;)V"), new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the getCompanyPostalCode callback.
		/// </summary>
		static Delegate cb_getCompanyPostalCode;
#pragma warning disable 0169
		static Delegate GetGetCompanyPostalCodeHandler ()
		{
			if (cb_getCompanyPostalCode == null)
				cb_getCompanyPostalCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCompanyPostalCode);
			return cb_getCompanyPostalCode;
		}

		/// <summary>
		/// Bridges a Java call on a subclass's Java object to the managed CompanyPostalCode getter
		/// and returns its result as a new Java string.
		/// </summary>
		static IntPtr n_GetCompanyPostalCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CompanyPostalCode);
		}
#pragma warning restore 0169

		static Delegate cb_setCompanyPostalCode_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCompanyPostalCode_Ljava_lang_String_Handler ()
		{
			if (cb_setCompanyPostalCode_Ljava_lang_String_ == null)
				cb_setCompanyPostalCode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCompanyPostalCode_Ljava_lang_String_);
			return cb_setCompanyPostalCode_Ljava_lang_String_;
		}

		/// <summary>
		/// Bridges a Java setCompanyPostalCode call to the managed setter after converting the
		/// borrowed argument reference.
		/// </summary>
		static void n_SetCompanyPostalCode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CompanyPostalCode = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getCompanyPostalCode;
		static IntPtr id_setCompanyPostalCode_Ljava_lang_String_;
		public virtual unsafe string CompanyPostalCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getCompanyPostalCode' and count(parameter)=0]"
			[Register ("getCompanyPostalCode", "()Ljava/lang/String;", "GetGetCompanyPostalCodeHandler")]
			get {
				// The first access to any accessor in this class also resolves class_ref, because
				// it is evaluated as an argument to GetMethodID.
				if (id_getCompanyPostalCode == IntPtr.Zero)
					id_getCompanyPostalCode = JNIEnv.GetMethodID (class_ref, "getCompanyPostalCode", "()Ljava/lang/String;");
				// Chooses between the two calls: virtual for the exact type, nonvirtual through
				// ThresholdClass for subclasses.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCompanyPostalCode), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCompanyPostalCode", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setCompanyPostalCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCompanyPostalCode", "(Ljava/lang/String;)V", "GetSetCompanyPostalCode_Ljava_lang_String_Handler")]
			set {
				// Setter ID cache, separate from the getter's because the two Java methods have
				// different names and descriptors.
				if (id_setCompanyPostalCode_Ljava_lang_String_ == IntPtr.Zero)
					id_setCompanyPostalCode_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCompanyPostalCode", "(Ljava/lang/String;)V");
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCompanyPostalCode_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCompanyPostalCode", "(Ljava/lang/String;)V"), new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the getCompanyState callback.
		/// </summary>
		static Delegate cb_getCompanyState;
#pragma warning disable 0169
		static Delegate GetGetCompanyStateHandler ()
		{
			if (cb_getCompanyState == null)
				cb_getCompanyState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCompanyState);
			return cb_getCompanyState;
		}

		/// <summary>
		/// Reads CompanyState through the managed peer so that an override decides the value
		/// returned to Java.
		/// </summary>
		static IntPtr n_GetCompanyState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CompanyState);
		}
#pragma warning restore 0169

		static Delegate cb_setCompanyState_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCompanyState_Ljava_lang_String_Handler ()
		{
			if (cb_setCompanyState_Ljava_lang_String_ == null)
				cb_setCompanyState_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCompanyState_Ljava_lang_String_);
			return cb_setCompanyState_Ljava_lang_String_;
		}

		/// <summary>
		/// Turns the Java argument into a managed string and assigns it through the virtual
		/// CompanyState setter.
		/// </summary>
		static void n_SetCompanyState_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CompanyState = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getCompanyState;
		static IntPtr id_setCompanyState_Ljava_lang_String_;
		public virtual unsafe string CompanyState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getCompanyState' and count(parameter)=0]"
			[Register ("getCompanyState", "()Ljava/lang/String;", "GetGetCompanyStateHandler")]
			get {
				if (id_getCompanyState == IntPtr.Zero)
					id_getCompanyState = JNIEnv.GetMethodID (class_ref, "getCompanyState", "()Ljava/lang/String;");
				// Only the exact-type branch uses the cached id_getCompanyState. The subclass
				// branch calls GetMethodID on ThresholdClass every time, so reads from subclasses
				// pay an extra lookup per call.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCompanyState), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCompanyState", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setCompanyState' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCompanyState", "(Ljava/lang/String;)V", "GetSetCompanyState_Ljava_lang_String_Handler")]
			set {
				if (id_setCompanyState_Ljava_lang_String_ == IntPtr.Zero)
					id_setCompanyState_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCompanyState", "(Ljava/lang/String;)V");
				IntPtr native_value = JNIEnv.NewString (value);
				// The same split as the getter: the subclass branch repeats its GetMethodID lookup
				// on each set rather than using id_setCompanyState_Ljava_lang_String_.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCompanyState_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCompanyState", "(Ljava/lang/String;)V"), new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the getCompanyStreetAddress callback.
		/// </summary>
		static Delegate cb_getCompanyStreetAddress;
#pragma warning disable 0169
		static Delegate GetGetCompanyStreetAddressHandler ()
		{
			if (cb_getCompanyStreetAddress == null)
				cb_getCompanyStreetAddress = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCompanyStreetAddress);
			return cb_getCompanyStreetAddress;
		}

		/// <summary>
		/// Callback for Java-side reads on a subclass instance; it returns a new Java string built
		/// from the managed getter's result.
		/// </summary>
		static IntPtr n_GetCompanyStreetAddress (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CompanyStreetAddress);
		}
#pragma warning restore 0169

		static Delegate cb_setCompanyStreetAddress_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCompanyStreetAddress_Ljava_lang_String_Handler ()
		{
			if (cb_setCompanyStreetAddress_Ljava_lang_String_ == null)
				cb_setCompanyStreetAddress_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCompanyStreetAddress_Ljava_lang_String_);
			return cb_setCompanyStreetAddress_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for Java-side writes; the value passes through the managed setter, not straight
		/// into the Java field.
		/// </summary>
		static void n_SetCompanyStreetAddress_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CompanyStreetAddress = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getCompanyStreetAddress;
		static IntPtr id_setCompanyStreetAddress_Ljava_lang_String_;
		/// <summary>
		/// The Register attributes on the get and set accessors pair each Java method name and
		/// descriptor with a handler method name. The binding runtime uses these pairs to connect a
		/// subclass's overrides, so all three strings must stay in step with the methods above.
		/// </summary>
		public virtual unsafe string CompanyStreetAddress {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getCompanyStreetAddress' and count(parameter)=0]"
			[Register ("getCompanyStreetAddress", "()Ljava/lang/String;", "GetGetCompanyStreetAddressHandler")]
			get {
				// The cached ID stays valid for later calls, so it is fetched only while still
				// zero.
				if (id_getCompanyStreetAddress == IntPtr.Zero)
					id_getCompanyStreetAddress = JNIEnv.GetMethodID (class_ref, "getCompanyStreetAddress", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCompanyStreetAddress), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCompanyStreetAddress", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setCompanyStreetAddress' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCompanyStreetAddress", "(Ljava/lang/String;)V", "GetSetCompanyStreetAddress_Ljava_lang_String_Handler")]
			set {
				if (id_setCompanyStreetAddress_Ljava_lang_String_ == IntPtr.Zero)
					id_setCompanyStreetAddress_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCompanyStreetAddress", "(Ljava/lang/String;)V");
				// The local Java string made for the value is passed as the single argument below
				// and freed afterwards.
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCompanyStreetAddress_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCompanyStreetAddress", "(Ljava/lang/String;)V"), new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the getCsr callback.
		/// </summary>
		static Delegate cb_getCsr;
#pragma warning disable 0169
		static Delegate GetGetCsrHandler ()
		{
			if (cb_getCsr == null)
				cb_getCsr = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCsr);
			return cb_getCsr;
		}

		/// <summary>
		/// Returns the Csr value of the managed peer, possibly from an override, as a new Java
		/// string.
		/// </summary>
		static IntPtr n_GetCsr (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Csr);
		}
#pragma warning restore 0169

		static Delegate cb_setCsr_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCsr_Ljava_lang_String_Handler ()
		{
			if (cb_setCsr_Ljava_lang_String_ == null)
				cb_setCsr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCsr_Ljava_lang_String_);
			return cb_setCsr_Ljava_lang_String_;
		}

		/// <summary>
		/// The assignment goes back through the Csr setter. For a subclass whose override calls
		/// base, that base setter takes the nonvirtual branch, so the Java field is written without
		/// looping back here.
		/// </summary>
		static void n_SetCsr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Csr = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getCsr;
		static IntPtr id_setCsr_Ljava_lang_String_;
		/// <summary>
		/// Behaves like the other eleven string properties: a pass-through to the Java getter and
		/// setter of the same name, with no conversion beyond string marshalling.
		/// </summary>
		public virtual unsafe string Csr {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getCsr' and count(parameter)=0]"
			[Register ("getCsr", "()Ljava/lang/String;", "GetGetCsrHandler")]
			get {
				// Caches the getCsr method ID on first use.
				if (id_getCsr == IntPtr.Zero)
					id_getCsr = JNIEnv.GetMethodID (class_ref, "getCsr", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCsr), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCsr", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setCsr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCsr", "(Ljava/lang/String;)V", "GetSetCsr_Ljava_lang_String_Handler")]
			set {
				if (id_setCsr_Ljava_lang_String_ == IntPtr.Zero)
					id_setCsr_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCsr", "(Ljava/lang/String;)V");
				IntPtr native_value = JNIEnv.NewString (value);
				// Exact type: a virtual call to setCsr. A subclass gets a nonvirtual call to this
				// class's Java setCsr.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCsr_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCsr", "(Ljava/lang/String;)V"), new JValue (native_value));
				// Releases the value's local reference after the Java call completes.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the getOrganizationName callback.
		/// </summary>
		static Delegate cb_getOrganizationName;
#pragma warning disable 0169
		static Delegate GetGetOrganizationNameHandler ()
		{
			if (cb_getOrganizationName == null)
				cb_getOrganizationName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOrganizationName);
			return cb_getOrganizationName;
		}

		/// <summary>
		/// Looks up the managed peer for the Java object and returns its OrganizationName as a new
		/// Java string.
		/// </summary>
		static IntPtr n_GetOrganizationName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.OrganizationName);
		}
#pragma warning restore 0169

		static Delegate cb_setOrganizationName_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetOrganizationName_Ljava_lang_String_Handler ()
		{
			if (cb_setOrganizationName_Ljava_lang_String_ == null)
				cb_setOrganizationName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOrganizationName_Ljava_lang_String_);
			return cb_setOrganizationName_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java argument and assigns it through OrganizationName, so overriding
		/// setters run.
		/// </summary>
		static void n_SetOrganizationName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OrganizationName = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Both IDs are static, so a single lookup serves every instance of this type.
		/// </summary>
		static IntPtr id_getOrganizationName;
		static IntPtr id_setOrganizationName_Ljava_lang_String_;
		public virtual unsafe string OrganizationName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getOrganizationName' and count(parameter)=0]"
			[Register ("getOrganizationName", "()Ljava/lang/String;", "GetGetOrganizationNameHandler")]
			get {
				// Exact-type reads reuse the ID cached here after the first call.
				if (id_getOrganizationName == IntPtr.Zero)
					id_getOrganizationName = JNIEnv.GetMethodID (class_ref, "getOrganizationName", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getOrganizationName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOrganizationName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setOrganizationName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setOrganizationName", "(Ljava/lang/String;)V", "GetSetOrganizationName_Ljava_lang_String_Handler")]
			set {
				if (id_setOrganizationName_Ljava_lang_String_ == IntPtr.Zero)
					id_setOrganizationName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setOrganizationName", "(Ljava/lang/String;)V");
				IntPtr native_value = JNIEnv.NewString (value);
				// Virtual for the exact type, nonvirtual on ThresholdClass for subclasses,
				// matching the getter's choice.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setOrganizationName_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOrganizationName", "(Ljava/lang/String;)V"), new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the getOrganizationUnitName callback.
		/// </summary>
		static Delegate cb_getOrganizationUnitName;
#pragma warning disable 0169
		static Delegate GetGetOrganizationUnitNameHandler ()
		{
			if (cb_getOrganizationUnitName == null)
				cb_getOrganizationUnitName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOrganizationUnitName);
			return cb_getOrganizationUnitName;
		}

		/// <summary>
		/// Returns the managed peer's OrganizationUnitName, converted to a new Java string
		/// reference.
		/// </summary>
		static IntPtr n_GetOrganizationUnitName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.OrganizationUnitName);
		}
#pragma warning restore 0169

		static Delegate cb_setOrganizationUnitName_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetOrganizationUnitName_Ljava_lang_String_Handler ()
		{
			if (cb_setOrganizationUnitName_Ljava_lang_String_ == null)
				cb_setOrganizationUnitName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOrganizationUnitName_Ljava_lang_String_);
			return cb_setOrganizationUnitName_Ljava_lang_String_;
		}

		/// <summary>
		/// Assigns the converted Java argument through the OrganizationUnitName setter, where an
		/// override can intercept it.
		/// </summary>
		static void n_SetOrganizationUnitName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OrganizationUnitName = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getOrganizationUnitName;
		static IntPtr id_setOrganizationUnitName_Ljava_lang_String_;
		public virtual unsafe string OrganizationUnitName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getOrganizationUnitName' and count(parameter)=0]"
			[Register ("getOrganizationUnitName", "()Ljava/lang/String;", "GetGetOrganizationUnitNameHandler")]
			get {
				// Method ID for getOrganizationUnitName, fetched once and then reused by
				// exact-type reads.
				if (id_getOrganizationUnitName == IntPtr.Zero)
					id_getOrganizationUnitName = JNIEnv.GetMethodID (class_ref, "getOrganizationUnitName", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getOrganizationUnitName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOrganizationUnitName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setOrganizationUnitName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setOrganizationUnitName", "(Ljava/lang/String;)V", "GetSetOrganizationUnitName_Ljava_lang_String_Handler")]
			set {
				if (id_setOrganizationUnitName_Ljava_lang_String_ == IntPtr.Zero)
					id_setOrganizationUnitName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setOrganizationUnitName", "(Ljava/lang/String;)V");
				// Creates the Java string that will be the only argument of
				// setOrganizationUnitName.
				IntPtr native_value = JNIEnv.NewString (value);
				// JValue wraps native_value as that single object argument. The reference must
				// still be valid while the call runs, which is why the delete comes after it.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setOrganizationUnitName_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOrganizationUnitName", "(Ljava/lang/String;)V"), new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the getUid callback.
		/// </summary>
		static Delegate cb_getUid;
#pragma warning disable 0169
		static Delegate GetGetUidHandler ()
		{
			if (cb_getUid == null)
				cb_getUid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUid);
			return cb_getUid;
		}

		/// <summary>
		/// Routes a Java getUid call on a subclass instance to the managed Uid getter and returns
		/// its result as a new Java string.
		/// </summary>
		static IntPtr n_GetUid (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Uid);
		}
#pragma warning restore 0169

		static Delegate cb_setUid_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetUid_Ljava_lang_String_Handler ()
		{
			if (cb_setUid_Ljava_lang_String_ == null)
				cb_setUid_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUid_Ljava_lang_String_);
			return cb_setUid_Ljava_lang_String_;
		}

		/// <summary>
		/// Routes a Java setUid call to the managed Uid setter after converting the borrowed
		/// argument reference.
		/// </summary>
		static void n_SetUid_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.CertificateSigningRequestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Uid = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getUid;
		static IntPtr id_setUid_Ljava_lang_String_;
		/// <summary>
		/// Like the other properties, Uid has no managed backing field, so each access crosses into
		/// the Java object.
		/// </summary>
		public virtual unsafe string Uid {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='getUid' and count(parameter)=0]"
			[Register ("getUid", "()Ljava/lang/String;", "GetGetUidHandler")]
			get {
				// Caches the getUid method ID against class_ref on first use.
				if (id_getUid == IntPtr.Zero)
					id_getUid = JNIEnv.GetMethodID (class_ref, "getUid", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getUid), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getUid", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CertificateSigningRequestInfo']/method[@name='setUid' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setUid", "(Ljava/lang/String;)V", "GetSetUid_Ljava_lang_String_Handler")]
			set {
				if (id_setUid_Ljava_lang_String_ == IntPtr.Zero)
					id_setUid_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setUid", "(Ljava/lang/String;)V");
				// Allocates the local Java string for the new value before the setUid call.
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setUid_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setUid", "(Ljava/lang/String;)V"), new JValue (native_value));
				// This release matters when code sets properties in a loop on one thread.
				// Otherwise local references would pile up in the current JNI frame until it ends,
				// and the table that holds them has a limited size.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

	}
}
