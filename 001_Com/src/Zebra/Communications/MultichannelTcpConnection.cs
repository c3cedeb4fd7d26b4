/*
 * Wraps a Java connection class so managed code can create and call it through JNI. Each
 * constructor builds the Java object and stores its handle. Each property or method forwards to
 * the Java method of the same name, and static callback handlers let Java reach managed overrides.
 * The Java class reference and every method ID are looked up on first use and cached in static
 * fields shared by all instances. Both construction and the getters choose their route by
 * comparing the runtime type with this class.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']"
	[global::Android.Runtime.Register("com/zebra/sdk/comm/MultichannelTcpConnection", DoNotGenerateAcw=true)]
	public class MultichannelTcpConnection : MultichannelConnection {
		
		/// <summary>
		/// Cache slot for the Java class reference; `new` hides the base class field of the same
		/// name so this class keeps its own lookup.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				// FindClass fills java_class_handle through the ref argument on the first call and
				// returns the cached value afterwards, so every method-ID lookup below resolves
				// against this one class.
				return JNIEnv.FindClass ("com/zebra/sdk/comm/MultichannelTcpConnection", ref java_class_handle);
			}
		}
		
		/// <summary>
		/// Used as the target of non-virtual Java calls in the getters and Init when the runtime
		/// type is a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every getter and in Init; equality means the object is
		/// exactly this class, so an ordinary virtual Java call is made.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (MultichannelTcpConnection); }
		}

		// This constructor is required in order for Mono Simulator to retrieve
		// native Java peers.
		protected MultichannelTcpConnection (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method ID of the DiscoveredPrinter-plus-four-ints Java constructor, filled on first use
		/// by the exact-type route and reused afterwards; a repeated lookup stores the same ID.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_IIII;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/constructor[@name='MultichannelTcpConnection' and count(parameter)=5 and parameter[1][@type='com.zebra.sdk.printer.discovery.DiscoveredPrinter'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register (".ctor", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;IIII)V", "")]
		public unsafe MultichannelTcpConnection (global::Zebra.Printer.Discovery.DiscoveredPrinter discoveredPrinter, int printingChannelMaxTimeoutForRead, int printingChannelTimeToWaitForMoreData, int statusChannelMaxTimeoutForRead, int statusChannelTimeToWaitForMoreData)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set before this body runs means a Java object already exists for
			// this instance, so construction stops here rather than creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			// JNI signature of a DiscoveredPrinter followed by four ints, returning void; it must
			// match the Java constructor exactly or no method is found.
			const string __id = "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;IIII)V";
			// For a managed subclass the object is created from GetType(), so its Java type is the
			// subclass's own and Java calls to overridden members reach the managed overrides; the
			// signature string selects the constructor.
			if (GetType () != typeof (MultichannelTcpConnection)) {
				// TransferLocalRef hands the new local reference to SetHandle, which takes
				// ownership of it.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, new JValue (discoveredPrinter), new JValue (printingChannelMaxTimeoutForRead), new JValue (printingChannelTimeToWaitForMoreData), new JValue (statusChannelMaxTimeoutForRead), new JValue (statusChannelTimeToWaitForMoreData)),
						JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the object StartCreateInstance allocated; the two
				// calls must come in this order and with the same arguments.
				JNIEnv.FinishCreateInstance (Handle, __id, new JValue (discoveredPrinter), new JValue (printingChannelMaxTimeoutForRead), new JValue (printingChannelTimeToWaitForMoreData), new JValue (statusChannelMaxTimeoutForRead), new JValue (statusChannelTimeToWaitForMoreData));
				return;
			}

			// Exact-type route: resolve the constructor ID once against class_ref and cache it.
			if (id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_IIII == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_IIII = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;IIII)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_IIII, new JValue (discoveredPrinter), new JValue (printingChannelMaxTimeoutForRead), new JValue (printingChannelTimeToWaitForMoreData), new JValue (statusChannelMaxTimeoutForRead), new JValue (statusChannelTimeToWaitForMoreData)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_IIII, new JValue (discoveredPrinter), new JValue (printingChannelMaxTimeoutForRead), new JValue (printingChannelTimeToWaitForMoreData), new JValue (statusChannelMaxTimeoutForRead), new JValue (statusChannelTimeToWaitForMoreData));
			// Keeps the managed discoveredPrinter wrapper reachable until the Java constructor has
			// returned, so it is not collected while its handle sits in a JValue.
			global::System.GC.KeepAlive (discoveredPrinter);
		}

		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/field[@name='DEFAULT_MULTICHANNEL_PRINTING_PORT']"
		[Register ("DEFAULT_MULTICHANNEL_PRINTING_PORT")]
		public const int DefaultMultichannelPrintingPort = (int) 9100;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/field[@name='DEFAULT_MULTICHANNEL_STATUS_PORT']"
		[Register ("DEFAULT_MULTICHANNEL_STATUS_PORT")]
		public const int DefaultMultichannelStatusPort = (int) 9200;

		/// <summary>
		/// Cached method ID for the string-plus-two-ports constructor; for example
		/// DefaultMultichannelPrintingPort and DefaultMultichannelStatusPort can be passed as the
		/// two ints.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_II;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/constructor[@name='MultichannelTcpConnection' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Ljava/lang/String;II)V", "")]
		public unsafe MultichannelTcpConnection (string ipAddress, int printingPort, int statusPort)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The managed address becomes a new Java string held as a local reference; both routes
			// below release it with DeleteLocalRef once the constructor has used it.
			IntPtr native_ipAddress = JNIEnv.NewString (ipAddress);
			const string __id = "(Ljava/lang/String;II)V";
			if (GetType () != typeof (MultichannelTcpConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort));
				// Frees the string's local reference before the early return; JNI local references
				// are limited, and keeping it would hold a slot until the native frame ends.
				JNIEnv.DeleteLocalRef (native_ipAddress);
				return;
			}

			// Exact-type route: the constructor ID is resolved once and reused by later
			// constructions.
			if (id_ctor_Ljava_lang_String_II == IntPtr.Zero)
				id_ctor_Ljava_lang_String_II = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;II)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_II, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_II, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort));
			// Released only after FinishCreateInstance, because the Java constructor reads the
			// string during that call.
			JNIEnv.DeleteLocalRef (native_ipAddress);
		}

		/// <summary>
		/// Cached ID for the protected constructor that takes a ConnectionInfo; it is reachable
		/// only from this class and its subclasses.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/constructor[@name='MultichannelTcpConnection' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.comm.internal.ConnectionInfo']]"
		[Register (".ctor", "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V", "")]
		protected unsafe MultichannelTcpConnection (global::Com.Zebra.Sdk.Comm.Internal.ConnectionInfo p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops if a Java object already backs this instance.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V";
			// Subclass route: create the Java object of the subclass's own type, then run this
			// constructor signature on it.
			if (GetType () != typeof (MultichannelTcpConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id, new JValue (p0));
				return;
			}

			// Resolved on first use and cached for every later exact-type construction.
			if (id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_ == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/comm/internal/ConnectionInfo;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_comm_internal_ConnectionInfo_, new JValue (p0));
			// Keeps p0 reachable until the Java constructor has finished with its handle.
			global::System.GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached ID for the constructor taking an address, two ports and four separate per-channel
		/// read settings.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_IIIIII;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/constructor[@name='MultichannelTcpConnection' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='int']]"
		[Register (".ctor", "(Ljava/lang/String;IIIIII)V", "")]
		public unsafe MultichannelTcpConnection (string ipAddress, int printingPort, int statusPort, int printingChannelMaxTimeoutForRead, int printingChannelTimeToWaitForMoreData, int statusChannelMaxTimeoutForRead, int statusChannelTimeToWaitForMoreData)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops if a Java object already backs this instance.
			if (Handle != IntPtr.Zero)
				return;

			// Local reference to the Java copy of the address; every route below deletes it after
			// use.
			IntPtr native_ipAddress = JNIEnv.NewString (ipAddress);
			const string __id = "(Ljava/lang/String;IIIIII)V";
			// Subclass route: the Java object is created from the runtime type so overrides are
			// reachable from Java.
			if (GetType () != typeof (MultichannelTcpConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort), new JValue (printingChannelMaxTimeoutForRead), new JValue (printingChannelTimeToWaitForMoreData), new JValue (statusChannelMaxTimeoutForRead), new JValue (statusChannelTimeToWaitForMoreData)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort), new JValue (printingChannelMaxTimeoutForRead), new JValue (printingChannelTimeToWaitForMoreData), new JValue (statusChannelMaxTimeoutForRead), new JValue (statusChannelTimeToWaitForMoreData));
				// Releases the address string before leaving the subclass route.
				JNIEnv.DeleteLocalRef (native_ipAddress);
				return;
			}

			// Exact-type route: resolve the seven-argument constructor once and cache the ID.
			if (id_ctor_Ljava_lang_String_IIIIII == IntPtr.Zero)
				id_ctor_Ljava_lang_String_IIIIII = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;IIIIII)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_IIIIII, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort), new JValue (printingChannelMaxTimeoutForRead), new JValue (printingChannelTimeToWaitForMoreData), new JValue (statusChannelMaxTimeoutForRead), new JValue (statusChannelTimeToWaitForMoreData)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_IIIIII, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort), new JValue (printingChannelMaxTimeoutForRead), new JValue (printingChannelTimeToWaitForMoreData), new JValue (statusChannelMaxTimeoutForRead), new JValue (statusChannelTimeToWaitForMoreData));
			// Released after the constructor has run, on the exact-type route as well.
			JNIEnv.DeleteLocalRef (native_ipAddress);
		}

		/// <summary>
		/// Cached ID for the DiscoveredPrinter constructor that takes one timeout pair instead of
		/// separate printing and status values.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_II;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/constructor[@name='MultichannelTcpConnection' and count(parameter)=3 and parameter[1][@type='com.zebra.sdk.printer.discovery.DiscoveredPrinter'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;II)V", "")]
		public unsafe MultichannelTcpConnection (global::Zebra.Printer.Discovery.DiscoveredPrinter discoveredPrinter, int maxTimeoutForRead, int timeToWaitForMoreData)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops if a Java object already backs this instance.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;II)V";
			// Subclass route: the Java object is created from the runtime type so overrides are
			// reachable from Java.
			if (GetType () != typeof (MultichannelTcpConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, new JValue (discoveredPrinter), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id, new JValue (discoveredPrinter), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
				return;
			}

			// Resolved once and reused for every later exact-type construction with this
			// signature.
			if (id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_II == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_II = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;II)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_II, new JValue (discoveredPrinter), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_II, new JValue (discoveredPrinter), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
			// Keeps discoveredPrinter reachable until the Java constructor has returned.
			global::System.GC.KeepAlive (discoveredPrinter);
		}

		/// <summary>
		/// Cached ID for the constructor that takes only a DiscoveredPrinter.
		/// </summary>
		static IntPtr id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/constructor[@name='MultichannelTcpConnection' and count(parameter)=1 and parameter[1][@type='com.zebra.sdk.printer.discovery.DiscoveredPrinter']]"
		[Register (".ctor", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V", "")]
		public unsafe MultichannelTcpConnection (global::Zebra.Printer.Discovery.DiscoveredPrinter discoveredPrinter)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops if a Java object already backs this instance.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V";
			// Subclass route: create from the runtime type, then run the one-argument constructor.
			if (GetType () != typeof (MultichannelTcpConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, new JValue (discoveredPrinter)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id, new JValue (discoveredPrinter));
				return;
			}

			// Resolved once and cached for later exact-type constructions.
			if (id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ == IntPtr.Zero)
				id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_, new JValue (discoveredPrinter)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_, new JValue (discoveredPrinter));
			// Keeps discoveredPrinter reachable until the Java constructor has returned.
			global::System.GC.KeepAlive (discoveredPrinter);
		}

		/// <summary>
		/// Cached ID for the constructor taking an address, two ports and a single timeout pair.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_IIII;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/constructor[@name='MultichannelTcpConnection' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register (".ctor", "(Ljava/lang/String;IIII)V", "")]
		public unsafe MultichannelTcpConnection (string ipAddress, int printingPort, int statusPort, int maxTimeoutForRead, int timeToWaitForMoreData)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops if a Java object already backs this instance.
			if (Handle != IntPtr.Zero)
				return;

			// Local reference to the Java copy of the address; both routes below delete it after
			// the constructor runs.
			IntPtr native_ipAddress = JNIEnv.NewString (ipAddress);
			const string __id = "(Ljava/lang/String;IIII)V";
			// Subclass route: the Java object is created from the runtime type so overrides are
			// reachable from Java.
			if (GetType () != typeof (MultichannelTcpConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
				JNIEnv.DeleteLocalRef (native_ipAddress);
				return;
			}

			// Exact-type route: resolve the five-argument constructor once and cache the ID.
			if (id_ctor_Ljava_lang_String_IIII == IntPtr.Zero)
				id_ctor_Ljava_lang_String_IIII = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;IIII)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_IIII, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_IIII, new JValue (native_ipAddress), new JValue (printingPort), new JValue (statusPort), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
			// Frees the address string's local reference now that the Java constructor has used
			// it.
			JNIEnv.DeleteLocalRef (native_ipAddress);
		}

		/// <summary>
		/// Delegate through which Java reaches a managed override of ConnectionBuilderPrefix;
		/// stored statically so one delegate is built and reused.
		/// </summary>
		static Delegate cb_getConnectionBuilderPrefix;
		#pragma warning disable 0169
		/// <summary>
		/// Named in the getter's Register attribute; the runtime asks it for the delegate when
		/// wiring native methods, and it builds the delegate on the first request.
		/// </summary>
		static Delegate GetGetConnectionBuilderPrefixHandler ()
		{
			if (cb_getConnectionBuilderPrefix == null)
				cb_getConnectionBuilderPrefix = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionBuilderPrefix);
			return cb_getConnectionBuilderPrefix;
		}

		/// <summary>
		/// Java entry point: finds the managed peer for native__this without taking ownership,
		/// because the Java caller owns that reference. It then reads the virtual property so a
		/// subclass override runs, and returns the result as a new Java string.
		/// </summary>
		static IntPtr n_GetConnectionBuilderPrefix (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.MultichannelTcpConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.MultichannelTcpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ConnectionBuilderPrefix);
		}
#pragma warning restore 0169

		static IntPtr id_getConnectionBuilderPrefix;
		/// <summary>
		/// Virtual so subclasses can override it; Java reaches such overrides through
		/// n_GetConnectionBuilderPrefix.
		/// </summary>
		protected virtual unsafe string ConnectionBuilderPrefix {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/method[@name='getConnectionBuilderPrefix' and count(parameter)=0]"
			[Register ("getConnectionBuilderPrefix", "()Ljava/lang/String;", "GetGetConnectionBuilderPrefixHandler")]
			get {
				// The method ID is resolved once against class_ref and cached.
				if (id_getConnectionBuilderPrefix == IntPtr.Zero)
					id_getConnectionBuilderPrefix = JNIEnv.GetMethodID (class_ref, "getConnectionBuilderPrefix", "()Ljava/lang/String;");
				// An exact-type instance makes a virtual Java call. A subclass instead calls this
				// class's Java implementation non-virtually on ThresholdClass. For example, if
				// subclass Foo overrides the property and calls base, a virtual call would reach
				// Foo's Java type, come back through n_GetConnectionBuilderPrefix into Foo's
				// override and recurse. TransferLocalRef frees the returned Java string after it
				// is converted.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getConnectionBuilderPrefix), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getConnectionBuilderPrefix", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate through which Java reaches a managed override of SimpleConnectionName, built
		/// once and reused.
		/// </summary>
		static Delegate cb_getSimpleConnectionName;
		#pragma warning disable 0169
		/// <summary>
		/// Named in the getter's Register attribute and builds the delegate on the first request.
		/// </summary>
		static Delegate GetGetSimpleConnectionNameHandler ()
		{
			if (cb_getSimpleConnectionName == null)
				cb_getSimpleConnectionName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSimpleConnectionName);
			return cb_getSimpleConnectionName;
		}

		/// <summary>
		/// Java entry point: resolves the managed peer without taking ownership, reads the virtual
		/// property so any override runs, and returns a new Java string.
		/// </summary>
		static IntPtr n_GetSimpleConnectionName (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.MultichannelTcpConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.MultichannelTcpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SimpleConnectionName);
		}
#pragma warning restore 0169

		static IntPtr id_getSimpleConnectionName;
		/// <summary>
		/// Overrides the base property and follows the same dispatch rule as
		/// ConnectionBuilderPrefix.
		/// </summary>
		public override unsafe string SimpleConnectionName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/method[@name='getSimpleConnectionName' and count(parameter)=0]"
			[Register ("getSimpleConnectionName", "()Ljava/lang/String;", "GetGetSimpleConnectionNameHandler")]
			get {
				// The method ID is resolved once and cached.
				if (id_getSimpleConnectionName == IntPtr.Zero)
					id_getSimpleConnectionName = JNIEnv.GetMethodID (class_ref, "getSimpleConnectionName", "()Ljava/lang/String;");
				// Virtual Java call for the exact type; for a subclass, a non-virtual call on
				// ThresholdClass keeps a base call from looping back into the managed override.
				// The method ID on that path is looked up again on each call.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSimpleConnectionName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSimpleConnectionName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate through which Java reaches a managed override of Init, built once and reused.
		/// </summary>
		static Delegate cb_init_Ljava_lang_String_IIIIII;
		#pragma warning disable 0169
		/// <summary>
		/// Named in Init's Register attribute and creates the delegate on the first request; its
		/// Action type matches the JNI signature, a string reference plus six ints.
		/// </summary>
		static Delegate GetInit_Ljava_lang_String_IIIIIIHandler ()
		{
			if (cb_init_Ljava_lang_String_IIIIII == null)
				cb_init_Ljava_lang_String_IIIIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int, int, int, int>) n_Init_Ljava_lang_String_IIIIII);
			return cb_init_Ljava_lang_String_IIIIII;
		}

		/// <summary>
		/// Java passes the string as a JNI reference and the six ints by value. The string is
		/// converted without taking ownership, because the reference belongs to the Java caller.
		/// </summary>
		static void n_Init_Ljava_lang_String_IIIIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3, int p4, int p5, int p6)
		{
			global::Zebra.Communications.MultichannelTcpConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.MultichannelTcpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual Init so a managed override receives the call.
			__this.Init (p0, p1, p2, p3, p4, p5, p6);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for the Java init method with a string and six ints.
		/// </summary>
		static IntPtr id_init_Ljava_lang_String_IIIIII;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='MultichannelTcpConnection']/method[@name='init' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='int']]"
		[Register ("init", "(Ljava/lang/String;IIIIII)V", "GetInit_Ljava_lang_String_IIIIIIHandler")]
		protected virtual unsafe void Init (string p0, int p1, int p2, int p3, int p4, int p5, int p6)
		{
			// Resolved once against class_ref and reused on later calls.
			if (id_init_Ljava_lang_String_IIIIII == IntPtr.Zero)
				id_init_Ljava_lang_String_IIIIII = JNIEnv.GetMethodID (class_ref, "init", "(Ljava/lang/String;IIIIII)V");
			// The managed string becomes a Java string local reference and is freed after the
			// call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Same dispatch rule as the getters: virtual for the exact type, non-virtual on
			// ThresholdClass for a subclass, so a base call from an override does not re-enter
			// that override.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_init_Ljava_lang_String_IIIIII, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "init", "(Ljava/lang/String;IIIIII)V"), new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6));
			// Frees the string's local reference after either call returns.
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
}
