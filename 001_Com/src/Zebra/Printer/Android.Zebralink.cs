/*
 * Exposes a Java printer alert object to .NET through JNI, with each instance acting as a managed
 * peer that holds a handle to a Java object of the registered class. Constructors build the Java
 * object by resolving the class, looking up an <init> method ID and passing arguments as JValue
 * entries. .NET strings are turned into temporary Java strings that are released afterward. Each
 * read-only property resolves and caches a Java method ID on first use, then calls it virtually,
 * or nonvirtually on this class when the instance is a managed subclass. Paired static n_
 * callbacks and handler factories let Java call back into managed overrides of those properties.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// The Register attribute binds this type to an existing Java class, and DoNotGenerateAcw set
	/// to true means no Java wrapper class is emitted for this exact type, so the Java side must
	/// already provide the class.
	/// </summary>
	[Register ("com/zebra/sdk/printer/PrinterAlert", DoNotGenerateAcw=true)]
	public class PrinterAlert : Java.Lang.Object, Java.IO.ISerializable
	{
		/// <summary>
		/// Holds the JNI class reference that FindClass fills through its ref parameter on first
		/// access and reuses afterward; new hides the same-named member of the base type.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// FindClass does the lookup only while java_class_handle is still zero and otherwise hands
		/// back the cached reference, so every constructor and getter below can read class_ref
		/// cheaply on each call.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/PrinterAlert", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType are the pair the getters compare against: when the
		/// runtime type equals ThresholdType the call uses normal virtual dispatch, otherwise it is
		/// sent nonvirtually to ThresholdClass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterAlert); }
		}


		/// <summary>
		/// Used to wrap a Java object that already exists; transfer says whether this peer takes
		/// over the given JNI reference or leaves it with the caller.
		/// </summary>
		protected PrinterAlert (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_ZZLjava_lang_String_IZLjava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/constructor[@name='PrinterAlert' and count(parameter)=8 and parameter[1][@type='com.zebra.sdk.settings.AlertCondition'] and parameter[2][@type='com.zebra.sdk.settings.AlertDestination'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='int'] and parameter[7][@type='boolean'] and parameter[8][@type='java.lang.String']]"
		[Register (".ctor", "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;ZZLjava/lang/String;IZLjava/lang/String;)V", "")]
		public PrinterAlert (global::Zebra.Settings.AlertCondition p0, global::Zebra.Settings.AlertDestination p1, bool p2, bool p3, string p4, int p5, bool p6, string p7) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call starts this peer with a zero handle, so a nonzero Handle here means a
			// Java object was already attached during base construction and creating another must
			// be skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Each .NET string becomes a JNI local reference to a new Java string; both are
			// released with DeleteLocalRef on whichever path returns, which keeps repeated
			// construction from filling the local reference table.
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p7 = JNIEnv.NewString (p7);
			// A managed subclass needs its own Java counterpart, so this branch creates the
			// instance from GetType() and the descriptor string rather than from class_ref, which
			// lets Java calls reach the subclass's overrides.
			if (GetType () != typeof (PrinterAlert)) {
				// StartCreateInstance allocates the Java object and SetHandle takes over its local
				// reference through TransferLocalRef; FinishCreateInstance then runs the matching
				// constructor, and both calls must get the same arguments in the same order.
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;ZZLjava/lang/String;IZLjava/lang/String;)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4), new JValue (p5), new JValue (p6), new JValue (native_p7)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;ZZLjava/lang/String;IZLjava/lang/String;)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4), new JValue (p5), new JValue (p6), new JValue (native_p7));
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p7);
				return;
			}

			// The method ID is looked up once per overload and kept in the static field, so later
			// constructions of the exact PrinterAlert type skip the lookup.
			if (id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_ZZLjava_lang_String_IZLjava_lang_String_ == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_ZZLjava_lang_String_IZLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;ZZLjava/lang/String;IZLjava/lang/String;)V");
			// Same two-step creation as the subclass branch, but against class_ref and the cached
			// method ID, since the exact type needs no separate Java counterpart.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_ZZLjava_lang_String_IZLjava_lang_String_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4), new JValue (p5), new JValue (p6), new JValue (native_p7)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_ZZLjava_lang_String_IZLjava_lang_String_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4), new JValue (p5), new JValue (p6), new JValue (native_p7));
			JNIEnv.DeleteLocalRef (native_p4);
			JNIEnv.DeleteLocalRef (native_p7);
			// KeepAlive stops the collector from finalizing p0 and p1, whose JNI handles were only
			// copied into JValue entries, until the Java constructor has finished using them.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Method ID for the overload where a String follows the destination and none ends the
		/// list: descriptor AlertCondition, AlertDestination, String, Z, Z, String, I, Z, so p2 and
		/// p5 are the strings, p3 and p4 the first two booleans, p6 the int and p7 the last
		/// boolean.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_Ljava_lang_String_ZZLjava_lang_String_IZ;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/constructor[@name='PrinterAlert' and count(parameter)=8 and parameter[1][@type='com.zebra.sdk.settings.AlertCondition'] and parameter[2][@type='com.zebra.sdk.settings.AlertDestination'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='int'] and parameter[8][@type='boolean']]"
		[Register (".ctor", "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;Ljava/lang/String;ZZLjava/lang/String;IZ)V", "")]
		public PrinterAlert (global::Zebra.Settings.AlertCondition p0, global::Zebra.Settings.AlertDestination p1, string p2, bool p3, bool p4, string p5, int p6, bool p7) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Strings sit in positions two and five here, so these are the two local references
			// created now and deleted on either return path.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			if (GetType () != typeof (PrinterAlert)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;Ljava/lang/String;ZZLjava/lang/String;IZ)V", new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3), new JValue (p4), new JValue (native_p5), new JValue (p6), new JValue (p7)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;Ljava/lang/String;ZZLjava/lang/String;IZ)V", new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3), new JValue (p4), new JValue (native_p5), new JValue (p6), new JValue (p7));
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p5);
				return;
			}

			if (id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_Ljava_lang_String_ZZLjava_lang_String_IZ == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_Ljava_lang_String_ZZLjava_lang_String_IZ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;Ljava/lang/String;ZZLjava/lang/String;IZ)V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_Ljava_lang_String_ZZLjava_lang_String_IZ, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3), new JValue (p4), new JValue (native_p5), new JValue (p6), new JValue (p7)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_Ljava_lang_String_ZZLjava_lang_String_IZ, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3), new JValue (p4), new JValue (native_p5), new JValue (p6), new JValue (p7));
			JNIEnv.DeleteLocalRef (native_p2);
			JNIEnv.DeleteLocalRef (native_p5);
			// Only the two object arguments need KeepAlive; the booleans and the int are copied by
			// value into their JValue entries.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Seven-argument overload matching the first one minus its trailing String: descriptor
		/// AlertCondition, AlertDestination, Z, Z, String, I, Z.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_ZZLjava_lang_String_IZ;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/constructor[@name='PrinterAlert' and count(parameter)=7 and parameter[1][@type='com.zebra.sdk.settings.AlertCondition'] and parameter[2][@type='com.zebra.sdk.settings.AlertDestination'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='int'] and parameter[7][@type='boolean']]"
		[Register (".ctor", "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;ZZLjava/lang/String;IZ)V", "")]
		public PrinterAlert (global::Zebra.Settings.AlertCondition p0, global::Zebra.Settings.AlertDestination p1, bool p2, bool p3, string p4, int p5, bool p6) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// With a single string argument, only native_p4 is created here and freed later.
			IntPtr native_p4 = JNIEnv.NewString (p4);
			if (GetType () != typeof (PrinterAlert)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;ZZLjava/lang/String;IZ)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4), new JValue (p5), new JValue (p6)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;ZZLjava/lang/String;IZ)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4), new JValue (p5), new JValue (p6));
				JNIEnv.DeleteLocalRef (native_p4);
				return;
			}

			if (id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_ZZLjava_lang_String_IZ == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_ZZLjava_lang_String_IZ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;ZZLjava/lang/String;IZ)V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_ZZLjava_lang_String_IZ, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4), new JValue (p5), new JValue (p6)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_ZZLjava_lang_String_IZ, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4), new JValue (p5), new JValue (p6));
			JNIEnv.DeleteLocalRef (native_p4);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Nine-argument overload that has both a String after the destination and a trailing
		/// String: descriptor AlertCondition, AlertDestination, String, Z, Z, String, I, Z, String.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_Ljava_lang_String_ZZLjava_lang_String_IZLjava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/constructor[@name='PrinterAlert' and count(parameter)=9 and parameter[1][@type='com.zebra.sdk.settings.AlertCondition'] and parameter[2][@type='com.zebra.sdk.settings.AlertDestination'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='int'] and parameter[8][@type='boolean'] and parameter[9][@type='java.lang.String']]"
		[Register (".ctor", "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;Ljava/lang/String;ZZLjava/lang/String;IZLjava/lang/String;)V", "")]
		public PrinterAlert (global::Zebra.Settings.AlertCondition p0, global::Zebra.Settings.AlertDestination p1, string p2, bool p3, bool p4, string p5, int p6, bool p7, string p8) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Three Java strings are made here, for p2, p5 and p8, and each one is deleted on both
			// return paths.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			IntPtr native_p8 = JNIEnv.NewString (p8);
			// The descriptor in this branch must match the one in the Register attribute and the
			// GetMethodID call, otherwise JNI would be asked for a constructor signature the class
			// does not declare.
			if (GetType () != typeof (PrinterAlert)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;Ljava/lang/String;ZZLjava/lang/String;IZLjava/lang/String;)V", new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3), new JValue (p4), new JValue (native_p5), new JValue (p6), new JValue (p7), new JValue (native_p8)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;Ljava/lang/String;ZZLjava/lang/String;IZLjava/lang/String;)V", new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3), new JValue (p4), new JValue (native_p5), new JValue (p6), new JValue (p7), new JValue (native_p8));
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p5);
				JNIEnv.DeleteLocalRef (native_p8);
				return;
			}

			if (id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_Ljava_lang_String_ZZLjava_lang_String_IZLjava_lang_String_ == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_Ljava_lang_String_ZZLjava_lang_String_IZLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/settings/AlertCondition;Lcom/zebra/sdk/settings/AlertDestination;Ljava/lang/String;ZZLjava/lang/String;IZLjava/lang/String;)V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_Ljava_lang_String_ZZLjava_lang_String_IZLjava_lang_String_, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3), new JValue (p4), new JValue (native_p5), new JValue (p6), new JValue (p7), new JValue (native_p8)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_settings_AlertCondition_Lcom_zebra_sdk_settings_AlertDestination_Ljava_lang_String_ZZLjava_lang_String_IZLjava_lang_String_, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3), new JValue (p4), new JValue (native_p5), new JValue (p6), new JValue (p7), new JValue (native_p8));
			JNIEnv.DeleteLocalRef (native_p2);
			JNIEnv.DeleteLocalRef (native_p5);
			JNIEnv.DeleteLocalRef (native_p8);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Holds the callback delegate so it is built once and then reused.
		/// </summary>
		static Delegate cb_getAlertText;
#pragma warning disable 0169
		/// <summary>
		/// Named by the connector string in the Register attribute on the AlertText getter; it
		/// wraps n_GetAlertText with JNINativeWrapper to fit the JNI shape of an environment
		/// pointer plus object handle returning an object handle.
		/// </summary>
		static Delegate GetGetAlertTextHandler ()
		{
			if (cb_getAlertText == null)
				cb_getAlertText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAlertText);
			return cb_getAlertText;
		}

		/// <summary>
		/// Entry point from Java into managed code: it finds the managed peer for native__this
		/// without taking ownership of that reference, reads AlertText, which may be a subclass
		/// override, and returns a new local Java string to the caller.
		/// </summary>
		static IntPtr n_GetAlertText (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.PrinterAlert __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.AlertText);
		}
#pragma warning restore 0169

		static IntPtr id_getAlertText;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/method[@name='getAlertText' and count(parameter)=0]"
		public virtual unsafe string AlertText {
			[Register ("getAlertText", "()Ljava/lang/String;", "GetGetAlertTextHandler")]
			get {
				// Resolved against class_ref on first read and cached in the static field for all
				// later reads.
				if (id_getAlertText == IntPtr.Zero)
					id_getAlertText = JNIEnv.GetMethodID (class_ref, "getAlertText", "()Ljava/lang/String;");
				// Exact type: an ordinary virtual call with the cached ID. Subclass: the
				// nonvirtual call forces this class's Java implementation, so a managed override
				// that calls base.AlertText does not loop back into itself through Java; that
				// branch looks up its method ID on every read instead of caching it.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getAlertText), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAlertText", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for getCondition, filled lazily by the handler factory below.
		/// </summary>
		static Delegate cb_getCondition;
#pragma warning disable 0169
		static Delegate GetGetConditionHandler ()
		{
			if (cb_getCondition == null)
				cb_getCondition = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCondition);
			return cb_getCondition;
		}

		static IntPtr n_GetCondition (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.PrinterAlert __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Object results go back to Java through ToLocalJniHandle, which yields a local
			// reference to the returned peer's Java object rather than a new string.
			return JNIEnv.ToLocalJniHandle (__this.Condition);
		}
#pragma warning restore 0169

		static IntPtr id_getCondition;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/method[@name='getCondition' and count(parameter)=0]"
		public virtual unsafe global::Zebra.Settings.AlertCondition Condition {
			[Register ("getCondition", "()Lcom/zebra/sdk/settings/AlertCondition;", "GetGetConditionHandler")]
			get {
				if (id_getCondition == IntPtr.Zero)
					id_getCondition = JNIEnv.GetMethodID (class_ref, "getCondition", "()Lcom/zebra/sdk/settings/AlertCondition;");
				// GetObject with TransferLocalRef wraps the returned Java reference as an
				// AlertCondition peer and takes ownership of that local reference.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (JNIEnv.CallObjectMethod  (Handle, id_getCondition), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertCondition> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCondition", "()Lcom/zebra/sdk/settings/AlertCondition;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for getDestination, built on first request like the other handlers.
		/// </summary>
		static Delegate cb_getDestination;
#pragma warning disable 0169
		static Delegate GetGetDestinationHandler ()
		{
			if (cb_getDestination == null)
				cb_getDestination = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDestination);
			return cb_getDestination;
		}

		static IntPtr n_GetDestination (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.PrinterAlert __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the destination peer's Java object to the Java caller as a new local
			// reference.
			return JNIEnv.ToLocalJniHandle (__this.Destination);
		}
#pragma warning restore 0169

		static IntPtr id_getDestination;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/method[@name='getDestination' and count(parameter)=0]"
		public virtual unsafe global::Zebra.Settings.AlertDestination Destination {
			[Register ("getDestination", "()Lcom/zebra/sdk/settings/AlertDestination;", "GetGetDestinationHandler")]
			get {
				if (id_getDestination == IntPtr.Zero)
					id_getDestination = JNIEnv.GetMethodID (class_ref, "getDestination", "()Lcom/zebra/sdk/settings/AlertDestination;");
				// Same threshold rule as the other getters, with the result wrapped as an
				// AlertDestination peer.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (JNIEnv.CallObjectMethod  (Handle, id_getDestination), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Zebra.Settings.AlertDestination> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDestination", "()Lcom/zebra/sdk/settings/AlertDestination;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getDestinationAddress;
#pragma warning disable 0169
		static Delegate GetGetDestinationAddressHandler ()
		{
			if (cb_getDestinationAddress == null)
				cb_getDestinationAddress = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDestinationAddress);
			return cb_getDestinationAddress;
		}

		static IntPtr n_GetDestinationAddress (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.PrinterAlert __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the .NET string back to a new Java string for the Java caller.
			return JNIEnv.NewString (__this.DestinationAddress);
		}
#pragma warning restore 0169

		static IntPtr id_getDestinationAddress;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/method[@name='getDestinationAddress' and count(parameter)=0]"
		public virtual unsafe string DestinationAddress {
			[Register ("getDestinationAddress", "()Ljava/lang/String;", "GetGetDestinationAddressHandler")]
			get {
				if (id_getDestinationAddress == IntPtr.Zero)
					id_getDestinationAddress = JNIEnv.GetMethodID (class_ref, "getDestinationAddress", "()Ljava/lang/String;");
				// The returned Java string becomes a .NET string, and TransferLocalRef releases
				// its local reference after conversion.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getDestinationAddress), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDestinationAddress", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getDestinationAsSgdString;
#pragma warning disable 0169
		static Delegate GetGetDestinationAsSgdStringHandler ()
		{
			if (cb_getDestinationAsSgdString == null)
				cb_getDestinationAsSgdString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDestinationAsSgdString);
			return cb_getDestinationAsSgdString;
		}

		/// <summary>
		/// Serves the getDestinationAsSgdString callback the same way as the other string getters.
		/// </summary>
		static IntPtr n_GetDestinationAsSgdString (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.PrinterAlert __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.DestinationAsSgdString);
		}
#pragma warning restore 0169

		static IntPtr id_getDestinationAsSgdString;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/method[@name='getDestinationAsSgdString' and count(parameter)=0]"
		public virtual unsafe string DestinationAsSgdString {
			[Register ("getDestinationAsSgdString", "()Ljava/lang/String;", "GetGetDestinationAsSgdStringHandler")]
			get {
				if (id_getDestinationAsSgdString == IntPtr.Zero)
					id_getDestinationAsSgdString = JNIEnv.GetMethodID (class_ref, "getDestinationAsSgdString", "()Ljava/lang/String;");
				// Descriptor ()Ljava/lang/String; names a method with no arguments that returns a
				// Java String.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getDestinationAsSgdString), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDestinationAsSgdString", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for isOnClear; its delegate type returns bool instead of a handle.
		/// </summary>
		static Delegate cb_isOnClear;
#pragma warning disable 0169
		static Delegate GetIsOnClearHandler ()
		{
			if (cb_isOnClear == null)
				cb_isOnClear = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsOnClear);
			return cb_isOnClear;
		}

		/// <summary>
		/// Boolean results need no reference handling, so the value goes back to Java directly.
		/// </summary>
		static bool n_IsOnClear (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.PrinterAlert __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsOnClear;
		}
#pragma warning restore 0169

		static IntPtr id_isOnClear;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/method[@name='isOnClear' and count(parameter)=0]"
		public virtual unsafe bool IsOnClear {
			[Register ("isOnClear", "()Z", "GetIsOnClearHandler")]
			get {
				if (id_isOnClear == IntPtr.Zero)
					id_isOnClear = JNIEnv.GetMethodID (class_ref, "isOnClear", "()Z");
				// Boolean getters use CallBooleanMethod and its nonvirtual form, under the same
				// threshold rule as the object getters.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isOnClear);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isOnClear", "()Z"));
			}
		}

		/// <summary>
		/// Callback cache for isOnSet, filled on first request.
		/// </summary>
		static Delegate cb_isOnSet;
#pragma warning disable 0169
		static Delegate GetIsOnSetHandler ()
		{
			if (cb_isOnSet == null)
				cb_isOnSet = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsOnSet);
			return cb_isOnSet;
		}

		static bool n_IsOnSet (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.PrinterAlert __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the possibly overridden IsOnSet and returns the value unchanged.
			return __this.IsOnSet;
		}
#pragma warning restore 0169

		static IntPtr id_isOnSet;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/method[@name='isOnSet' and count(parameter)=0]"
		public virtual unsafe bool IsOnSet {
			[Register ("isOnSet", "()Z", "GetIsOnSetHandler")]
			get {
				if (id_isOnSet == IntPtr.Zero)
					id_isOnSet = JNIEnv.GetMethodID (class_ref, "isOnSet", "()Z");
				// Descriptor ()Z marks a no-argument method returning a Java boolean.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isOnSet);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isOnSet", "()Z"));
			}
		}

		/// <summary>
		/// Callback cache for getPort; its delegate returns an int.
		/// </summary>
		static Delegate cb_getPort;
#pragma warning disable 0169
		static Delegate GetGetPortHandler ()
		{
			if (cb_getPort == null)
				cb_getPort = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPort);
			return cb_getPort;
		}

		/// <summary>
		/// Int results pass straight through, as the booleans do.
		/// </summary>
		static int n_GetPort (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.PrinterAlert __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Port;
		}
#pragma warning restore 0169

		static IntPtr id_getPort;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/method[@name='getPort' and count(parameter)=0]"
		public virtual unsafe int Port {
			[Register ("getPort", "()I", "GetGetPortHandler")]
			get {
				if (id_getPort == IntPtr.Zero)
					id_getPort = JNIEnv.GetMethodID (class_ref, "getPort", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getPort);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPort", "()I"));
			}
		}

		/// <summary>
		/// Callback cache for getQuelling, a boolean getter despite its get prefix.
		/// </summary>
		static Delegate cb_getQuelling;
#pragma warning disable 0169
		static Delegate GetGetQuellingHandler ()
		{
			if (cb_getQuelling == null)
				cb_getQuelling = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetQuelling);
			return cb_getQuelling;
		}

		static bool n_GetQuelling (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.PrinterAlert __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands the managed Quelling value straight back to the Java caller.
			return __this.Quelling;
		}
#pragma warning restore 0169

		static IntPtr id_getQuelling;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/method[@name='getQuelling' and count(parameter)=0]"
		public virtual unsafe bool Quelling {
			[Register ("getQuelling", "()Z", "GetGetQuellingHandler")]
			get {
				if (id_getQuelling == IntPtr.Zero)
					id_getQuelling = JNIEnv.GetMethodID (class_ref, "getQuelling", "()Z");
				// Java boolean return under the usual threshold rule; the subclass branch repeats
				// its method lookup on every read.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getQuelling);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getQuelling", "()Z"));
			}
		}

		/// <summary>
		/// Callback cache for getSgdName.
		/// </summary>
		static Delegate cb_getSgdName;
#pragma warning disable 0169
		static Delegate GetGetSgdNameHandler ()
		{
			if (cb_getSgdName == null)
				cb_getSgdName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSgdName);
			return cb_getSgdName;
		}

		static IntPtr n_GetSgdName (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.PrinterAlert __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.PrinterAlert> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns SgdName as a new local Java string.
			return JNIEnv.NewString (__this.SgdName);
		}
#pragma warning restore 0169

		static IntPtr id_getSgdName;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='PrinterAlert']/method[@name='getSgdName' and count(parameter)=0]"
		public virtual unsafe string SgdName {
			[Register ("getSgdName", "()Ljava/lang/String;", "GetGetSgdNameHandler")]
			get {
				if (id_getSgdName == IntPtr.Zero)
					id_getSgdName = JNIEnv.GetMethodID (class_ref, "getSgdName", "()Ljava/lang/String;");
				// Same string conversion and local-reference release as the other string getters.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSgdName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSgdName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
