/*
 * Binds the Java SettingsProvider interface. Single-setting calls take a setting id string and
 * pass strings both ways. Bulk calls trade Java Map, Set and List values, shown here as
 * IDictionary, ICollection and IList. Every member carries a Register attribute giving its Java
 * name, its JNI signature and its connector handler.
 */
using System.Collections.Generic;
using Android.Runtime;

namespace Zebra.Settings
{
	/// <summary>
	/// Reads and writes a device's settings by id; the map forms take or give several at once.
	/// </summary>
	[Register ("com/zebra/sdk/settings/SettingsProvider")]
	public partial interface ISettingsProvider : global::Java.Lang.IObject
	{
		[Register ("getAllSettingValues", "()Ljava/util/Map;", "GetGetAllSettingValuesHandler")]
		IDictionary<string, string> AllSettingValues { get; }

		[Register ("getAllSettings", "()Ljava/util/Map;", "GetGetAllSettingsHandler")]
		IDictionary<string, global::Zebra.Settings.Setting> AllSettings { get; }

		/// <summary>
		/// The Java side returns a java.util.Set of setting ids, shown here as an ICollection of
		/// strings.
		/// </summary>
		[Register ("getAvailableSettings", "()Ljava/util/Set;", "GetGetAvailableSettingsHandler")]
		ICollection<string> AvailableSettings { get; }

		[Register ("getSettingRange", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetSettingRange_Ljava_lang_String_Handler")]
		string GetSettingRange (string settingId);

		[Register ("getSettingType", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetSettingType_Ljava_lang_String_Handler")]
		string GetSettingType (string settingId);

		[Register ("getSettingValue", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetSettingValue_Ljava_lang_String_Handler")]
		string GetSettingValue (string settingId);

		/// <summary>
		/// Takes a java.util.List of ids and returns a Map keyed by id; the parameter keeps its
		/// generated name p0.
		/// </summary>
		[Register ("getSettingsValues", "(Ljava/util/List;)Ljava/util/Map;", "GetGetSettingsValues_Ljava_util_List_Handler")]
		IDictionary<string, string> GetSettingsValues (IList<string> p0);

		/// <summary>
		/// The Z at the end of the signature marks a Java boolean result.
		/// </summary>
		[Register ("isSettingReadOnly", "(Ljava/lang/String;)Z", "GetIsSettingReadOnly_Ljava_lang_String_Handler")]
		bool IsSettingReadOnly (string settingId);

		[Register ("isSettingValid", "(Ljava/lang/String;Ljava/lang/String;)Z", "GetIsSettingValid_Ljava_lang_String_Ljava_lang_String_Handler")]
		bool IsSettingValid (string settingId, string value);

		[Register ("isSettingWriteOnly", "(Ljava/lang/String;)Z", "GetIsSettingWriteOnly_Ljava_lang_String_Handler")]
		bool IsSettingWriteOnly (string settingId);

		/// <summary>
		/// Sends a whole id-to-value map and gets a map back, unlike SetSettings, whose signature
		/// ends in V and returns nothing.
		/// </summary>
		[Register ("processSettingsViaMap", "(Ljava/util/Map;)Ljava/util/Map;", "GetProcessSettingsViaMap_Ljava_util_Map_Handler")]
		IDictionary<string, string> ProcessSettingsViaMap (IDictionary<string, string> p0);

		[Register ("setSetting", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetSetting_Ljava_lang_String_Ljava_lang_String_Handler")]
		void SetSetting (string settingId, string value);

		[Register ("setSettings", "(Ljava/util/Map;)V", "GetSetSettings_Ljava_util_Map_Handler")]
		void SetSettings (IDictionary<string, string> p0);
	}
}
