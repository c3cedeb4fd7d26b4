/*
 * Declares Java operations that write a profile or backup to a file or stream and load one from a
 * path, with overloads adding a verbosity flag and a FileDeletionOption.
 */
using Android.Runtime;

namespace Zebra.Printer
{
	/// <summary>
	/// Saves a printer's settings and files as a profile or backup, and loads them back.
	/// </summary>
	[Register ("com/zebra/sdk/printer/ProfileUtil")]
	public partial interface IProfileUtil : global::Java.Lang.IObject
	{
		[Register ("createBackup", "(Ljava/lang/String;)V", "GetCreateBackup_Ljava_lang_String_Handler")]
		void CreateBackup (string pathToOutputFile);

		/// <summary>
		/// The destination is a java.io.OutputStream on the Java side, exposed here as
		/// System.IO.Stream.
		/// </summary>
		[Register ("createProfile", "(Ljava/io/OutputStream;)V", "GetCreateProfile_Ljava_io_OutputStream_Handler")]
		void CreateProfile (global::System.IO.Stream profileDestinationStream);

		[Register ("createProfile", "(Ljava/lang/String;)V", "GetCreateProfile_Ljava_lang_String_Handler")]
		void CreateProfile (string pathToOutputFile);

		[Register ("loadBackup", "(Ljava/lang/String;)V", "GetLoadBackup_Ljava_lang_String_Handler")]
		void LoadBackup (string pathToBackup);

		[Register ("loadBackup", "(Ljava/lang/String;Z)V", "GetLoadBackup_Ljava_lang_String_ZHandler")]
		void LoadBackup (string pathToBackup, bool isVerbose);

		[Register ("loadProfile", "(Ljava/lang/String;)V", "GetLoadProfile_Ljava_lang_String_Handler")]
		void LoadProfile (string pathToProfile);

		/// <summary>
		/// FileDeletionOption crosses as a Java object reference (L...;), and Z is a Java boolean
		/// for isVerbose.
		/// </summary>
		[Register ("loadProfile", "(Ljava/lang/String;Lcom/zebra/sdk/printer/FileDeletionOption;Z)V", "GetLoadProfile_Ljava_lang_String_Lcom_zebra_sdk_printer_FileDeletionOption_ZHandler")]
		void LoadProfile (string pathToProfile, global::Zebra.Printer.FileDeletionOption filesToDelete, bool isVerbose);
	}
}
