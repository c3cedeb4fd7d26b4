/*
 * Declares Java tool methods: four take no parameters, and two overloads of sendCommand take one
 * or two strings.
 */
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// Printer tools: calibration, configuration label, reset and raw commands.
	/// </summary>
	[Register ("com/zebra/sdk/printer/ToolsUtil")]
	public partial interface IToolsUtil : global::Java.Lang.IObject
	{
		/// <summary>
		/// ()V means no parameters and a void return, the shape of the first four methods.
		/// </summary>
		[Register ("calibrate", "()V", "GetCalibrateHandler")]
		void Calibrate ();

		[Register ("printConfigurationLabel", "()V", "GetPrintConfigurationLabelHandler")]
		void PrintConfigurationLabel ();

		[Register ("reset", "()V", "GetResetHandler")]
		void Reset ();

		[Register ("restoreDefaults", "()V", "GetRestoreDefaultsHandler")]
		void RestoreDefaults ();

		[Register ("sendCommand", "(Ljava/lang/String;)V", "GetSendCommand_Ljava_lang_String_Handler")]
		void SendCommand (string p0);

		/// <summary>
		/// JNI tells the two sendCommand forms apart by their one-String and two-String signatures.
		/// </summary>
		[Register ("sendCommand", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSendCommand_Ljava_lang_String_Ljava_lang_String_Handler")]
		void SendCommand (string p0, string p1);
	}
}
