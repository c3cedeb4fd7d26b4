/*
 * Wraps a Java InflaterInputStream subclass. It exposes the Java object's protected crc and eos
 * instance fields as properties that are read and written through JNI on Handle, so they need a
 * constructed instance. The constructors adapt a .NET Stream into a Java InputStream local
 * reference and create the Java object with or without an extra int argument. The adapter
 * reference is deleted afterwards whether construction succeeds or throws. Field and method IDs
 * are cached in static fields on first use, and class_ref caches the class handle.
 */
using System;
using Android.Runtime;
using Java.IO;
using Java.Util.Zip;

namespace Com.Zebra.Sdk.Util.Internal {
	[global::Android.Runtime.RegisterAttribute("com/zebra/sdk/util/internal/CustomGZIPInputStream", DoNotGenerateAcw=true)]
	public class CustomGZIPInputStream : global::Java.Util.Zip.InflaterInputStream {
		/// <summary>
		/// GzipMagic is a C# const, so its value is compiled into callers and reading it never
		/// touches JNI, unlike the field-backed properties.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("GZIP_MAGIC")]
		public const int GzipMagic = (int) 35615;
		/// <summary>
		/// Caches the ID of an instance field, so it comes from GetFieldID and is read against
		/// Handle, not the class.
		/// </summary>
		static IntPtr crc_jfieldId;

		[global::Android.Runtime.Register ("crc")]
		protected unsafe global::Java.Util.Zip.CRC32 Crc {
			get {
				if (crc_jfieldId == IntPtr.Zero)
					crc_jfieldId = JNIEnv.GetFieldID (class_ref, "crc", "Ljava/util/zip/CRC32;");
				// GetObject wraps the returned reference as a CRC32 and takes over the local
				// reference.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, crc_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Zip.CRC32> (__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (crc_jfieldId == IntPtr.Zero)
					crc_jfieldId = JNIEnv.GetFieldID (class_ref, "crc", "Ljava/util/zip/CRC32;");
				// Makes a local reference to value's Java object; the field then holds its own
				// reference, so the local one is deleted at once.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, crc_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		static IntPtr eos_jfieldId;

		[global::Android.Runtime.Register ("eos")]
		protected unsafe bool Eos {
			get {
				// eos has the JNI boolean signature Z; a primitive passes by value, so there is no
				// local reference to free.
				if (eos_jfieldId == IntPtr.Zero)
					eos_jfieldId = JNIEnv.GetFieldID (class_ref, "eos", "Z");
				return JNIEnv.GetBooleanField (Handle, eos_jfieldId);
			} set {
				if (eos_jfieldId == IntPtr.Zero)
					eos_jfieldId = JNIEnv.GetFieldID (class_ref, "eos", "Z");
				JNIEnv.SetField (Handle, eos_jfieldId, value);
			}
		}
		/// <summary>
		/// Java class handle cache shared by the field and constructor lookups.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/CustomGZIPInputStream", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CustomGZIPInputStream); }
		}

		/// <summary>
		/// Wraps an existing Java stream handle; transfer sets who owns that reference.
		/// </summary>
		protected CustomGZIPInputStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Caches the ID of the two-argument constructor, looked up only when this exact type is
		/// built.
		/// </summary>
		static IntPtr id_ctor_Ljava_io_InputStream_I;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CustomGZIPInputStream']/constructor[@name='CustomGZIPInputStream' and count(parameter)=2 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='int']]"
		[Register (".ctor", "(Ljava/io/InputStream;I)V", "")]
		public unsafe CustomGZIPInputStream (global::System.IO.Stream p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The adapter gives p0 as a Java InputStream local reference, and the try starts right
			// after, so the finally frees it on every path.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0); try {
				// A subclass constructs by its own type so that its Java counterpart is created
				// instead of the base class.
				if (GetType () != typeof (CustomGZIPInputStream)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/io/InputStream;I)V", new JValue (native_p0), new JValue (p1)),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/io/InputStream;I)V", new JValue (native_p0), new JValue (p1));
					return;
				}

				if (id_ctor_Ljava_io_InputStream_I == IntPtr.Zero)
					id_ctor_Ljava_io_InputStream_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/io/InputStream;I)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_io_InputStream_I, new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_io_InputStream_I, new JValue (native_p0), new JValue (p1));
			} finally {
				// The local reference is needed only during the constructor call; deleting it does
				// not remove any reference the Java object keeps itself.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p0 reachable until the Java constructor has finished with its adapter.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Caches the ID of the single-argument constructor; apart from passing only the stream, it
		/// follows the two-argument path.
		/// </summary>
		static IntPtr id_ctor_Ljava_io_InputStream_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='CustomGZIPInputStream']/constructor[@name='CustomGZIPInputStream' and count(parameter)=1 and parameter[1][@type='java.io.InputStream']]"
		[Register (".ctor", "(Ljava/io/InputStream;)V", "")]
		public unsafe CustomGZIPInputStream (global::System.IO.Stream p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0); try {
				if (GetType () != typeof (CustomGZIPInputStream)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/io/InputStream;)V", new JValue (native_p0)),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/io/InputStream;)V", new JValue (native_p0));
					return;
				}

				// For this exact type, the cached constructor ID allocates the object, the handle
				// is bound, and then the Java constructor runs.
				if (id_ctor_Ljava_io_InputStream_ == IntPtr.Zero)
					id_ctor_Ljava_io_InputStream_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/io/InputStream;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_io_InputStream_, new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_io_InputStream_, new JValue (native_p0));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}
	}
}
