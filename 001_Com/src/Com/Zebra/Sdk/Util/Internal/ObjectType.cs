/*
 * Exposes the Java enum com/zebra/sdk/util/internal/ObjectType to managed code through JNI, so
 * every member is a thin call into the Java class rather than managed data. class_ref resolves the
 * Java class once, and all other members share it. Each constant is a static property that looks
 * up its JNI field ID on first use, caches it, then reads or writes the Java static field and
 * wraps the result. ValueOf and Values forward to the enum's static Java methods of the same
 * names. Local JNI references created along the way are either handed to a wrapper or deleted
 * before returning.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/ObjectType", DoNotGenerateAcw=true)]
	public sealed class ObjectType : global::Java.Lang.Enum {
		/// <summary>
		/// Holds the JNI class reference once FindClass has filled it in through its ref argument,
		/// and stays IntPtr.Zero until the first access to class_ref. The new modifier hides the
		/// base Enum member of the same name, so lookups in this type search ObjectType and not
		/// java.lang.Enum.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Every field and method lookup below passes this reference as the class to search, so all
		/// of them depend on it resolving. The class is found on first use, not when the managed
		/// type loads, so a missing Java class shows up at the first member access.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// FindClass takes the slash-separated JNI name, not the dotted Java name. Passing
				// java_class_handle by ref lets it store the handle on the first call and reuse it
				// on every later one.
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/ObjectType", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the Java.Lang.Object base which Java class matches this managed type. The base
		/// uses it together with ThresholdType when it decides how to dispatch calls on an
		/// instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Must name the same type that ThresholdClass resolves on the Java side. Because the class
		/// is sealed, no subclass can report a different type here.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ObjectType); }
		}

		/// <summary>
		/// Called by the binding runtime, for example by GetObject below, to wrap a Java reference
		/// it already holds; transfer says whether the new wrapper takes over that reference.
		/// Because it is internal, managed callers get ObjectType instances only from the static
		/// properties, ValueOf or Values.
		/// </summary>
		internal ObjectType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='ANYobj']"
		[Register ("ANYobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType ANYobj {
			// Tracing a first read of ANYobj: the field ID is still IntPtr.Zero, so it is looked
			// up and stored; the Java static is read as a local reference; GetObject wraps it. A
			// second read skips the lookup and does only the read and the wrap.
			get {
				// IntPtr.Zero marks an ID that has not been looked up yet. If GetStaticFieldID
				// throws because the Java class has no such field, the assignment never happens,
				// so the next access tries the lookup again.
				if (ANYobj_jfieldId == IntPtr.Zero)
					ANYobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ANYobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				// The returned handle is a fresh JNI local reference, owned by this getter until
				// the next line hands it on.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ANYobj_jfieldId);
				// TransferLocalRef gives the local reference to GetObject, which releases it after
				// wrapping. That is why the getter has no DeleteLocalRef of its own, unlike the
				// setter below.
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Writes the Java object behind the given wrapper into the Java static field. The
			// getter reads the field on every call and keeps no managed copy, so later reads
			// return whatever was stored here.
			set {
				if (ANYobj_jfieldId == IntPtr.Zero)
					ANYobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ANYobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				// ToLocalJniHandle makes a new local reference to the Java object behind value.
				// This setter owns that reference and has to release it.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				// After this call the static field holds its own reference to the object, so
				// deleting the local handle on the next line does not clear the field.
				JNIEnv.SetStaticField (class_ref, ANYobj_jfieldId, __ret);
				// Without this delete, each assignment would leave a local reference alive until
				// control returns to Java. Repeated sets in one native frame could then fill the
				// JNI local reference table.
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		/// <summary>
		/// The ANYobj getter and setter share this cache, so whichever runs first does the lookup
		/// for both.
		/// </summary>
		static IntPtr ANYobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='ASCobj']"
		[Register ("ASCobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType ASCobj {
			// Each constant property below repeats the ANYobj pattern with its own field name
			// string and its own cache field; nothing else differs.
			get {
				if (ASCobj_jfieldId == IntPtr.Zero)
					ASCobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ASCobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				// Every read is a JNI call followed by a new wrapping step, and nothing here keeps
				// the result. Code that reads a constant many times in a loop can hold it in a
				// local variable instead.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ASCobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// The setter checks the same cache the getter uses. If a set happens before any read,
			// the lookup is done here and the getter later finds the ID already non-zero.
			set {
				if (ASCobj_jfieldId == IntPtr.Zero)
					ASCobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ASCobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ASCobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		/// <summary>
		/// A JNI field ID stays valid for as long as its class stays loaded, which is what allows
		/// this static to keep the ID for the rest of the process once it is set.
		/// </summary>
		static IntPtr ASCobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='BAEobj']"
		[Register ("BAEobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType BAEobj {
			get {
				if (BAEobj_jfieldId == IntPtr.Zero)
					BAEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BAEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				// The type signature uses JNI form: an L, the slash-separated class name, then a
				// semicolon. It has to match the Java field's declared type exactly, otherwise the
				// lookup fails at first access rather than at startup.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BAEobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BAEobj_jfieldId == IntPtr.Zero)
					BAEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BAEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				// The ID check at the top of the setter has to run before this line, because a JNI
				// set call needs a real field ID and not the zero placeholder.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BAEobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr BAEobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='BASICobj']"
		[Register ("BASICobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType BASICobj {
			get {
				// If two threads reach this check together while the ID is zero, both look it up
				// and both store the same ID, so the overlap only costs an extra lookup.
				if (BASICobj_jfieldId == IntPtr.Zero)
					BASICobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BASICobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BASICobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BASICobj_jfieldId == IntPtr.Zero)
					BASICobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BASICobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				// For an object field, SetStaticField stores a reference and does not copy the
				// Java object, so the static field and the value passed in now point at one Java
				// object.
				JNIEnv.SetStaticField (class_ref, BASICobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr BASICobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='BCODEobj']"
		[Register ("BCODEobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType BCODEobj {
			get {
				if (BCODEobj_jfieldId == IntPtr.Zero)
					BCODEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BCODEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BCODEobj_jfieldId);
				// class_ref is evaluated again on this line; after the first resolution that only
				// returns the cached handle and does no new class search.
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BCODEobj_jfieldId == IntPtr.Zero)
					BCODEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BCODEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				// As in each setter, the local handle is created, used for exactly one
				// SetStaticField call, and then deleted, so the setter leaves no local references
				// behind when it returns.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BCODEobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr BCODEobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='BMPobj']"
		[Register ("BMPobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType BMPobj {
			// The read goes through the Java static field itself, so a value stored earlier
			// through any setter on this class is what this getter wraps and returns.
			get {
				if (BMPobj_jfieldId == IntPtr.Zero)
					BMPobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BMPobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BMPobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BMPobj_jfieldId == IntPtr.Zero)
					BMPobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BMPobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BMPobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr BMPobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='BZNCRYPobj']"
		[Register ("BZNCRYPobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType BZNCRYPobj {
			get {
				if (BZNCRYPobj_jfieldId == IntPtr.Zero)
					BZNCRYPobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BZNCRYPobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BZNCRYPobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BZNCRYPobj_jfieldId == IntPtr.Zero)
					BZNCRYPobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BZNCRYPobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BZNCRYPobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr BZNCRYPobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='CACHEobj']"
		[Register ("CACHEobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType CACHEobj {
			get {
				if (CACHEobj_jfieldId == IntPtr.Zero)
					CACHEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CACHEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CACHEobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CACHEobj_jfieldId == IntPtr.Zero)
					CACHEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CACHEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, CACHEobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr CACHEobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='CSVobj']"
		[Register ("CSVobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType CSVobj {
			// GetObject is generic over ObjectType because the field signature above declares
			// ObjectType, so the handle read here is wrapped as this managed type and not as a
			// plain Java object.
			get {
				if (CSVobj_jfieldId == IntPtr.Zero)
					CSVobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CSVobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CSVobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CSVobj_jfieldId == IntPtr.Zero)
					CSVobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CSVobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, CSVobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr CSVobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='DBCobj']"
		[Register ("DBCobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType DBCobj {
			get {
				if (DBCobj_jfieldId == IntPtr.Zero)
					DBCobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DBCobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DBCobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DBCobj_jfieldId == IntPtr.Zero)
					DBCobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DBCobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DBCobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr DBCobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='DEFAULTobj']"
		[Register ("DEFAULTobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType DEFAULTobj {
			get {
				if (DEFAULTobj_jfieldId == IntPtr.Zero)
					DEFAULTobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULTobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DEFAULTobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DEFAULTobj_jfieldId == IntPtr.Zero)
					DEFAULTobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULTobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DEFAULTobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr DEFAULTobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='EFORMATobj']"
		[Register ("EFORMATobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType EFORMATobj {
			// These properties are static and need no instance. An ObjectType instance carries no
			// state of its own here beyond the Java peer that the base class holds.
			get {
				if (EFORMATobj_jfieldId == IntPtr.Zero)
					EFORMATobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EFORMATobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EFORMATobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (EFORMATobj_jfieldId == IntPtr.Zero)
					EFORMATobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EFORMATobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, EFORMATobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr EFORMATobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='EXCODEobj']"
		[Register ("EXCODEobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType EXCODEobj {
			get {
				if (EXCODEobj_jfieldId == IntPtr.Zero)
					EXCODEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EXCODEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EXCODEobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (EXCODEobj_jfieldId == IntPtr.Zero)
					EXCODEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EXCODEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, EXCODEobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr EXCODEobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='FNTENCobj']"
		[Register ("FNTENCobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType FNTENCobj {
			get {
				if (FNTENCobj_jfieldId == IntPtr.Zero)
					FNTENCobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FNTENCobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FNTENCobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FNTENCobj_jfieldId == IntPtr.Zero)
					FNTENCobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FNTENCobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FNTENCobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr FNTENCobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='FONTobj']"
		[Register ("FONTobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType FONTobj {
			get {
				if (FONTobj_jfieldId == IntPtr.Zero)
					FONTobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FONTobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FONTobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FONTobj_jfieldId == IntPtr.Zero)
					FONTobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FONTobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FONTobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr FONTobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='FORMATobj']"
		[Register ("FORMATobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType FORMATobj {
			get {
				if (FORMATobj_jfieldId == IntPtr.Zero)
					FORMATobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FORMATobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FORMATobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FORMATobj_jfieldId == IntPtr.Zero)
					FORMATobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FORMATobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FORMATobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr FORMATobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='GETobj']"
		[Register ("GETobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType GETobj {
			// The JNI name passed to GetStaticFieldID must match both the Register attribute and
			// the Java field. The C# property name plays no part in the lookup.
			get {
				if (GETobj_jfieldId == IntPtr.Zero)
					GETobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GETobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GETobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (GETobj_jfieldId == IntPtr.Zero)
					GETobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GETobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, GETobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr GETobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='GIMAGEobj']"
		[Register ("GIMAGEobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType GIMAGEobj {
			get {
				if (GIMAGEobj_jfieldId == IntPtr.Zero)
					GIMAGEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GIMAGEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GIMAGEobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (GIMAGEobj_jfieldId == IntPtr.Zero)
					GIMAGEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GIMAGEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, GIMAGEobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr GIMAGEobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='HTMobj']"
		[Register ("HTMobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType HTMobj {
			get {
				if (HTMobj_jfieldId == IntPtr.Zero)
					HTMobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HTMobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HTMobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (HTMobj_jfieldId == IntPtr.Zero)
					HTMobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HTMobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, HTMobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr HTMobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='IMGobj']"
		[Register ("IMGobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType IMGobj {
			get {
				if (IMGobj_jfieldId == IntPtr.Zero)
					IMGobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IMGobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, IMGobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (IMGobj_jfieldId == IntPtr.Zero)
					IMGobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IMGobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, IMGobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr IMGobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='KEYobj']"
		[Register ("KEYobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType KEYobj {
			get {
				if (KEYobj_jfieldId == IntPtr.Zero)
					KEYobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KEYobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KEYobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (KEYobj_jfieldId == IntPtr.Zero)
					KEYobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KEYobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, KEYobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr KEYobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='LABELobj']"
		[Register ("LABELobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType LABELobj {
			get {
				if (LABELobj_jfieldId == IntPtr.Zero)
					LABELobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LABELobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LABELobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (LABELobj_jfieldId == IntPtr.Zero)
					LABELobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LABELobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, LABELobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr LABELobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='MAGICobj']"
		[Register ("MAGICobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType MAGICobj {
			get {
				if (MAGICobj_jfieldId == IntPtr.Zero)
					MAGICobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MAGICobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MAGICobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MAGICobj_jfieldId == IntPtr.Zero)
					MAGICobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MAGICobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MAGICobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr MAGICobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='MAGobj']"
		[Register ("MAGobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType MAGobj {
			get {
				if (MAGobj_jfieldId == IntPtr.Zero)
					MAGobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MAGobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MAGobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MAGobj_jfieldId == IntPtr.Zero)
					MAGobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MAGobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MAGobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr MAGobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='MIBobj']"
		[Register ("MIBobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType MIBobj {
			get {
				if (MIBobj_jfieldId == IntPtr.Zero)
					MIBobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MIBobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MIBobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MIBobj_jfieldId == IntPtr.Zero)
					MIBobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MIBobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MIBobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr MIBobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='MIRobj']"
		[Register ("MIRobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType MIRobj {
			get {
				if (MIRobj_jfieldId == IntPtr.Zero)
					MIRobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MIRobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MIRobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MIRobj_jfieldId == IntPtr.Zero)
					MIRobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MIRobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MIRobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr MIRobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='MULobj']"
		[Register ("MULobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType MULobj {
			get {
				if (MULobj_jfieldId == IntPtr.Zero)
					MULobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MULobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MULobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MULobj_jfieldId == IntPtr.Zero)
					MULobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MULobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MULobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr MULobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='NRD_TLSobj']"
		[Register ("NRD_TLSobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType NRDTLSobj {
			// The C# property is named NRDTLSobj, but every JNI call and the Register attribute
			// use the Java name NRD_TLSobj. A rename of either string must keep them in step with
			// the Java field.
			get {
				// The cache field keeps the underscore form of the Java name even though the
				// property drops it.
				if (NRD_TLSobj_jfieldId == IntPtr.Zero)
					NRD_TLSobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NRD_TLSobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NRD_TLSobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NRD_TLSobj_jfieldId == IntPtr.Zero)
					NRD_TLSobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NRD_TLSobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, NRD_TLSobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr NRD_TLSobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='NULLobj']"
		[Register ("NULLobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType NULLobj {
			get {
				if (NULLobj_jfieldId == IntPtr.Zero)
					NULLobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NULLobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NULLobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NULLobj_jfieldId == IntPtr.Zero)
					NULLobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NULLobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, NULLobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr NULLobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='PAC_FASTobj']"
		[Register ("PAC_FASTobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType PACFASTobj {
			// As with NRDTLSobj, the managed name PACFASTobj drops the underscore while the
			// lookups use PAC_FASTobj. ValueOf needs the Java form, for example
			// ValueOf("PAC_FASTobj").
			get {
				if (PAC_FASTobj_jfieldId == IntPtr.Zero)
					PAC_FASTobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAC_FASTobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PAC_FASTobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PAC_FASTobj_jfieldId == IntPtr.Zero)
					PAC_FASTobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAC_FASTobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PAC_FASTobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr PAC_FASTobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='PARSERobj']"
		[Register ("PARSERobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType PARSERobj {
			get {
				if (PARSERobj_jfieldId == IntPtr.Zero)
					PARSERobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PARSERobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PARSERobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PARSERobj_jfieldId == IntPtr.Zero)
					PARSERobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PARSERobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PARSERobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr PARSERobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='PCXobj']"
		[Register ("PCXobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType PCXobj {
			get {
				if (PCXobj_jfieldId == IntPtr.Zero)
					PCXobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PCXobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PCXobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PCXobj_jfieldId == IntPtr.Zero)
					PCXobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PCXobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PCXobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr PCXobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='PIMAGEobj']"
		[Register ("PIMAGEobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType PIMAGEobj {
			get {
				if (PIMAGEobj_jfieldId == IntPtr.Zero)
					PIMAGEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PIMAGEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PIMAGEobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PIMAGEobj_jfieldId == IntPtr.Zero)
					PIMAGEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PIMAGEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PIMAGEobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr PIMAGEobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='PMAPobj']"
		[Register ("PMAPobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType PMAPobj {
			get {
				if (PMAPobj_jfieldId == IntPtr.Zero)
					PMAPobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PMAPobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PMAPobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PMAPobj_jfieldId == IntPtr.Zero)
					PMAPobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PMAPobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PMAPobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr PMAPobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='STORAGEobj']"
		[Register ("STORAGEobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType STORAGEobj {
			get {
				if (STORAGEobj_jfieldId == IntPtr.Zero)
					STORAGEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STORAGEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, STORAGEobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Same ordering as the other setters: lookup if needed, create a local handle, store
			// it, delete it. Moving the delete before the store would pass a released handle to
			// SetStaticField.
			set {
				if (STORAGEobj_jfieldId == IntPtr.Zero)
					STORAGEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STORAGEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, STORAGEobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr STORAGEobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='TTEobj']"
		[Register ("TTEobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType TTEobj {
			get {
				if (TTEobj_jfieldId == IntPtr.Zero)
					TTEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TTEobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (TTEobj_jfieldId == IntPtr.Zero)
					TTEobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTEobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, TTEobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr TTEobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='TTFobj']"
		[Register ("TTFobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType TTFobj {
			get {
				if (TTFobj_jfieldId == IntPtr.Zero)
					TTFobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTFobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TTFobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (TTFobj_jfieldId == IntPtr.Zero)
					TTFobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTFobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, TTFobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr TTFobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='TTlistobj']"
		[Register ("TTlistobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType TTlistobj {
			get {
				if (TTlistobj_jfieldId == IntPtr.Zero)
					TTlistobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTlistobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TTlistobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (TTlistobj_jfieldId == IntPtr.Zero)
					TTlistobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTlistobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, TTlistobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr TTlistobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='TXTobj']"
		[Register ("TXTobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType TXTobj {
			// Tracing TXTobj: the first call looks up the ID for "TXTobj" and caches it in
			// TXTobj_jfieldId; a second call finds that ID non-zero and goes straight to reading
			// the field and wrapping it.
			get {
				if (TXTobj_jfieldId == IntPtr.Zero)
					TXTobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TXTobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TXTobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (TXTobj_jfieldId == IntPtr.Zero)
					TXTobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TXTobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, TXTobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr TXTobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/field[@name='WMLobj']"
		[Register ("WMLobj")]
		public static Com.Zebra.Sdk.Util.Internal.ObjectType WMLobj {
			get {
				if (WMLobj_jfieldId == IntPtr.Zero)
					WMLobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WMLobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, WMLobj_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (WMLobj_jfieldId == IntPtr.Zero)
					WMLobj_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WMLobj", "Lcom/zebra/sdk/util/internal/ObjectType;");
				IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, WMLobj_jfieldId, __ret);
				JNIEnv.DeleteLocalRef (__ret);
			}
		}
		static IntPtr WMLobj_jfieldId;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/util/internal/ObjectType;", "")]
		public static unsafe Com.Zebra.Sdk.Util.Internal.ObjectType ValueOf (string p0)
		{
			// valueOf has its own cached method ID, separate from the field IDs, and follows the
			// same zero-means-unresolved rule. The method signature lists the argument types in
			// parentheses and then the return type.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/util/internal/ObjectType;");
			global::Com.Zebra.Sdk.Util.Internal.ObjectType __ret;
			// NewString creates a Java string as a local reference that this method owns. It stays
			// alive until the call below has used it and is deleted afterwards.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The Java enum's valueOf matches a constant name exactly and is case-sensitive, so
			// ValueOf("TXTobj") returns the same constant as the TXTobj property. A name that
			// matches no constant makes the Java side throw, and the exception reaches the managed
			// caller. The result's local reference is handed to GetObject, as in the getters.
			__ret = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType>(JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// The string is released only after the call returns, because the Java method reads it
			// during the call. The returned wrapper does not depend on this handle.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
		/// <summary>
		/// Caches the JNI method ID for valueOf once it has been looked up.
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ObjectType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/zebra/sdk/util/internal/ObjectType;", "")]
		public static unsafe Com.Zebra.Sdk.Util.Internal.ObjectType[] Values ()
		{
			// values takes no arguments, so its cached ID is looked up with the signature "()"
			// followed by an array of ObjectType.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/util/internal/ObjectType;");
			// The Java enum's values returns a new array in declaration order on each call.
			// GetArray builds a managed ObjectType array from it and takes over the Java array's
			// local reference. The cast is needed because GetArray returns a plain System.Array.
			return (global::Com.Zebra.Sdk.Util.Internal.ObjectType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Zebra.Sdk.Util.Internal.ObjectType));
		}
		/// <summary>
		/// Caches the JNI method ID for values, separate from the valueOf cache above.
		/// </summary>
		static IntPtr id_values;
	}
}
