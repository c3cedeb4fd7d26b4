/*
 * Lets .NET code call a Java object of type com.zebra.sdk.device.Device through IDevice, and gives
 * Java entry points into .NET IDevice objects. Each member has two halves. The public method
 * caches a Java method id, turns its .NET arguments into JNI references, calls the method on
 * Handle, converts the result and frees its temporary references. The static n_ method, turned
 * into a delegate by its Get...Handler, finds the .NET IDevice behind a Java handle and forwards
 * the call. Every id lookup uses class_ref, so the constructor must set it first, and Dispose
 * releases it.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Zebra.Device {

	[global::Android.Runtime.Register ("com/zebra/sdk/device/Device", DoNotGenerateAcw=true)]
	internal class IDeviceInvoker : global::Java.Lang.Object, IDevice {

		/// <summary>
		/// Resolved once when the type is first used and read only by Validate; it names the Device
		/// type itself, not an instance's concrete class.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/device/Device");

		/// <summary>
		/// Global reference to the wrapped object's concrete Java class, held from the constructor
		/// until Dispose; all method ids below are looked up against it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// GetObject&lt;IDevice&gt; returns the .NET object already bound to the handle or wraps
		/// it; `new` hides the base member so the result is typed as IDevice.
		/// </summary>
		public static new IDevice GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor sees the handle, rejecting objects that are not a
			// Device and naming their actual Java class in the message.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.device.Device"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The class reference is released before the base disposes the handle; zeroing it
			// makes a repeated Dispose skip the delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IDeviceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass gives a local reference that is valid only in the current JNI frame,
			// so it is promoted to a global one and the local copy freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Reports the object's concrete class, not the Device type, to the binding base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IDeviceInvoker); }
		}

		/// <summary>
		/// Static delegate cache shared by all instances; the handler below fills it on first
		/// request and returns the same delegate afterwards.
		/// </summary>
		static Delegate cb_getAllSettingValues;
#pragma warning disable 0169
		static Delegate GetGetAllSettingValuesHandler ()
		{
			if (cb_getAllSettingValues == null)
				cb_getAllSettingValues = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAllSettingValues);
			return cb_getAllSettingValues;
		}

		/// <summary>
		/// Java entry point: maps the calling Java object to its .NET IDevice without owning the
		/// borrowed handle, then returns the property's map as a new local reference for Java.
		/// </summary>
		static IntPtr n_GetAllSettingValues (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (__this.AllSettingValues);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method id, zero until the first call; because it is looked up on this
		/// instance's class_ref it is not shared statically.
		/// </summary>
		IntPtr id_getAllSettingValues;
		public IDictionary<string, string> AllSettingValues {
			get {
				if (id_getAllSettingValues == IntPtr.Zero)
					id_getAllSettingValues = JNIEnv.GetMethodID (class_ref, "getAllSettingValues", "()Ljava/util/Map;");
				// TransferLocalRef gives the returned Map's local reference to the JavaDictionary
				// wrapper, so the getter deletes nothing itself; each read makes a new wrapper.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getAllSettingValues), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getAllSettings;
#pragma warning disable 0169
		static Delegate GetGetAllSettingsHandler ()
		{
			if (cb_getAllSettings == null)
				cb_getAllSettings = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAllSettings);
			return cb_getAllSettings;
		}

		static IntPtr n_GetAllSettings (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaDictionary<string, global::Zebra.Settings.Setting>.ToLocalJniHandle (__this.AllSettings);
		}
#pragma warning restore 0169

		IntPtr id_getAllSettings;
		public IDictionary<string, global::Zebra.Settings.Setting> AllSettings {
			get {
				if (id_getAllSettings == IntPtr.Zero)
					id_getAllSettings = JNIEnv.GetMethodID (class_ref, "getAllSettings", "()Ljava/util/Map;");
				// Same pattern as AllSettingValues, but the values wrap as Setting objects instead
				// of strings.
				return global::Android.Runtime.JavaDictionary<string, global::Zebra.Settings.Setting>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getAllSettings), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getAvailableSettings;
#pragma warning disable 0169
		static Delegate GetGetAvailableSettingsHandler ()
		{
			if (cb_getAvailableSettings == null)
				cb_getAvailableSettings = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAvailableSettings);
			return cb_getAvailableSettings;
		}

		static IntPtr n_GetAvailableSettings (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaSet<string>.ToLocalJniHandle (__this.AvailableSettings);
		}
#pragma warning restore 0169

		IntPtr id_getAvailableSettings;
		public ICollection<string> AvailableSettings {
			get {
				if (id_getAvailableSettings == IntPtr.Zero)
					id_getAvailableSettings = JNIEnv.GetMethodID (class_ref, "getAvailableSettings", "()Ljava/util/Set;");
				// The Java method returns a Set, wrapped as JavaSet, so the collection holds each
				// setting id at most once.
				return global::Android.Runtime.JavaSet<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getAvailableSettings), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getSettingRange_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetSettingRange_Ljava_lang_String_Handler ()
		{
			if (cb_getSettingRange_Ljava_lang_String_ == null)
				cb_getSettingRange_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSettingRange_Ljava_lang_String_);
			return cb_getSettingRange_Ljava_lang_String_;
		}

		static IntPtr n_GetSettingRange_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The setting id arrives as a borrowed Java string; it is copied to a .NET string
			// while the caller keeps its reference.
			var settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
			// The .NET result is turned into a fresh Java string for the caller to receive.
			IntPtr __ret = JNIEnv.NewString (__this.GetSettingRange (settingId));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getSettingRange_Ljava_lang_String_;
		public string GetSettingRange (string settingId)
		{
			if (id_getSettingRange_Ljava_lang_String_ == IntPtr.Zero)
				id_getSettingRange_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getSettingRange", "(Ljava/lang/String;)Ljava/lang/String;");
			// For GetSettingRange("x") one local reference is created for "x" and one comes back
			// for the result; GetString consumes the second and the first is deleted after the
			// call.
			IntPtr native_settingId = JNIEnv.NewString (settingId);
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSettingRange_Ljava_lang_String_, new JValue (native_settingId)), JniHandleOwnership.TransferLocalRef);
			// Deleted only after CallObjectMethod returns, because the Java method reads the
			// argument during the call.
			JNIEnv.DeleteLocalRef (native_settingId);
			return __ret;
		}

		static Delegate cb_getSettingType_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetSettingType_Ljava_lang_String_Handler ()
		{
			if (cb_getSettingType_Ljava_lang_String_ == null)
				cb_getSettingType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSettingType_Ljava_lang_String_);
			return cb_getSettingType_Ljava_lang_String_;
		}

		static IntPtr n_GetSettingType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetSettingType (settingId));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getSettingType_Ljava_lang_String_;
		public string GetSettingType (string settingId)
		{
			if (id_getSettingType_Ljava_lang_String_ == IntPtr.Zero)
				id_getSettingType_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getSettingType", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_settingId = JNIEnv.NewString (settingId);
			// Same shape as GetSettingRange, with the same creation and deletion order for the
			// argument reference.
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSettingType_Ljava_lang_String_, new JValue (native_settingId)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_settingId);
			return __ret;
		}

		static Delegate cb_getSettingValue_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetSettingValue_Ljava_lang_String_Handler ()
		{
			if (cb_getSettingValue_Ljava_lang_String_ == null)
				cb_getSettingValue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSettingValue_Ljava_lang_String_);
			return cb_getSettingValue_Ljava_lang_String_;
		}

		static IntPtr n_GetSettingValue_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetSettingValue (settingId));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getSettingValue_Ljava_lang_String_;
		public string GetSettingValue (string settingId)
		{
			if (id_getSettingValue_Ljava_lang_String_ == IntPtr.Zero)
				id_getSettingValue_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getSettingValue", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_settingId = JNIEnv.NewString (settingId);
			// The argument reference is used only for this one call and freed right after it.
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSettingValue_Ljava_lang_String_, new JValue (native_settingId)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_settingId);
			return __ret;
		}

		static Delegate cb_getSettingsValues_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetGetSettingsValues_Ljava_util_List_Handler ()
		{
			if (cb_getSettingsValues_Ljava_util_List_ == null)
				cb_getSettingsValues_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSettingsValues_Ljava_util_List_);
			return cb_getSettingsValues_Ljava_util_List_;
		}

		static IntPtr n_GetSettingsValues_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Java List is wrapped with DoNotTransfer, so the reference stays owned
			// by the Java caller.
			var p0 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (__this.GetSettingsValues (p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getSettingsValues_Ljava_util_List_;
		public IDictionary<string, string> GetSettingsValues (IList<string> p0)
		{
			if (id_getSettingsValues_Ljava_util_List_ == IntPtr.Zero)
				id_getSettingsValues_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "getSettingsValues", "(Ljava/util/List;)Ljava/util/Map;");
			// The .NET list becomes a Java List local reference that getSettingsValues can read.
			IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
			global::System.Collections.Generic.IDictionary<string, string> __ret = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getSettingsValues_Ljava_util_List_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Only the input list reference is freed; the returned Map belongs to the wrapper in
			// __ret.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate cb_isSettingReadOnly_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetIsSettingReadOnly_Ljava_lang_String_Handler ()
		{
			if (cb_isSettingReadOnly_Ljava_lang_String_ == null)
				cb_isSettingReadOnly_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsSettingReadOnly_Ljava_lang_String_);
			return cb_isSettingReadOnly_Ljava_lang_String_;
		}

		static bool n_IsSettingReadOnly_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
			// The bool is returned directly through JNI, so no reference is made for the result.
			bool __ret = __this.IsSettingReadOnly (settingId);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_isSettingReadOnly_Ljava_lang_String_;
		public bool IsSettingReadOnly (string settingId)
		{
			if (id_isSettingReadOnly_Ljava_lang_String_ == IntPtr.Zero)
				id_isSettingReadOnly_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "isSettingReadOnly", "(Ljava/lang/String;)Z");
			IntPtr native_settingId = JNIEnv.NewString (settingId);
			// CallBooleanMethod yields a value, not a reference, so only the argument string needs
			// deleting.
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_isSettingReadOnly_Ljava_lang_String_, new JValue (native_settingId));
			JNIEnv.DeleteLocalRef (native_settingId);
			return __ret;
		}

		static Delegate cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetIsSettingValid_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_IsSettingValid_Ljava_lang_String_Ljava_lang_String_);
			return cb_isSettingValid_Ljava_lang_String_Ljava_lang_String_;
		}

		static bool n_IsSettingValid_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId, IntPtr native_value)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
			// Both borrowed strings are read in the order of the (String,String) signature:
			// settingId, then value.
			var value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.IsSettingValid (settingId, value);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_isSettingValid_Ljava_lang_String_Ljava_lang_String_;
		public bool IsSettingValid (string settingId, string value)
		{
			if (id_isSettingValid_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_isSettingValid_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "isSettingValid", "(Ljava/lang/String;Ljava/lang/String;)Z");
			IntPtr native_settingId = JNIEnv.NewString (settingId);
			IntPtr native_value = JNIEnv.NewString (value);
			// The JValue order must follow the descriptor, with settingId first and value second.
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_isSettingValid_Ljava_lang_String_Ljava_lang_String_, new JValue (native_settingId), new JValue (native_value));
			JNIEnv.DeleteLocalRef (native_settingId);
			// Each of the two argument references is freed after the call; the boolean result
			// needs no cleanup.
			JNIEnv.DeleteLocalRef (native_value);
			return __ret;
		}

		static Delegate cb_isSettingWriteOnly_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetIsSettingWriteOnly_Ljava_lang_String_Handler ()
		{
			if (cb_isSettingWriteOnly_Ljava_lang_String_ == null)
				cb_isSettingWriteOnly_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsSettingWriteOnly_Ljava_lang_String_);
			return cb_isSettingWriteOnly_Ljava_lang_String_;
		}

		static bool n_IsSettingWriteOnly_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.IsSettingWriteOnly (settingId);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_isSettingWriteOnly_Ljava_lang_String_;
		public bool IsSettingWriteOnly (string settingId)
		{
			if (id_isSettingWriteOnly_Ljava_lang_String_ == IntPtr.Zero)
				id_isSettingWriteOnly_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "isSettingWriteOnly", "(Ljava/lang/String;)Z");
			IntPtr native_settingId = JNIEnv.NewString (settingId);
			// Same call-then-delete sequence as IsSettingReadOnly, against the isSettingWriteOnly
			// method.
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_isSettingWriteOnly_Ljava_lang_String_, new JValue (native_settingId));
			JNIEnv.DeleteLocalRef (native_settingId);
			return __ret;
		}

		static Delegate cb_processSettingsViaMap_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetProcessSettingsViaMap_Ljava_util_Map_Handler ()
		{
			if (cb_processSettingsViaMap_Ljava_util_Map_ == null)
				cb_processSettingsViaMap_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ProcessSettingsViaMap_Ljava_util_Map_);
			return cb_processSettingsViaMap_Ljava_util_Map_;
		}

		static IntPtr n_ProcessSettingsViaMap_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The caller's Map is borrowed; the dictionary returned by the .NET implementation
			// goes back to Java as a new local reference.
			var p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (__this.ProcessSettingsViaMap (p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_processSettingsViaMap_Ljava_util_Map_;
		public IDictionary<string, string> ProcessSettingsViaMap (IDictionary<string, string> p0)
		{
			if (id_processSettingsViaMap_Ljava_util_Map_ == IntPtr.Zero)
				id_processSettingsViaMap_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "processSettingsViaMap", "(Ljava/util/Map;)Ljava/util/Map;");
			// One reference goes in, the converted p0, and one comes back, the result map owned by
			// the wrapper; only the input is deleted here.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			global::System.Collections.Generic.IDictionary<string, string> __ret = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_processSettingsViaMap_Ljava_util_Map_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate cb_setSetting_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetSetting_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setSetting_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_setSetting_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetSetting_Ljava_lang_String_Ljava_lang_String_);
			return cb_setSetting_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_SetSetting_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_settingId, IntPtr native_value)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var settingId = JNIEnv.GetString (native_settingId, JniHandleOwnership.DoNotTransfer);
			var value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			// Void entry point: it only converts both borrowed strings and forwards them, so there
			// is nothing to return or free.
			__this.SetSetting (settingId, value);
		}
#pragma warning restore 0169

		IntPtr id_setSetting_Ljava_lang_String_Ljava_lang_String_;
		public void SetSetting (string settingId, string value)
		{
			if (id_setSetting_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setSetting_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSetting", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_settingId = JNIEnv.NewString (settingId);
			IntPtr native_value = JNIEnv.NewString (value);
			// With no result to convert, the only cleanup is the two argument references, freed in
			// the order they were made.
			JNIEnv.CallVoidMethod  (Handle, id_setSetting_Ljava_lang_String_Ljava_lang_String_, new JValue (native_settingId), new JValue (native_value));
			JNIEnv.DeleteLocalRef (native_settingId);
			JNIEnv.DeleteLocalRef (native_value);
		}

		static Delegate cb_setSettings_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetSetSettings_Ljava_util_Map_Handler ()
		{
			if (cb_setSettings_Ljava_util_Map_ == null)
				cb_setSettings_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSettings_Ljava_util_Map_);
			return cb_setSettings_Ljava_util_Map_;
		}

		static void n_SetSettings_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Zebra.Device.IDevice __this = global::Java.Lang.Object.GetObject<global::Zebra.Device.IDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards the borrowed Map as an IDictionary without taking ownership of the Java
			// reference.
			__this.SetSettings (p0);
		}
#pragma warning restore 0169

		IntPtr id_setSettings_Ljava_util_Map_;
		public void SetSettings (IDictionary<string, string> p0)
		{
			if (id_setSettings_Ljava_util_Map_ == IntPtr.Zero)
				id_setSettings_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setSettings", "(Ljava/util/Map;)V");
			// The dictionary becomes a Java Map local reference for setSettings and is released
			// once the call returns.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			JNIEnv.CallVoidMethod  (Handle, id_setSettings_Ljava_util_Map_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
}
