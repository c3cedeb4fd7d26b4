/*
 * Wraps a Java object of the registered class as a managed IFontUtil and sends its four
 * font-download methods across JNI in both directions. Each method has two overloads: one takes
 * the font as a stream and one as a file path. Outgoing calls cache a method ID per instance,
 * convert their arguments to local JNI references, call the void Java method and delete those
 * references. Incoming calls pass through lazily built delegates to the static n_ methods, which
 * wrap the borrowed handles as a .NET Stream or string and call the managed implementation. The
 * global class reference made in the constructor backs every method lookup until Dispose.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Zebra.Printer {
	[global::Android.Runtime.RegisterAttribute ("com/zebra/sdk/printer/FontUtil", DoNotGenerateAcw=true)]
	internal class IFontUtilInvoker : global::Java.Lang.Object, IFontUtil {

		/// <summary>
		/// Fetched once for the type and used only by Validate's instance check.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/FontUtil");
		/// <summary>
		/// Global reference to the wrapped object's runtime class. It is zero before construction
		/// finishes and after Dispose.
		/// </summary>
		IntPtr class_ref;

		public static new IFontUtil GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IFontUtil> (handle, transfer);
		}

		/// <summary>
		/// Evaluated before the base constructor runs, so an object of another Java class throws
		/// InvalidCastException without the base ever taking the handle.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.FontUtil"));
			return handle;
		}

		/// <summary>
		/// Drops the class reference first and zeroes it so that a repeated Dispose skips the
		/// delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The local class reference from GetObjectClass lives only in the current JNI frame, so it
		/// is copied to a global reference and freed right away.
		/// </summary>
		public IFontUtilInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IFontUtilInvoker); }
		}

		/// <summary>
		/// Delegate cache for the stream overload of downloadTteFont. It is null until first
		/// requested.
		/// </summary>
		static Delegate cb_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once and hands back the same instance afterwards.
		/// </summary>
		static Delegate GetDownloadTteFont_Ljava_io_InputStream_Ljava_lang_String_Handler ()
		{
			if (cb_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_ == null)
				cb_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DownloadTteFont_Ljava_io_InputStream_Ljava_lang_String_);
#pragma warning restore 0169
			return cb_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_;
		}

		/// <summary>
		/// Java passes borrowed handles here, so DoNotTransfer leaves their ownership with the
		/// caller.
		/// </summary>
		static void n_DownloadTteFont_Ljava_io_InputStream_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sourceInputStream, IntPtr native_pathOnPrinter)
		{
			global::Zebra.Printer.IFontUtil __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFontUtil> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// InputStreamInvoker presents the Java InputStream as a .NET Stream so that the
			// managed implementation can read it.
			global::System.IO.Stream sourceInputStream = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_sourceInputStream, JniHandleOwnership.DoNotTransfer);
			string pathOnPrinter = JNIEnv.GetString (native_pathOnPrinter, JniHandleOwnership.DoNotTransfer);
			__this.DownloadTteFont (sourceInputStream, pathOnPrinter);
		}

		/// <summary>
		/// Cached per instance. Zero means the lookup has not run yet.
		/// </summary>
		IntPtr id_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_;
		public void DownloadTteFont (global::System.IO.Stream sourceInputStream, string pathOnPrinter)
		{
			// Overloads are told apart only by their descriptor. Ljava/io/InputStream; as the
			// first parameter selects the stream form, and Ljava/lang/String; selects the path
			// form.
			if (id_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_ == IntPtr.Zero)
				id_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "downloadTteFont", "(Ljava/io/InputStream;Ljava/lang/String;)V");
			// InputStreamAdapter wraps the .NET Stream as a Java InputStream and returns a local
			// reference. That reference is deleted together with the path string once the call
			// returns.
			IntPtr native_sourceInputStream = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (sourceInputStream);
			IntPtr native_pathOnPrinter = JNIEnv.NewString (pathOnPrinter);
			JNIEnv.CallVoidMethod  (this.Handle, id_downloadTteFont_Ljava_io_InputStream_Ljava_lang_String_, new JValue (native_sourceInputStream), new JValue (native_pathOnPrinter));
			JNIEnv.DeleteLocalRef (native_sourceInputStream);
			JNIEnv.DeleteLocalRef (native_pathOnPrinter);
		}

		/// <summary>
		/// Delegate cache for the path overload of downloadTteFont.
		/// </summary>
		static Delegate cb_downloadTteFont_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetDownloadTteFont_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_downloadTteFont_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_downloadTteFont_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DownloadTteFont_Ljava_lang_String_Ljava_lang_String_);
#pragma warning restore 0169
			return cb_downloadTteFont_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both arguments are Java strings, read without taking ownership of their handles.
		/// </summary>
		static void n_DownloadTteFont_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sourceFilePath, IntPtr native_pathOnPrinter)
		{
			global::Zebra.Printer.IFontUtil __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFontUtil> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string sourceFilePath = JNIEnv.GetString (native_sourceFilePath, JniHandleOwnership.DoNotTransfer);
			string pathOnPrinter = JNIEnv.GetString (native_pathOnPrinter, JniHandleOwnership.DoNotTransfer);
			__this.DownloadTteFont (sourceFilePath, pathOnPrinter);
		}

		IntPtr id_downloadTteFont_Ljava_lang_String_Ljava_lang_String_;
		public void DownloadTteFont (string sourceFilePath, string pathOnPrinter)
		{
			// The descriptor has two String parameters and a void return, which picks the
			// file-path form.
			if (id_downloadTteFont_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_downloadTteFont_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "downloadTteFont", "(Ljava/lang/String;Ljava/lang/String;)V");
			// Both strings become local references and are freed after the call.
			IntPtr native_sourceFilePath = JNIEnv.NewString (sourceFilePath);
			IntPtr native_pathOnPrinter = JNIEnv.NewString (pathOnPrinter);
			JNIEnv.CallVoidMethod  (this.Handle, id_downloadTteFont_Ljava_lang_String_Ljava_lang_String_, new JValue (native_sourceFilePath), new JValue (native_pathOnPrinter));
			JNIEnv.DeleteLocalRef (native_sourceFilePath);
			JNIEnv.DeleteLocalRef (native_pathOnPrinter);
		}

		/// <summary>
		/// Delegate cache for downloadTtfFont with a stream. It mirrors the Tte path, and only the
		/// Java method name differs.
		/// </summary>
		static Delegate cb_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetDownloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_Handler ()
		{
			if (cb_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_ == null)
				cb_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DownloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_);
#pragma warning restore 0169
			return cb_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_;
		}

		/// <summary>
		/// Wraps the borrowed stream and path the same way as the Tte stream entry point.
		/// </summary>
		static void n_DownloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sourceInputStream, IntPtr native_pathOnPrinter)
		{
			global::Zebra.Printer.IFontUtil __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFontUtil> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.IO.Stream sourceInputStream = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_sourceInputStream, JniHandleOwnership.DoNotTransfer);
			string pathOnPrinter = JNIEnv.GetString (native_pathOnPrinter, JniHandleOwnership.DoNotTransfer);
			__this.DownloadTtfFont (sourceInputStream, pathOnPrinter);
		}

		IntPtr id_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_;
		public void DownloadTtfFont (global::System.IO.Stream sourceInputStream, string pathOnPrinter)
		{
			// Uses the same descriptor as the Tte stream overload, but the name downloadTtfFont
			// gives a separate method ID.
			if (id_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_ == IntPtr.Zero)
				id_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "downloadTtfFont", "(Ljava/io/InputStream;Ljava/lang/String;)V");
			IntPtr native_sourceInputStream = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (sourceInputStream);
			IntPtr native_pathOnPrinter = JNIEnv.NewString (pathOnPrinter);
			JNIEnv.CallVoidMethod  (this.Handle, id_downloadTtfFont_Ljava_io_InputStream_Ljava_lang_String_, new JValue (native_sourceInputStream), new JValue (native_pathOnPrinter));
			JNIEnv.DeleteLocalRef (native_sourceInputStream);
			JNIEnv.DeleteLocalRef (native_pathOnPrinter);
		}

		/// <summary>
		/// Delegate cache for the path overload of downloadTtfFont.
		/// </summary>
		static Delegate cb_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetDownloadTtfFont_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DownloadTtfFont_Ljava_lang_String_Ljava_lang_String_);
#pragma warning restore 0169
			return cb_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_DownloadTtfFont_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sourceFilePath, IntPtr native_pathOnPrinter)
		{
			global::Zebra.Printer.IFontUtil __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.IFontUtil> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string sourceFilePath = JNIEnv.GetString (native_sourceFilePath, JniHandleOwnership.DoNotTransfer);
			string pathOnPrinter = JNIEnv.GetString (native_pathOnPrinter, JniHandleOwnership.DoNotTransfer);
			__this.DownloadTtfFont (sourceFilePath, pathOnPrinter);
		}

		IntPtr id_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_;
		public void DownloadTtfFont (string sourceFilePath, string pathOnPrinter)
		{
			// The String, String descriptor selects the file-path form of downloadTtfFont.
			if (id_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "downloadTtfFont", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_sourceFilePath = JNIEnv.NewString (sourceFilePath);
			IntPtr native_pathOnPrinter = JNIEnv.NewString (pathOnPrinter);
			// Passes both local references, then releases them in the order they were created.
			JNIEnv.CallVoidMethod  (this.Handle, id_downloadTtfFont_Ljava_lang_String_Ljava_lang_String_, new JValue (native_sourceFilePath), new JValue (native_pathOnPrinter));
			JNIEnv.DeleteLocalRef (native_sourceFilePath);
			JNIEnv.DeleteLocalRef (native_pathOnPrinter);
		}

	}
}
