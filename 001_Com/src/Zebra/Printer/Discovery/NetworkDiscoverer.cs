/*
 * Exposes the Java network discoverer's static search entry points to managed code: directed
 * broadcast, printer search, local broadcast, multicast and subnet search, each with overloads
 * that add a timeout, a list or both. Every method follows the same path. It fetches and caches
 * the static method ID for its exact JNI signature and turns any string or list argument into a
 * temporary Java local reference. It then invokes the Java static method with arguments in
 * signature order, frees those references, and keeps the managed handler reachable until the call
 * has returned.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.IO;

namespace Zebra.Printer.Discovery
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer.discovery']/class[@name='NetworkDiscoverer']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/NetworkDiscoverer", DoNotGenerateAcw=true)]
	public class NetworkDiscoverer : global::Java.Lang.Object
	{
		/// <summary>
		/// Cache slot for the Java class reference; JNIEnv.FindClass fills it on the first read of
		/// class_ref, and later reads reuse it. The new modifier hides the base members of the same
		/// name, so this type resolves its own class.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/NetworkDiscoverer", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (NetworkDiscoverer); }
		}


		/// <summary>
		/// Wraps an existing Java reference, with transfer saying whether the wrapper takes over
		/// that reference; all public members here are static, so callers use the type without
		/// creating one.
		/// </summary>
		protected NetworkDiscoverer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Zero until the first call. Each overload keeps its own static ID because JNI resolves a
		/// method by name plus full signature, so the two directedBroadcast overloads need separate
		/// lookups.
		/// </summary>
		static IntPtr id_directedBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_;
		[global::Android.Runtime.Register ("directedBroadcast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/lang/String;)V", "")]
		public static unsafe void DirectedBroadcast (global::Zebra.Printer.Discovery.IDiscoveryHandler discoveryHandler, string ipAddress)
		{
			if (id_directedBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_ == IntPtr.Zero)
				id_directedBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "directedBroadcast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/lang/String;)V");
			// The managed string becomes a Java local reference that has to be released by hand,
			// which DeleteLocalRef does once the call returns.
			IntPtr native_ipAddress = JNIEnv.NewString (ipAddress);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_directedBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_, new JValue (discoveryHandler), new JValue (native_ipAddress));
			JNIEnv.DeleteLocalRef (native_ipAddress);
			// KeepAlive keeps the handler reachable until after the Java call, so the managed
			// object behind the JValue cannot be collected while the call is still running.
			global::System.GC.KeepAlive (discoveryHandler);
		}

		static IntPtr id_directedBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_I;
		[global::Android.Runtime.Register ("directedBroadcast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/lang/String;I)V", "")]
		public static unsafe void DirectedBroadcast (global::Zebra.Printer.Discovery.IDiscoveryHandler discoveryHandler, string ipAddress, int waitForResponsesTimeout)
		{
			if (id_directedBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_I == IntPtr.Zero)
				id_directedBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_I = JNIEnv.GetStaticMethodID (class_ref, "directedBroadcast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/lang/String;I)V");
			IntPtr native_ipAddress = JNIEnv.NewString (ipAddress);
			// JValue order must match the signature: DirectedBroadcast(handler, ipAddress, 3000)
			// passes the handler, then the string reference, then 3000 as the trailing int.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_directedBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_I, new JValue (discoveryHandler), new JValue (native_ipAddress), new JValue (waitForResponsesTimeout));
			JNIEnv.DeleteLocalRef (native_ipAddress);
			global::System.GC.KeepAlive (discoveryHandler);
		}

		static IntPtr id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_;
		[global::Android.Runtime.Register ("findPrinters", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;)V", "")]
		public static unsafe void FindPrinters (global::Zebra.Printer.Discovery.IDiscoveryHandler discoveryHandler)
		{
			if (id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_ == IntPtr.Zero)
				id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_ = JNIEnv.GetStaticMethodID (class_ref, "findPrinters", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;)V");
			JNIEnv.CallStaticVoidMethod  (class_ref, id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_, new JValue (discoveryHandler));
			global::System.GC.KeepAlive (discoveryHandler);
		}

		static IntPtr id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_;
		[global::Android.Runtime.Register ("findPrinters", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/util/List;)V", "")]
		public static unsafe void FindPrinters (global::Zebra.Printer.Discovery.IDiscoveryHandler p0, global::System.Collections.Generic.IList<string> p1)
		{
			if (id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_ == IntPtr.Zero)
				id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_ = JNIEnv.GetStaticMethodID (class_ref, "findPrinters", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/util/List;)V");
			// ToLocalJniHandle produces a Java list from the managed IList<string> and returns a
			// local reference, released after the call like the strings in the other methods.
			IntPtr native_p1 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
			global::System.GC.KeepAlive (p0);
			// Both managed arguments stay reachable until the Java call has returned, because
			// JValues were built from each of them.
			global::System.GC.KeepAlive (p1);
		}

		static IntPtr id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_I;
		[global::Android.Runtime.Register ("findPrinters", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/util/List;I)V", "")]
		public static unsafe void FindPrinters (global::Zebra.Printer.Discovery.IDiscoveryHandler p0, global::System.Collections.Generic.IList<string> p1, int p2)
		{
			if (id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_I == IntPtr.Zero)
				id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_I = JNIEnv.GetStaticMethodID (class_ref, "findPrinters", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/util/List;I)V");
			IntPtr native_p1 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_findPrinters_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_util_List_I, new JValue (p0), new JValue (native_p1), new JValue (p2));
			JNIEnv.DeleteLocalRef (native_p1);
			global::System.GC.KeepAlive (p0);
			// p2 is an int carried by value in its JValue, so unlike p0 and p1 it needs neither
			// freeing nor KeepAlive.
			global::System.GC.KeepAlive (p1);
		}

		static IntPtr id_localBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_;
		[global::Android.Runtime.Register ("localBroadcast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;)V", "")]
		public static unsafe void LocalBroadcast (global::Zebra.Printer.Discovery.IDiscoveryHandler discoveryHandler)
		{
			if (id_localBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_ == IntPtr.Zero)
				id_localBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_ = JNIEnv.GetStaticMethodID (class_ref, "localBroadcast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;)V");
			// No argument needs conversion here, so there is no local reference to free and only
			// the handler is kept alive.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_localBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_, new JValue (discoveryHandler));
			global::System.GC.KeepAlive (discoveryHandler);
		}

		static IntPtr id_localBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_I;
		[global::Android.Runtime.Register ("localBroadcast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;I)V", "")]
		public static unsafe void LocalBroadcast (global::Zebra.Printer.Discovery.IDiscoveryHandler discoveryHandler, int waitForResponsesTimeout)
		{
			if (id_localBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_I == IntPtr.Zero)
				id_localBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_I = JNIEnv.GetStaticMethodID (class_ref, "localBroadcast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;I)V");
			// Matches the one-argument form, except that waitForResponsesTimeout is passed through
			// unchanged as the trailing int.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_localBroadcast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_I, new JValue (discoveryHandler), new JValue (waitForResponsesTimeout));
			global::System.GC.KeepAlive (discoveryHandler);
		}

		static IntPtr id_multicast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_I;
		[global::Android.Runtime.Register ("multicast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;I)V", "")]
		public static unsafe void Multicast (global::Zebra.Printer.Discovery.IDiscoveryHandler discoveryHandler, int hops)
		{
			if (id_multicast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_I == IntPtr.Zero)
				id_multicast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_I = JNIEnv.GetStaticMethodID (class_ref, "multicast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;I)V");
			// hops travels as a plain int: Multicast(handler, 3) hands 3 unchanged to the
			// (DiscoveryHandler;I)V method.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_multicast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_I, new JValue (discoveryHandler), new JValue (hops));
			global::System.GC.KeepAlive (discoveryHandler);
		}

		static IntPtr id_multicast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_II;
		[global::Android.Runtime.Register ("multicast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;II)V", "")]
		public static unsafe void Multicast (global::Zebra.Printer.Discovery.IDiscoveryHandler discoveryHandler, int hops, int waitForResponsesTimeout)
		{
			if (id_multicast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_II == IntPtr.Zero)
				id_multicast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_II = JNIEnv.GetStaticMethodID (class_ref, "multicast", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;II)V");
			// The two ints follow the handler in declaration order. Multicast(handler, 2, 5000)
			// sends hops 2, then timeout 5000, matching the II tail of the signature; swapping the
			// JValues would exchange the two values with no error.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_multicast_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_II, new JValue (discoveryHandler), new JValue (hops), new JValue (waitForResponsesTimeout));
			global::System.GC.KeepAlive (discoveryHandler);
		}

		static IntPtr id_subnetSearch_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_;
		[global::Android.Runtime.Register ("subnetSearch", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/lang/String;)V", "")]
		public static unsafe void SubnetSearch (global::Zebra.Printer.Discovery.IDiscoveryHandler discoveryHandler, string subnetRange)
		{
			if (id_subnetSearch_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_ == IntPtr.Zero)
				id_subnetSearch_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "subnetSearch", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/lang/String;)V");
			// subnetRange is converted to a Java string with no parsing or checking on the managed
			// side, so its format is left to the Java method.
			IntPtr native_subnetRange = JNIEnv.NewString (subnetRange);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_subnetSearch_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_, new JValue (discoveryHandler), new JValue (native_subnetRange));
			JNIEnv.DeleteLocalRef (native_subnetRange);
			global::System.GC.KeepAlive (discoveryHandler);
		}

		static IntPtr id_subnetSearch_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_I;
		[global::Android.Runtime.Register ("subnetSearch", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/lang/String;I)V", "")]
		public static unsafe void SubnetSearch (global::Zebra.Printer.Discovery.IDiscoveryHandler discoveryHandler, string subnetRange, int waitForResponsesTimeout)
		{
			// The timeout overload keeps a separate cached ID because its signature adds a
			// trailing int after the String.
			if (id_subnetSearch_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_I == IntPtr.Zero)
				id_subnetSearch_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_I = JNIEnv.GetStaticMethodID (class_ref, "subnetSearch", "(Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;Ljava/lang/String;I)V");
			IntPtr native_subnetRange = JNIEnv.NewString (subnetRange);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_subnetSearch_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_Ljava_lang_String_I, new JValue (discoveryHandler), new JValue (native_subnetRange), new JValue (waitForResponsesTimeout));
			JNIEnv.DeleteLocalRef (native_subnetRange);
			global::System.GC.KeepAlive (discoveryHandler);
		}

	}
}
