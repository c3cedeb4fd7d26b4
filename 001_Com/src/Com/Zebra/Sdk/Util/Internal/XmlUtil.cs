/*
 * Exposes a Java XML helper class to C# through JNI: the type wraps a Java object, and its static
 * methods pass W3C DOM nodes, documents, byte streams and strings to the static Java method of the
 * same name, then wrap what comes back. Each method gets the Java class through class_ref and
 * looks up its JNI method ID on its first call, keeping it in a static field. It turns string and
 * list arguments into Java local references, makes the call, and deletes those references
 * afterwards. Results are taken over with TransferLocalRef, so the returned wrapper owns the Java
 * reference. The methods share only the cached class handle and method IDs, so no call order is
 * required.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']"
	[global::Android.Runtime.Register("com/zebra/sdk/util/internal/XmlUtil", DoNotGenerateAcw=true)]
	public partial class XmlUtil : global::Java.Lang.Object {


		/// <summary>
		/// Holds the Java class reference once class_ref has looked it up; the new modifier hides
		/// the base member of the same name so this class keeps its own cache.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Every constructor and method finds the Java class through this property; passing
		/// java_class_handle by ref lets FindClass store the reference on the first lookup and
		/// reuse it after that.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return global::Android.Runtime.JNIEnv.FindClass ("com/zebra/sdk/util/internal/XmlUtil", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, tells the Java.Lang.Object base which Java class and
		/// managed type this wrapper binds, so the base can tell when the object is really a
		/// managed subclass.
		/// </summary>
		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (global::Com.Zebra.Sdk.Util.Internal.XmlUtil); }
		}

		/// <summary>
		/// Wraps a Java object that already exists, such as one returned from Java; transfer says
		/// whether this wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected XmlUtil (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Constructor method ID, looked up the first time a plain XmlUtil is created directly and
		/// reused after that.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']/constructor[@name='XmlUtil' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public XmlUtil () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the runtime has already bound this object to a Java instance,
			// so creating another one would leave two Java objects for one managed object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass needs its own Java peer class, so the instance is created
				// from GetType() instead of from the XmlUtil class reference.
				if (GetType () != typeof (XmlUtil)) {
					// SetHandle ties the new Java object to this wrapper before
					// FinishCreateInstance runs the Java constructor, so any call back into
					// managed code during construction finds this object.
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Only a plain XmlUtil reaches this point; the constructor ID is fetched once and
				// kept in id_ctor.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Cached JNI method ID, zero until the first call. Each bound method has its own field
		/// like this because a JNI ID belongs to one method name and signature.
		/// </summary>
		static IntPtr id_findImmediateChildByName_Lorg_w3c_dom_Node_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']/method[@name='findImmediateChildByName' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Node'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("findImmediateChildByName", "(Lorg/w3c/dom/Node;Ljava/lang/String;)Ljava/util/List;", "")]
		public unsafe static global::System.Collections.Generic.IList<global::Org.W3c.Dom.INode> FindImmediateChildByName (global::Org.W3c.Dom.INode p0, string p1)
		{
			if (id_findImmediateChildByName_Lorg_w3c_dom_Node_Ljava_lang_String_ == IntPtr.Zero)
				id_findImmediateChildByName_Lorg_w3c_dom_Node_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "findImmediateChildByName", "(Lorg/w3c/dom/Node;Ljava/lang/String;)Ljava/util/List;");
			// The C# string becomes a Java string local reference, which must be deleted after the
			// call; p0 is already a Java peer and is passed by its handle.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// FromJniHandle wraps the returned java.util.List with TransferLocalRef, so the
			// wrapper takes ownership of the reference and nothing else has to release it.
			global::System.Collections.Generic.IList<global::Org.W3c.Dom.INode> __ret = global::Android.Runtime.JavaList<global::Org.W3c.Dom.INode>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_findImmediateChildByName_Lorg_w3c_dom_Node_Ljava_lang_String_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			// JValue holds only the raw handle of p0, so KeepAlive stops the managed wrapper from
			// being collected, and its Java reference released, before the call returns.
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_getAllNodesByPath_Lorg_w3c_dom_Document_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']/method[@name='getAllNodesByPath' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Document'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getAllNodesByPath", "(Lorg/w3c/dom/Document;Ljava/lang/String;)Ljava/util/List;", "")]
		public unsafe static global::System.Collections.Generic.IList<global::Org.W3c.Dom.INode> GetAllNodesByPath (global::Org.W3c.Dom.IDocument p0, string p1)
		{
			// Same steps as FindImmediateChildByName, except that the first argument is a whole
			// document and not a single node.
			if (id_getAllNodesByPath_Lorg_w3c_dom_Document_Ljava_lang_String_ == IntPtr.Zero)
				id_getAllNodesByPath_Lorg_w3c_dom_Document_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getAllNodesByPath", "(Lorg/w3c/dom/Document;Ljava/lang/String;)Ljava/util/List;");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			global::System.Collections.Generic.IList<global::Org.W3c.Dom.INode> __ret = global::Android.Runtime.JavaList<global::Org.W3c.Dom.INode>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_getAllNodesByPath_Lorg_w3c_dom_Document_Ljava_lang_String_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_getAllSubNodesByName_Ljava_util_List_Lorg_w3c_dom_Node_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']/method[@name='getAllSubNodesByName' and count(parameter)=3 and parameter[1][@type='java.util.List<org.w3c.dom.Node>'] and parameter[2][@type='org.w3c.dom.Node'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getAllSubNodesByName", "(Ljava/util/List;Lorg/w3c/dom/Node;Ljava/lang/String;)V", "")]
		public unsafe static void GetAllSubNodesByName (global::System.Collections.Generic.IList<global::Org.W3c.Dom.INode> p0, global::Org.W3c.Dom.INode p1, string p2)
		{
			if (id_getAllSubNodesByName_Ljava_util_List_Lorg_w3c_dom_Node_Ljava_lang_String_ == IntPtr.Zero)
				id_getAllSubNodesByName_Ljava_util_List_Lorg_w3c_dom_Node_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getAllSubNodesByName", "(Ljava/util/List;Lorg/w3c/dom/Node;Ljava/lang/String;)V");
			// The managed list is turned into a Java list local reference so it can cross JNI;
			// like the string, it is deleted after the call.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Org.W3c.Dom.INode>.ToLocalJniHandle (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			// Both local references must stay valid until this call returns, which is why the
			// deletes come after it.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_getAllSubNodesByName_Ljava_util_List_Lorg_w3c_dom_Node_Ljava_lang_String_, new JValue (native_p0), new JValue (p1), new JValue (native_p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p2);
			// p0 and p1 are both kept alive until the Java method has returned.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Cached ID for the two-argument GetDataAtNamedNode; the three-argument overload has its
		/// own field because its JNI signature differs.
		/// </summary>
		static IntPtr id_getDataAtNamedNode_Ljava_io_ByteArrayInputStream_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']/method[@name='getDataAtNamedNode' and count(parameter)=2 and parameter[1][@type='java.io.ByteArrayInputStream'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getDataAtNamedNode", "(Ljava/io/ByteArrayInputStream;Ljava/lang/String;)Lorg/w3c/dom/Node;", "")]
		public unsafe static global::Org.W3c.Dom.INode GetDataAtNamedNode (global::Java.IO.ByteArrayInputStream p0, string p1)
		{
			if (id_getDataAtNamedNode_Ljava_io_ByteArrayInputStream_Ljava_lang_String_ == IntPtr.Zero)
				id_getDataAtNamedNode_Ljava_io_ByteArrayInputStream_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getDataAtNamedNode", "(Ljava/io/ByteArrayInputStream;Ljava/lang/String;)Lorg/w3c/dom/Node;");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// GetObject wraps the returned node with TransferLocalRef; a Java null comes back as a
			// C# null.
			global::Org.W3c.Dom.INode __ret = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.INode> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getDataAtNamedNode_Ljava_io_ByteArrayInputStream_Ljava_lang_String_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_getDataAtNamedNode_Ljava_io_ByteArrayInputStream_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']/method[@name='getDataAtNamedNode' and count(parameter)=3 and parameter[1][@type='java.io.ByteArrayInputStream'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getDataAtNamedNode", "(Ljava/io/ByteArrayInputStream;Ljava/lang/String;Ljava/lang/String;)Lorg/w3c/dom/Node;", "")]
		public unsafe static global::Org.W3c.Dom.INode GetDataAtNamedNode (global::Java.IO.ByteArrayInputStream p0, string p1, string p2)
		{
			if (id_getDataAtNamedNode_Ljava_io_ByteArrayInputStream_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_getDataAtNamedNode_Ljava_io_ByteArrayInputStream_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getDataAtNamedNode", "(Ljava/io/ByteArrayInputStream;Ljava/lang/String;Ljava/lang/String;)Lorg/w3c/dom/Node;");
			// Each string argument gets its own local reference, and both are deleted once the
			// call has returned.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			global::Org.W3c.Dom.INode __ret = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.INode> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getDataAtNamedNode_Ljava_io_ByteArrayInputStream_Ljava_lang_String_Ljava_lang_String_, new JValue (p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_getFirstNodeByPath_Lorg_w3c_dom_Document_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']/method[@name='getFirstNodeByPath' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Document'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getFirstNodeByPath", "(Lorg/w3c/dom/Document;Ljava/lang/String;)Lorg/w3c/dom/Node;", "")]
		public unsafe static global::Org.W3c.Dom.INode GetFirstNodeByPath (global::Org.W3c.Dom.IDocument p0, string p1)
		{
			if (id_getFirstNodeByPath_Lorg_w3c_dom_Document_Ljava_lang_String_ == IntPtr.Zero)
				id_getFirstNodeByPath_Lorg_w3c_dom_Document_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getFirstNodeByPath", "(Lorg/w3c/dom/Document;Ljava/lang/String;)Lorg/w3c/dom/Node;");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Returns one node, where GetAllNodesByPath returns a list for the same kind of
			// arguments.
			global::Org.W3c.Dom.INode __ret = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.INode> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getFirstNodeByPath_Lorg_w3c_dom_Document_Ljava_lang_String_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_getFirstSubNodeByName_Lorg_w3c_dom_Node_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']/method[@name='getFirstSubNodeByName' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Node'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getFirstSubNodeByName", "(Lorg/w3c/dom/Node;Ljava/lang/String;)Lorg/w3c/dom/Node;", "")]
		public unsafe static global::Org.W3c.Dom.INode GetFirstSubNodeByName (global::Org.W3c.Dom.INode p0, string p1)
		{
			if (id_getFirstSubNodeByName_Lorg_w3c_dom_Node_Ljava_lang_String_ == IntPtr.Zero)
				id_getFirstSubNodeByName_Lorg_w3c_dom_Node_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getFirstSubNodeByName", "(Lorg/w3c/dom/Node;Ljava/lang/String;)Lorg/w3c/dom/Node;");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			global::Org.W3c.Dom.INode __ret = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.INode> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getFirstSubNodeByName_Lorg_w3c_dom_Node_Ljava_lang_String_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_getTextContent_Lorg_w3c_dom_Node_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']/method[@name='getTextContent' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Node'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getTextContent", "(Lorg/w3c/dom/Node;Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe static string GetTextContent (global::Org.W3c.Dom.INode p0, string p1)
		{
			if (id_getTextContent_Lorg_w3c_dom_Node_Ljava_lang_String_ == IntPtr.Zero)
				id_getTextContent_Lorg_w3c_dom_Node_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getTextContent", "(Lorg/w3c/dom/Node;Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// GetString turns the Java string into a C# string and, because of TransferLocalRef,
			// also frees the returned local reference.
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getTextContent_Lorg_w3c_dom_Node_Ljava_lang_String_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_xmlToString_Lorg_w3c_dom_Node_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='XmlUtil']/method[@name='xmlToString' and count(parameter)=1 and parameter[1][@type='org.w3c.dom.Node']]"
		[global::Android.Runtime.Register ("xmlToString", "(Lorg/w3c/dom/Node;)Ljava/lang/String;", "")]
		public unsafe static string XmlToString (global::Org.W3c.Dom.INode p0)
		{
			if (id_xmlToString_Lorg_w3c_dom_Node_ == IntPtr.Zero)
				id_xmlToString_Lorg_w3c_dom_Node_ = JNIEnv.GetStaticMethodID (class_ref, "xmlToString", "(Lorg/w3c/dom/Node;)Ljava/lang/String;");
			// There is no string argument here, so only the result reference needs handling, and
			// GetString frees it.
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_xmlToString_Lorg_w3c_dom_Node_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __ret;
		}

	}
}
