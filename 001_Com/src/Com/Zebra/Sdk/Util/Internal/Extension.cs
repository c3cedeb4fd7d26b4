/*
 * Wraps a Java enum, exposing each of its twenty-one three-letter constants as a static .NET
 * property and its methods as .NET members, with every call going through JNI. Every member first
 * gets the Java class reference from class_ref, then looks up a field or method ID once, caches it
 * in a static IntPtr, and reuses it on later calls. Java references that come back from calls are
 * wrapped with GetObject or GetArray using TransferLocalRef, so the wrapper takes over the local
 * reference. Java strings that are created for arguments are released explicitly with
 * DeleteLocalRef once the call returns.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='Extension']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/Extension", DoNotGenerateAcw=true)]
	public sealed class Extension : global::Java.Lang.Enum {
		/// <summary>
		/// Cached JNI field ID for the Java ASC constant; IntPtr.Zero means it has not been looked
		/// up yet, and both accessors below fill it on first use.
		/// </summary>
		static IntPtr ASC_jfieldId;

		/// <summary>
		/// Maps to the Java static field ASC; reading it twice yields wrappers for the same Java
		/// enum constant, so the ValueOf("ASC") result and this property refer to one Java object.
		/// </summary>
		[Register ("ASC")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Asc {
			get {
				// The lookup happens lazily rather than in a static constructor, so the Java class
				// is only resolved when a constant is first touched; a JNI field ID stays valid
				// while its class is loaded, which is why caching it is enough.
				if (ASC_jfieldId == IntPtr.Zero)
					ASC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ASC", "Lcom/zebra/sdk/util/internal/Extension;");
				// GetStaticObjectField returns a new local reference; it is not deleted here
				// because TransferLocalRef on the next line hands it to the wrapper to manage.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ASC_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Same lazy lookup as the getter; whichever accessor runs first stores the ID for
				// both.
				if (ASC_jfieldId == IntPtr.Zero)
					ASC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ASC", "Lcom/zebra/sdk/util/internal/Extension;");
				// The managed wrapper is turned into a local JNI handle so it can be passed to
				// SetStaticField.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ASC_jfieldId, local_value);
				// Deleting only after SetStaticField matters: the Java field keeps its own
				// reference, and this local one would otherwise pile up in the current JNI frame
				// on repeated sets.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for BAE, filled on first access exactly as ASC_jfieldId is.
		/// </summary>
		static IntPtr BAE_jfieldId;

		[Register ("BAE")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Bae {
			get {
				if (BAE_jfieldId == IntPtr.Zero)
					BAE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BAE", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BAE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BAE_jfieldId == IntPtr.Zero)
					BAE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BAE", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BAE_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for BAS, following the same zero-means-unresolved rule.
		/// </summary>
		static IntPtr BAS_jfieldId;

		[Register ("BAS")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Bas {
			get {
				if (BAS_jfieldId == IntPtr.Zero)
					BAS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BAS", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BAS_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BAS_jfieldId == IntPtr.Zero)
					BAS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BAS", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BAS_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for BMP; the getter and setter share it.
		/// </summary>
		static IntPtr BMP_jfieldId;

		[Register ("BMP")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Bmp {
			get {
				if (BMP_jfieldId == IntPtr.Zero)
					BMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BMP", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BMP_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BMP_jfieldId == IntPtr.Zero)
					BMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BMP", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BMP_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for CSV.
		/// </summary>
		static IntPtr CSV_jfieldId;

		[Register ("CSV")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Csv {
			get {
				if (CSV_jfieldId == IntPtr.Zero)
					CSV_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CSV", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CSV_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CSV_jfieldId == IntPtr.Zero)
					CSV_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CSV", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, CSV_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for DBC.
		/// </summary>
		static IntPtr DBC_jfieldId;

		[Register ("DBC")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Dbc {
			get {
				if (DBC_jfieldId == IntPtr.Zero)
					DBC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DBC", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DBC_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DBC_jfieldId == IntPtr.Zero)
					DBC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DBC", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DBC_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for EPL.
		/// </summary>
		static IntPtr EPL_jfieldId;

		[Register ("EPL")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Epl {
			get {
				if (EPL_jfieldId == IntPtr.Zero)
					EPL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EPL", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EPL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (EPL_jfieldId == IntPtr.Zero)
					EPL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EPL", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, EPL_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for FNT.
		/// </summary>
		static IntPtr FNT_jfieldId;

		[Register ("FNT")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Fnt {
			get {
				if (FNT_jfieldId == IntPtr.Zero)
					FNT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FNT", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FNT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FNT_jfieldId == IntPtr.Zero)
					FNT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FNT", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FNT_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for GRF.
		/// </summary>
		static IntPtr GRF_jfieldId;

		[Register ("GRF")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Grf {
			get {
				if (GRF_jfieldId == IntPtr.Zero)
					GRF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GRF", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GRF_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (GRF_jfieldId == IntPtr.Zero)
					GRF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GRF", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, GRF_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for HTM.
		/// </summary>
		static IntPtr HTM_jfieldId;

		[Register ("HTM")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Htm {
			get {
				if (HTM_jfieldId == IntPtr.Zero)
					HTM_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HTM", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HTM_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (HTM_jfieldId == IntPtr.Zero)
					HTM_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HTM", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, HTM_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for IMG.
		/// </summary>
		static IntPtr IMG_jfieldId;

		[Register ("IMG")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Img {
			get {
				if (IMG_jfieldId == IntPtr.Zero)
					IMG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IMG", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, IMG_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (IMG_jfieldId == IntPtr.Zero)
					IMG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IMG", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, IMG_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for KEY.
		/// </summary>
		static IntPtr KEY_jfieldId;

		[Register ("KEY")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Key {
			get {
				if (KEY_jfieldId == IntPtr.Zero)
					KEY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KEY", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KEY_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (KEY_jfieldId == IntPtr.Zero)
					KEY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KEY", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, KEY_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for NRD.
		/// </summary>
		static IntPtr NRD_jfieldId;

		[Register ("NRD")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Nrd {
			get {
				if (NRD_jfieldId == IntPtr.Zero)
					NRD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NRD", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NRD_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NRD_jfieldId == IntPtr.Zero)
					NRD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NRD", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, NRD_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for PAC.
		/// </summary>
		static IntPtr PAC_jfieldId;

		[Register ("PAC")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Pac {
			get {
				if (PAC_jfieldId == IntPtr.Zero)
					PAC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAC", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PAC_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PAC_jfieldId == IntPtr.Zero)
					PAC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAC", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PAC_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for PCX.
		/// </summary>
		static IntPtr PCX_jfieldId;

		[Register ("PCX")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Pcx {
			get {
				if (PCX_jfieldId == IntPtr.Zero)
					PCX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PCX", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PCX_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PCX_jfieldId == IntPtr.Zero)
					PCX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PCX", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PCX_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for PNG.
		/// </summary>
		static IntPtr PNG_jfieldId;

		[Register ("PNG")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Png {
			get {
				if (PNG_jfieldId == IntPtr.Zero)
					PNG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PNG", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PNG_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PNG_jfieldId == IntPtr.Zero)
					PNG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PNG", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PNG_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for TTE.
		/// </summary>
		static IntPtr TTE_jfieldId;

		[Register ("TTE")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Tte {
			get {
				if (TTE_jfieldId == IntPtr.Zero)
					TTE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTE", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TTE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (TTE_jfieldId == IntPtr.Zero)
					TTE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTE", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, TTE_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for TTF.
		/// </summary>
		static IntPtr TTF_jfieldId;

		[Register ("TTF")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Ttf {
			get {
				if (TTF_jfieldId == IntPtr.Zero)
					TTF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTF", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TTF_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (TTF_jfieldId == IntPtr.Zero)
					TTF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTF", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, TTF_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for TXT.
		/// </summary>
		static IntPtr TXT_jfieldId;

		[Register ("TXT")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Txt {
			get {
				if (TXT_jfieldId == IntPtr.Zero)
					TXT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TXT", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TXT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (TXT_jfieldId == IntPtr.Zero)
					TXT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TXT", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, TXT_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for WML.
		/// </summary>
		static IntPtr WML_jfieldId;

		[Register ("WML")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Wml {
			get {
				if (WML_jfieldId == IntPtr.Zero)
					WML_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WML", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, WML_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (WML_jfieldId == IntPtr.Zero)
					WML_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WML", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, WML_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID cache for ZPL, the last constant; every property above follows the same get and
		/// set pattern, so a change to one should be made to all.
		/// </summary>
		static IntPtr ZPL_jfieldId;

		[Register ("ZPL")]
		public static global::Com.Zebra.Sdk.Util.Internal.Extension Zpl {
			// Like the other getters, this does one JNI field read per access and returns a
			// wrapper; callers that read it in a tight loop may want to keep the result.
			get {
				if (ZPL_jfieldId == IntPtr.Zero)
					ZPL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL", "Lcom/zebra/sdk/util/internal/Extension;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ZPL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ZPL_jfieldId == IntPtr.Zero)
					ZPL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL", "Lcom/zebra/sdk/util/internal/Extension;");
				// The handle is local to this call; the Java field holds its own reference once
				// SetStaticField has run, so the local reference can be deleted next.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ZPL_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Every field and method lookup in this class goes through this property, so it must
		/// resolve before any cached ID can be filled.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// java_class_handle is passed by reference so the resolved class handle is stored
				// there and returned on later calls instead of searching for the class again.
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/Extension", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the Java.Lang.Object base which Java class this wrapper stands for; it returns the
		/// same class_ref every member uses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed counterpart of ThresholdClass; the pair lets the base type check whether a
		/// call is on exactly this class or on a subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (Extension); }
		}

		/// <summary>
		/// Holds the resolved Java class handle filled in by class_ref; it is zero until the first
		/// lookup.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Only reachable from this assembly; callers get instances from the static properties,
		/// ValueOf or Values, which wrap existing Java objects through GetObject rather than
		/// creating new Java enum values.
		/// </summary>
		internal Extension (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached JNI method ID for the instance method getType, resolved against class_ref on
		/// first use.
		/// </summary>
		static IntPtr id_getType;
		/// <summary>
		/// Calls the Java getType method on this constant and wraps the result as ObjectType.
		/// </summary>
		public global::Com.Zebra.Sdk.Util.Internal.ObjectType Type {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='Extension']/method[@name='getType' and count(parameter)=0]"
			[Register ("getType", "()Lcom/zebra/sdk/util/internal/ObjectType;", "GetGetTypeHandler")]
			get {
				// The method ID belongs to the class, not the instance, so one cached ID serves
				// every constant.
				if (id_getType == IntPtr.Zero)
					id_getType = JNIEnv.GetMethodID (class_ref, "getType", "()Lcom/zebra/sdk/util/internal/ObjectType;");
				// Handle is this wrapper's own Java reference; the returned local reference is
				// handed to the new ObjectType wrapper through TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.ObjectType> (JNIEnv.CallObjectMethod  (Handle, id_getType), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached static method ID for getTypeValue, which takes one Java String and returns an
		/// int.
		/// </summary>
		static IntPtr id_getTypeValue_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='Extension']/method[@name='getTypeValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getTypeValue", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetTypeValue (string p0)
		{
			// Resolved lazily like the field IDs; a static method ID is fetched with
			// GetStaticMethodID, not GetMethodID, and must match the signature string exactly.
			if (id_getTypeValue_Ljava_lang_String_ == IntPtr.Zero)
				id_getTypeValue_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getTypeValue", "(Ljava/lang/String;)I");
			// The .NET string is copied into a new Java string, because JNI cannot pass managed
			// strings directly.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The int result is a primitive, so unlike the object-returning methods there is no
			// reference to wrap or release.
			int __ret = JNIEnv.CallStaticIntMethod  (class_ref, id_getTypeValue_Ljava_lang_String_, new JValue (native_p0));
			// Deleted only after the call returns, since the Java side reads the string during the
			// call; deleting it earlier would pass a dead reference.
			JNIEnv.DeleteLocalRef (native_p0);
			// The value comes straight from the Java method, so its range and meaning are whatever
			// that method returns for p0.
			return __ret;
		}

		/// <summary>
		/// Cached static method ID for the Java enum valueOf(String).
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='Extension']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/util/internal/Extension;", "")]
		public static unsafe global::Com.Zebra.Sdk.Util.Internal.Extension ValueOf (string p0)
		{
			// Resolved once and shared by every later ValueOf call.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/util/internal/Extension;");
			// The name is matched by Java's enum valueOf against the Java constant names, so it
			// must be the upper-case form such as "ZPL", not the .NET property name "Zpl".
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The returned local reference goes to the wrapper through TransferLocalRef, while the
			// argument string still needs manual release below.
			global::Com.Zebra.Sdk.Util.Internal.Extension __ret = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.Extension> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Releasing the argument here keeps repeated lookups from filling the JNI local
			// reference table.
			JNIEnv.DeleteLocalRef (native_p0);
			// For example, ValueOf("PNG") returns the same Java constant that the Png property
			// reads.
			return __ret;
		}

		/// <summary>
		/// Cached static method ID for the Java enum values().
		/// </summary>
		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='Extension']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/zebra/sdk/util/internal/Extension;", "")]
		public static unsafe global::Com.Zebra.Sdk.Util.Internal.Extension[] Values ()
		{
			// Looked up on first call and reused afterwards, like every other cached ID in this
			// class.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/util/internal/Extension;");
			// Java's values() returns a fresh array in declaration order, ASC first and ZPL last;
			// GetArray copies it into a managed array of Extension wrappers and takes over the
			// array's local reference.
			return (global::Com.Zebra.Sdk.Util.Internal.Extension[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Zebra.Sdk.Util.Internal.Extension));
		}

	}
}
