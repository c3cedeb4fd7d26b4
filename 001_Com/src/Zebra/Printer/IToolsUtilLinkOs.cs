/*
 * Declares five Java tool methods; all but setClock take no parameters, and all return nothing.
 */
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// The Link-OS printer tools: labels, network reset and the clock.
	/// </summary>
	[Register ("com/zebra/sdk/printer/ToolsUtilLinkOs")]
	public partial interface IToolsUtilLinkOs : global::Java.Lang.IObject
	{
		[Register ("printDirectoryLabel", "()V", "GetPrintDirectoryLabelHandler")]
		void PrintDirectoryLabel ();

		[Register ("printNetworkConfigurationLabel", "()V", "GetPrintNetworkConfigurationLabelHandler")]
		void PrintNetworkConfigurationLabel ();

		[Register ("resetNetwork", "()V", "GetResetNetworkHandler")]
		void ResetNetwork ();

		[Register ("restoreNetworkDefaults", "()V", "GetRestoreNetworkDefaultsHandler")]
		void RestoreNetworkDefaults ();

		/// <summary>
		/// The only method here with an argument: p0 crosses as a Java String.
		/// </summary>
		[Register ("setClock", "(Ljava/lang/String;)V", "GetSetClock_Ljava_lang_String_Handler")]
		void SetClock (string p0);
	}
}
