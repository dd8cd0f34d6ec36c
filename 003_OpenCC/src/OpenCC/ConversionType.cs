/*
 * Managed proxy for a Java enum of conversion types. Each static property returns one named enum
 * constant: it fetches that field's ID once into its own static cache, reads the static object
 * field on class_ref, and wraps the result as a ConversionType. The wrapper takes ownership of the
 * returned local reference. Value calls the instance getValue method through this object's handle.
 * ValueOf resolves a constant from its name, and Values returns all constants as a managed array.
 * Every lookup goes through class_ref, which resolves the Java class on first use and reuses it
 * afterward.
 */
using System;
using Android.Runtime;

namespace OpenCC
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']"
	[global::Android.Runtime.Register("com/renvavik/opencc/android/lib/ConversionType", DoNotGenerateAcw=true)]
	public sealed class ConversionType : global::Java.Lang.Enum {


		/// <summary>
		/// Field ID for HK2S, zero until the Hk2s getter first runs. Each constant below follows
		/// the same pattern, with its own cache field and its own name in both the Register
		/// attribute and the GetStaticFieldID call.
		/// </summary>
		static IntPtr HK2S_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/field[@name='HK2S']"
		[Register ("HK2S")]
		public static global::OpenCC.ConversionType Hk2s {
			get {
				// The JNI field lookup happens only on the first read; later reads go straight to
				// GetStaticObjectField.
				if (HK2S_jfieldId == IntPtr.Zero)
					HK2S_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HK2S", "Lcom/renvavik/opencc/android/lib/ConversionType;");
				// GetObject with TransferLocalRef returns a managed ConversionType for the Java
				// constant and takes over the local reference from GetStaticObjectField, so the
				// getter has nothing left to delete.
				return global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.GetStaticObjectField (class_ref, HK2S_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr S2HK_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/field[@name='S2HK']"
		[Register ("S2HK")]
		public static global::OpenCC.ConversionType S2hk {
			get {
				// The field signature names the enum's own class, because each constant is a
				// static field of that enum type.
				if (S2HK_jfieldId == IntPtr.Zero)
					S2HK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "S2HK", "Lcom/renvavik/opencc/android/lib/ConversionType;");
				return global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.GetStaticObjectField (class_ref, S2HK_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr S2T_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/field[@name='S2T']"
		[Register ("S2T")]
		public static global::OpenCC.ConversionType S2t {
			get {
				if (S2T_jfieldId == IntPtr.Zero)
					S2T_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "S2T", "Lcom/renvavik/opencc/android/lib/ConversionType;");
				return global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.GetStaticObjectField (class_ref, S2T_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr S2TW_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/field[@name='S2TW']"
		[Register ("S2TW")]
		public static global::OpenCC.ConversionType S2tw {
			get {
				if (S2TW_jfieldId == IntPtr.Zero)
					S2TW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "S2TW", "Lcom/renvavik/opencc/android/lib/ConversionType;");
				return global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.GetStaticObjectField (class_ref, S2TW_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr S2TWP_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/field[@name='S2TWP']"
		[Register ("S2TWP")]
		public static global::OpenCC.ConversionType S2twp {
			get {
				// The name passed to GetStaticFieldID must match the Java field exactly; a
				// mismatch makes the lookup fail on the first read rather than at load time.
				if (S2TWP_jfieldId == IntPtr.Zero)
					S2TWP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "S2TWP", "Lcom/renvavik/opencc/android/lib/ConversionType;");
				return global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.GetStaticObjectField (class_ref, S2TWP_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr T2HK_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/field[@name='T2HK']"
		[Register ("T2HK")]
		public static global::OpenCC.ConversionType T2hk {
			get {
				if (T2HK_jfieldId == IntPtr.Zero)
					T2HK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "T2HK", "Lcom/renvavik/opencc/android/lib/ConversionType;");
				return global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.GetStaticObjectField (class_ref, T2HK_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr T2S_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/field[@name='T2S']"
		[Register ("T2S")]
		public static global::OpenCC.ConversionType T2s {
			get {
				if (T2S_jfieldId == IntPtr.Zero)
					T2S_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "T2S", "Lcom/renvavik/opencc/android/lib/ConversionType;");
				return global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.GetStaticObjectField (class_ref, T2S_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr T2TW_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/field[@name='T2TW']"
		[Register ("T2TW")]
		public static global::OpenCC.ConversionType T2tw {
			get {
				if (T2TW_jfieldId == IntPtr.Zero)
					T2TW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "T2TW", "Lcom/renvavik/opencc/android/lib/ConversionType;");
				return global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.GetStaticObjectField (class_ref, T2TW_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr TW2S_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/field[@name='TW2S']"
		[Register ("TW2S")]
		public static global::OpenCC.ConversionType Tw2s {
			get {
				if (TW2S_jfieldId == IntPtr.Zero)
					TW2S_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TW2S", "Lcom/renvavik/opencc/android/lib/ConversionType;");
				return global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.GetStaticObjectField (class_ref, TW2S_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr TW2SP_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/field[@name='TW2SP']"
		[Register ("TW2SP")]
		public static global::OpenCC.ConversionType Tw2sp {
			get {
				// As with every getter here, a new read of the field goes through GetObject each
				// time the property is accessed; only the field ID is cached.
				if (TW2SP_jfieldId == IntPtr.Zero)
					TW2SP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TW2SP", "Lcom/renvavik/opencc/android/lib/ConversionType;");
				return global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.GetStaticObjectField (class_ref, TW2SP_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Filled by ref through JNIEnv.FindClass on the first class_ref access and reused by every
		/// getter and method in this class.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/renvavik/opencc/android/lib/ConversionType", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConversionType); }
		}

		/// <summary>
		/// Wraps an existing Java enum reference; transfer tells the base class whether this
		/// wrapper owns that reference.
		/// </summary>
		internal ConversionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_getValue;

		public string Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/method[@name='getValue' and count(parameter)=0]"
			[Register ("getValue", "()Ljava/lang/String;", "GetGetValueHandler")]
			get {
				// The getValue method ID belongs to the class, so one cached value serves every
				// instance.
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()Ljava/lang/String;");

				// Calls getValue on this object's own Handle; GetString copies the returned Java
				// string and releases its local reference through TransferLocalRef.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getValue), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/renvavik/opencc/android/lib/ConversionType;", "")]
		public static unsafe global::OpenCC.ConversionType ValueOf (string p0)
		{
			// The valueOf method ID is resolved only on the first call.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/renvavik/opencc/android/lib/ConversionType;");
			// The name becomes a Java local reference that the finally block deletes whether
			// valueOf returns or throws, for example when no constant has that name.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				var __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The returned Java constant is wrapped as a ConversionType, which takes ownership
				// of the local reference from the call.
				var __rm = global::Java.Lang.Object.GetObject<global::OpenCC.ConversionType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/renvavik/opencc/android/lib/ConversionType;", "")]
		public static unsafe global::OpenCC.ConversionType[] Values ()
		{
			// The values method ID is cached after the first call, like every other ID in this
			// class.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/renvavik/opencc/android/lib/ConversionType;");
			// GetArray copies the returned Java array into a managed ConversionType array,
			// wrapping each element and releasing the Java array's local reference. The elements
			// come in the enum's declaration order, as Java's values method returns them.
			return (global::OpenCC.ConversionType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::OpenCC.ConversionType));
		}
	}
}
