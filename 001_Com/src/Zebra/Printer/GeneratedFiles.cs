#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Zebra.Printer
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/ZebraPrinterFactory", DoNotGenerateAcw=true)]
	public class ZebraPrinterFactory : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class reference once FindClass has resolved it. The new modifier hides the
		/// base class field of the same name, so this class keeps its own cache separate from
		/// Java.Lang.Object's.
		/// </summary>
		internal static new IntPtr java_class_handle;

		/// <summary>
		/// Every method below goes through this property. FindClass receives the cache field by
		/// ref, so the class lookup happens only while java_class_handle is still IntPtr.Zero.
		/// After that the stored reference is returned directly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/ZebraPrinterFactory", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the base class the Java class it treats as this binding's own. ThresholdType pairs
		/// it with the managed type, so a managed subclass can be told apart from this exact bound
		/// class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Is compared with the runtime type of an instance. A match means the object is exactly
		/// this binding and not a managed subclass of it.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ZebraPrinterFactory); }
		}

		/// <summary>
		/// Lets the runtime wrap a Java object that already exists without creating a new one. The
		/// transfer value tells the base class whether to take over javaReference and how.
		/// </summary>
		protected ZebraPrinterFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached JNI method ID for the one-argument createLinkOsPrinter. It stays IntPtr.Zero
		/// until the first call. Each overload below has its own field, because JNI method IDs are
		/// tied to the exact signature string.
		/// </summary>
		static IntPtr id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='createLinkOsPrinter' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.printer.ZebraPrinter']]"
		[Register ("createLinkOsPrinter", "(Lcom/zebra/sdk/printer/ZebraPrinter;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinterLinkOs CreateLinkOsPrinter (global::Zebra.Printer.IZebraPrinter genericPrinter)
		{
			// The lookup runs only when the cache is still zero. Later calls reuse the ID and skip
			// GetStaticMethodID, which is costly. The signature passed to it must match the
			// Register attribute, or the Java method will not be found.
			if (id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_ == IntPtr.Zero)
				id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_ = JNIEnv.GetStaticMethodID (class_ref, "createLinkOsPrinter", "(Lcom/zebra/sdk/printer/ZebraPrinter;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;");
			// Turns the managed printer into a local JNI reference that can be passed to Java.
			// This reference belongs to this method and is freed once the call returns.
			IntPtr native_genericPrinter = JNIEnv.ToLocalJniHandle (genericPrinter);
			// CallStaticObjectMethod returns a local reference. TransferLocalRef hands that
			// reference to the wrapper GetObject builds, so the method never frees it itself. When
			// Java returns null the handle is zero and GetObject returns null.
			global::Zebra.Printer.IZebraPrinterLinkOs __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinterLinkOs> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_, new JValue (native_genericPrinter)), JniHandleOwnership.TransferLocalRef);
			// The argument reference is freed only after the call has used it. Without this step,
			// repeated calls would fill the JNI local reference table for the current thread.
			JNIEnv.DeleteLocalRef (native_genericPrinter);
			return __ret;
		}

		/// <summary>
		/// Cache for the two-argument overload that takes a printer and a LinkOsInformation. It is
		/// filled the same way as the single-argument ID.
		/// </summary>
		static IntPtr id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_LinkOsInformation_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='createLinkOsPrinter' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.printer.ZebraPrinter'] and parameter[2][@type='com.zebra.sdk.printer.LinkOsInformation']]"
		[Register ("createLinkOsPrinter", "(Lcom/zebra/sdk/printer/ZebraPrinter;Lcom/zebra/sdk/printer/LinkOsInformation;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinterLinkOs CreateLinkOsPrinter (global::Zebra.Printer.IZebraPrinter genericPrinter, global::Zebra.Printer.LinkOsInformation info)
		{
			if (id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_LinkOsInformation_ == IntPtr.Zero)
				id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_LinkOsInformation_ = JNIEnv.GetStaticMethodID (class_ref, "createLinkOsPrinter", "(Lcom/zebra/sdk/printer/ZebraPrinter;Lcom/zebra/sdk/printer/LinkOsInformation;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;");
			IntPtr native_genericPrinter = JNIEnv.ToLocalJniHandle (genericPrinter);
			// Arguments are converted in the order of the Java signature. Each one gets its own
			// local reference, and each is freed after the call.
			IntPtr native_info = JNIEnv.ToLocalJniHandle (info);
			// The JValue list has to follow the parameter order of the signature, here the printer
			// and then the info object. Swapping them would pass mismatched types to the Java
			// method.
			global::Zebra.Printer.IZebraPrinterLinkOs __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinterLinkOs> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_LinkOsInformation_, new JValue (native_genericPrinter), new JValue (native_info)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_genericPrinter);
			JNIEnv.DeleteLocalRef (native_info);
			return __ret;
		}

		/// <summary>
		/// Cache for the three-argument overload, which adds a PrinterLanguage after the info
		/// object.
		/// </summary>
		static IntPtr id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_LinkOsInformation_Lcom_zebra_sdk_printer_PrinterLanguage_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='createLinkOsPrinter' and count(parameter)=3 and parameter[1][@type='com.zebra.sdk.printer.ZebraPrinter'] and parameter[2][@type='com.zebra.sdk.printer.LinkOsInformation'] and parameter[3][@type='com.zebra.sdk.printer.PrinterLanguage']]"
		[Register ("createLinkOsPrinter", "(Lcom/zebra/sdk/printer/ZebraPrinter;Lcom/zebra/sdk/printer/LinkOsInformation;Lcom/zebra/sdk/printer/PrinterLanguage;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinterLinkOs CreateLinkOsPrinter (global::Zebra.Printer.IZebraPrinter genericPrinter, global::Zebra.Printer.LinkOsInformation info, global::Zebra.Printer.PrinterLanguage language)
		{
			if (id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_LinkOsInformation_Lcom_zebra_sdk_printer_PrinterLanguage_ == IntPtr.Zero)
				id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_LinkOsInformation_Lcom_zebra_sdk_printer_PrinterLanguage_ = JNIEnv.GetStaticMethodID (class_ref, "createLinkOsPrinter", "(Lcom/zebra/sdk/printer/ZebraPrinter;Lcom/zebra/sdk/printer/LinkOsInformation;Lcom/zebra/sdk/printer/PrinterLanguage;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;");
			IntPtr native_genericPrinter = JNIEnv.ToLocalJniHandle (genericPrinter);
			IntPtr native_info = JNIEnv.ToLocalJniHandle (info);
			// The PrinterLanguage value is passed as a Java object reference, not as a primitive,
			// so it also needs a local reference that is freed later.
			IntPtr native_language = JNIEnv.ToLocalJniHandle (language);
			// Three JValues, passed in signature order: printer, info, language.
			global::Zebra.Printer.IZebraPrinterLinkOs __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinterLinkOs> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_LinkOsInformation_Lcom_zebra_sdk_printer_PrinterLanguage_, new JValue (native_genericPrinter), new JValue (native_info), new JValue (native_language)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_genericPrinter);
			JNIEnv.DeleteLocalRef (native_info);
			JNIEnv.DeleteLocalRef (native_language);
			return __ret;
		}

		/// <summary>
		/// Cache for the overload that takes a printer and a language but no info object. Its
		/// signature differs from the three-argument one, so it needs a separate ID.
		/// </summary>
		static IntPtr id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_PrinterLanguage_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='createLinkOsPrinter' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.printer.ZebraPrinter'] and parameter[2][@type='com.zebra.sdk.printer.PrinterLanguage']]"
		[Register ("createLinkOsPrinter", "(Lcom/zebra/sdk/printer/ZebraPrinter;Lcom/zebra/sdk/printer/PrinterLanguage;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinterLinkOs CreateLinkOsPrinter (global::Zebra.Printer.IZebraPrinter genericPrinter, global::Zebra.Printer.PrinterLanguage language)
		{
			if (id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_PrinterLanguage_ == IntPtr.Zero)
				id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_PrinterLanguage_ = JNIEnv.GetStaticMethodID (class_ref, "createLinkOsPrinter", "(Lcom/zebra/sdk/printer/ZebraPrinter;Lcom/zebra/sdk/printer/PrinterLanguage;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;");
			IntPtr native_genericPrinter = JNIEnv.ToLocalJniHandle (genericPrinter);
			IntPtr native_language = JNIEnv.ToLocalJniHandle (language);
			global::Zebra.Printer.IZebraPrinterLinkOs __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinterLinkOs> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createLinkOsPrinter_Lcom_zebra_sdk_printer_ZebraPrinter_Lcom_zebra_sdk_printer_PrinterLanguage_, new JValue (native_genericPrinter), new JValue (native_language)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_genericPrinter);
			JNIEnv.DeleteLocalRef (native_language);
			return __ret;
		}

		/// <summary>
		/// Cache for getInstance with a connection only. It returns the general printer interface,
		/// not the LinkOs one.
		/// </summary>
		static IntPtr id_getInstance_Lcom_zebra_sdk_comm_Connection_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='getInstance' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.comm.Connection']]"
		[Register ("getInstance", "(Lcom/zebra/sdk/comm/Connection;)Lcom/zebra/sdk/printer/ZebraPrinter;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinter GetInstance (global::Zebra.Communications.IConnection connection)
		{
			// The lookup uses the getInstance signature, which returns the general printer type.
			// The result is therefore wrapped as IZebraPrinter below.
			if (id_getInstance_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_getInstance_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "(Lcom/zebra/sdk/comm/Connection;)Lcom/zebra/sdk/printer/ZebraPrinter;");
			// The connection is passed to Java as a local reference. Its managed wrapper stays
			// owned by the caller.
			IntPtr native_connection = JNIEnv.ToLocalJniHandle (connection);
			// As in the factory methods above, the returned local reference is handed to the
			// managed wrapper.
			global::Zebra.Printer.IZebraPrinter __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinter> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance_Lcom_zebra_sdk_comm_Connection_, new JValue (native_connection)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_connection);
			return __ret;
		}

		/// <summary>
		/// Cache for getInstance with a language and a connection. Here the language comes first,
		/// unlike the createLinkOsPrinter overloads, where the printer comes first.
		/// </summary>
		static IntPtr id_getInstance_Lcom_zebra_sdk_printer_PrinterLanguage_Lcom_zebra_sdk_comm_Connection_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='getInstance' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.printer.PrinterLanguage'] and parameter[2][@type='com.zebra.sdk.comm.Connection']]"
		[Register ("getInstance", "(Lcom/zebra/sdk/printer/PrinterLanguage;Lcom/zebra/sdk/comm/Connection;)Lcom/zebra/sdk/printer/ZebraPrinter;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinter GetInstance (global::Zebra.Printer.PrinterLanguage language, global::Zebra.Communications.IConnection connection)
		{
			if (id_getInstance_Lcom_zebra_sdk_printer_PrinterLanguage_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_getInstance_Lcom_zebra_sdk_printer_PrinterLanguage_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "(Lcom/zebra/sdk/printer/PrinterLanguage;Lcom/zebra/sdk/comm/Connection;)Lcom/zebra/sdk/printer/ZebraPrinter;");
			// The language and connection references are created in signature order and freed in
			// the same order after the call.
			IntPtr native_language = JNIEnv.ToLocalJniHandle (language);
			IntPtr native_connection = JNIEnv.ToLocalJniHandle (connection);
			global::Zebra.Printer.IZebraPrinter __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinter> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance_Lcom_zebra_sdk_printer_PrinterLanguage_Lcom_zebra_sdk_comm_Connection_, new JValue (native_language), new JValue (native_connection)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_language);
			JNIEnv.DeleteLocalRef (native_connection);
			return __ret;
		}

		/// <summary>
		/// Cache for the getInstance overload whose first parameter is a Java String array.
		/// </summary>
		static IntPtr id_getInstance_arrayLjava_lang_String_Lcom_zebra_sdk_comm_Connection_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='getInstance' and count(parameter)=2 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='com.zebra.sdk.comm.Connection']]"
		[Register ("getInstance", "([Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;)Lcom/zebra/sdk/printer/ZebraPrinter;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinter GetInstance (string[] cpclFwVersionPrefixes, global::Zebra.Communications.IConnection connection)
		{
			if (id_getInstance_arrayLjava_lang_String_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_getInstance_arrayLjava_lang_String_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "([Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;)Lcom/zebra/sdk/printer/ZebraPrinter;");
			// NewArray builds a Java String[] with the same elements as the managed array. For
			// example, a two-element array gives a Java array of length 2 whose strings are copied
			// from the managed ones.
			IntPtr native_cpclFwVersionPrefixes = JNIEnv.NewArray (cpclFwVersionPrefixes);
			IntPtr native_connection = JNIEnv.ToLocalJniHandle (connection);
			// The Java array and the connection are passed as two object references in signature
			// order.
			global::Zebra.Printer.IZebraPrinter __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinter> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance_arrayLjava_lang_String_Lcom_zebra_sdk_comm_Connection_, new JValue (native_cpclFwVersionPrefixes), new JValue (native_connection)), JniHandleOwnership.TransferLocalRef);
			// Checks cpclFwVersionPrefixes rather than the native handle. A null managed array
			// gets no copy-back and no delete, and the call passes only the handle NewArray
			// produced for it.
			if (cpclFwVersionPrefixes != null) {
				// Copies the Java array's elements back into the caller's managed array. Any
				// element the Java method replaced during the call therefore shows up in
				// cpclFwVersionPrefixes afterwards.
				JNIEnv.CopyArray (native_cpclFwVersionPrefixes, cpclFwVersionPrefixes);
				JNIEnv.DeleteLocalRef (native_cpclFwVersionPrefixes);
			}
			JNIEnv.DeleteLocalRef (native_connection);
			return __ret;
		}

		/// <summary>
		/// Cache for getLinkOsPrinter with a connection only. Unlike createLinkOsPrinter, this
		/// family starts from a connection rather than an existing printer object.
		/// </summary>
		static IntPtr id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='getLinkOsPrinter' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.comm.Connection']]"
		[Register ("getLinkOsPrinter", "(Lcom/zebra/sdk/comm/Connection;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinterLinkOs GetLinkOsPrinter (global::Zebra.Communications.IConnection connection)
		{
			if (id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetStaticMethodID (class_ref, "getLinkOsPrinter", "(Lcom/zebra/sdk/comm/Connection;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;");
			IntPtr native_connection = JNIEnv.ToLocalJniHandle (connection);
			// The result is wrapped as IZebraPrinterLinkOs, matching the return type in the
			// signature.
			global::Zebra.Printer.IZebraPrinterLinkOs __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinterLinkOs> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_, new JValue (native_connection)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_connection);
			return __ret;
		}

		/// <summary>
		/// Cache for getLinkOsPrinter with a connection and a LinkOsInformation, in that order.
		/// </summary>
		static IntPtr id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_LinkOsInformation_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='getLinkOsPrinter' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.comm.Connection'] and parameter[2][@type='com.zebra.sdk.printer.LinkOsInformation']]"
		[Register ("getLinkOsPrinter", "(Lcom/zebra/sdk/comm/Connection;Lcom/zebra/sdk/printer/LinkOsInformation;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinterLinkOs GetLinkOsPrinter (global::Zebra.Communications.IConnection connection, global::Zebra.Printer.LinkOsInformation info)
		{
			if (id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_LinkOsInformation_ == IntPtr.Zero)
				id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_LinkOsInformation_ = JNIEnv.GetStaticMethodID (class_ref, "getLinkOsPrinter", "(Lcom/zebra/sdk/comm/Connection;Lcom/zebra/sdk/printer/LinkOsInformation;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;");
			IntPtr native_connection = JNIEnv.ToLocalJniHandle (connection);
			IntPtr native_info = JNIEnv.ToLocalJniHandle (info);
			global::Zebra.Printer.IZebraPrinterLinkOs __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinterLinkOs> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_LinkOsInformation_, new JValue (native_connection), new JValue (native_info)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_connection);
			JNIEnv.DeleteLocalRef (native_info);
			return __ret;
		}

		/// <summary>
		/// Cache for the three-argument getLinkOsPrinter: connection, info, language.
		/// </summary>
		static IntPtr id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_LinkOsInformation_Lcom_zebra_sdk_printer_PrinterLanguage_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='getLinkOsPrinter' and count(parameter)=3 and parameter[1][@type='com.zebra.sdk.comm.Connection'] and parameter[2][@type='com.zebra.sdk.printer.LinkOsInformation'] and parameter[3][@type='com.zebra.sdk.printer.PrinterLanguage']]"
		[Register ("getLinkOsPrinter", "(Lcom/zebra/sdk/comm/Connection;Lcom/zebra/sdk/printer/LinkOsInformation;Lcom/zebra/sdk/printer/PrinterLanguage;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinterLinkOs GetLinkOsPrinter (global::Zebra.Communications.IConnection connection, global::Zebra.Printer.LinkOsInformation info, global::Zebra.Printer.PrinterLanguage language)
		{
			if (id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_LinkOsInformation_Lcom_zebra_sdk_printer_PrinterLanguage_ == IntPtr.Zero)
				id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_LinkOsInformation_Lcom_zebra_sdk_printer_PrinterLanguage_ = JNIEnv.GetStaticMethodID (class_ref, "getLinkOsPrinter", "(Lcom/zebra/sdk/comm/Connection;Lcom/zebra/sdk/printer/LinkOsInformation;Lcom/zebra/sdk/printer/PrinterLanguage;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;");
			IntPtr native_connection = JNIEnv.ToLocalJniHandle (connection);
			IntPtr native_info = JNIEnv.ToLocalJniHandle (info);
			IntPtr native_language = JNIEnv.ToLocalJniHandle (language);
			// The JValues follow the order of the Java parameters: connection, info, language.
			global::Zebra.Printer.IZebraPrinterLinkOs __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinterLinkOs> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_LinkOsInformation_Lcom_zebra_sdk_printer_PrinterLanguage_, new JValue (native_connection), new JValue (native_info), new JValue (native_language)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_connection);
			JNIEnv.DeleteLocalRef (native_info);
			JNIEnv.DeleteLocalRef (native_language);
			return __ret;
		}

		/// <summary>
		/// Cache for getLinkOsPrinter with a connection and a language only.
		/// </summary>
		static IntPtr id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_PrinterLanguage_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterFactory']/method[@name='getLinkOsPrinter' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.comm.Connection'] and parameter[2][@type='com.zebra.sdk.printer.PrinterLanguage']]"
		[Register ("getLinkOsPrinter", "(Lcom/zebra/sdk/comm/Connection;Lcom/zebra/sdk/printer/PrinterLanguage;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;", "")]
		public static unsafe global::Zebra.Printer.IZebraPrinterLinkOs GetLinkOsPrinter (global::Zebra.Communications.IConnection connection, global::Zebra.Printer.PrinterLanguage language)
		{
			if (id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_PrinterLanguage_ == IntPtr.Zero)
				id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_PrinterLanguage_ = JNIEnv.GetStaticMethodID (class_ref, "getLinkOsPrinter", "(Lcom/zebra/sdk/comm/Connection;Lcom/zebra/sdk/printer/PrinterLanguage;)Lcom/zebra/sdk/printer/ZebraPrinterLinkOs;");
			IntPtr native_connection = JNIEnv.ToLocalJniHandle (connection);
			IntPtr native_language = JNIEnv.ToLocalJniHandle (language);
			global::Zebra.Printer.IZebraPrinterLinkOs __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IZebraPrinterLinkOs> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getLinkOsPrinter_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_printer_PrinterLanguage_, new JValue (native_connection), new JValue (native_language)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_connection);
			JNIEnv.DeleteLocalRef (native_language);
			return __ret;
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterLanguageUnknownException']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/ZebraPrinterLanguageUnknownException", DoNotGenerateAcw=true)]
	public class ZebraPrinterLanguageUnknownException : global::Java.Lang.Exception {
		/// <summary>
		/// Cache of this exception's JNI class reference. Like the factory's field, it hides the
		/// base field of the same name.
		/// </summary>
		internal static new IntPtr java_class_handle;

		/// <summary>
		/// Resolves the Java exception class on first access and returns the cached reference after
		/// that.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/ZebraPrinterLanguageUnknownException", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the base exception type which Java class belongs to this binding.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ZebraPrinterLanguageUnknownException); }
		}

		/// <summary>
		/// Used when an existing Java exception object, for example one thrown from Java code, has
		/// to be shown as this managed type without creating a new Java instance.
		/// </summary>
		protected ZebraPrinterLanguageUnknownException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached ID of the Java constructor that takes a String. This constructor uses it only
		/// when the exact type is being created.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='ZebraPrinterLanguageUnknownException']/constructor[@name='ZebraPrinterLanguageUnknownException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ZebraPrinterLanguageUnknownException (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so Handle is normally still zero here. If a Java
			// object is already bound to this peer, the method returns early so that a second Java
			// instance is not created.
			if (Handle != IntPtr.Zero)
				return;

			// The message becomes a Java string as a local reference. Both construction paths
			// below free it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A managed subclass needs a Java object of its own Java type, not of the bound class.
			// That type is therefore taken from GetType() rather than from class_ref.
			if (GetType () != typeof (ZebraPrinterLanguageUnknownException)) {
				// StartCreateInstance allocates the Java object for the subclass type and matches
				// the constructor by signature string. SetHandle takes over the returned local
				// reference.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				// FinishCreateInstance runs the Java constructor on the allocated object, using
				// the same signature and message argument as the allocation step.
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_p0));
				// The subclass path frees the string here and returns, so the class_ref path below
				// never runs for subclasses.
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			// For the exact type, the constructor ID is looked up under the name <init> and cached
			// for later instances.
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			// Allocates the Java exception from the cached class reference and constructor ID,
			// then binds it to this managed object.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0)),
					JniHandleOwnership.TransferLocalRef);
			// Runs the String constructor on the new object and passes it the message.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0));
			// Frees the temporary string reference. The Java exception has already received its
			// message through the constructor call, so the local reference is no longer needed.
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
#pragma warning restore 1591
