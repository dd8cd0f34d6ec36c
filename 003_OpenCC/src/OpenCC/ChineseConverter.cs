/*
 * Managed binding for a Java class whose two static methods are exposed here. Convert turns a
 * string into a new string under a given ConversionType, and ClearDictDataFolder clears a
 * dictionary data folder; both take an Android Context. Each call fetches its JNI method ID once,
 * caches it in a static field, packs the arguments into a stack-allocated JValue array and invokes
 * the static Java method on class_ref. Convert turns the input into a Java local reference,
 * deletes it in a finally block whether the call returns or throws, and copies the returned Java
 * string back into a managed string.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace OpenCC
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ChineseConverter']"
    [global::Android.Runtime.Register("com/renvavik/opencc/android/lib/ChineseConverter", DoNotGenerateAcw = true)]
    public class ChineseConverter : global::Java.Lang.Object
    {

        internal static IntPtr java_class_handle;
        /// <summary>
        /// JNIEnv.FindClass fills java_class_handle by ref, so ThresholdClass and each static call
        /// share one resolved class reference.
        /// </summary>
        internal static IntPtr class_ref => JNIEnv.FindClass("com/renvavik/opencc/android/lib/ChineseConverter",
            ref java_class_handle);

        protected override IntPtr ThresholdClass => class_ref;

        protected override global::System.Type ThresholdType => typeof(ChineseConverter);

        /// <summary>
        /// Wraps an existing Java object; transfer tells the base class whether this wrapper takes
        /// ownership of the passed reference.
        /// </summary>
        protected ChineseConverter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        static IntPtr id_ctor;

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ChineseConverter']/constructor[@name='ChineseConverter' and count(parameter)=0]"
        [Register(".ctor", "()V", "")]
        public ChineseConverter() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a handle is already present, so the object never gets two Java
            // peers.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                // A managed subclass builds its Java peer from its own runtime type, bypassing the
                // id_ctor cached for this class.
                if (GetType() != typeof(ChineseConverter))
                {
                    SetHandle(
                        JNIEnv.StartCreateInstance(GetType(), "()V"),
                        JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance(Handle, "()V");
                    return;
                }

                // The constructor ID is looked up only on the first direct construction of this
                // exact type.
                if (id_ctor == IntPtr.Zero)
                    id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
                SetHandle(
                    JNIEnv.StartCreateInstance(class_ref, id_ctor),
                    JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor);
            }
            finally
            {
            }
        }

        static IntPtr id_clearDictDataFolder_Landroid_content_Context_;

        // Metadata.xml XPath method reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ChineseConverter']/method[@name='clearDictDataFolder' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register("clearDictDataFolder", "(Landroid/content/Context;)V", "")]
        public static unsafe void ClearDictDataFolder(global::Android.Content.Context p0)
        {
            // The static method ID is resolved on the first call only; later calls reuse the
            // cached value.
            if (id_clearDictDataFolder_Landroid_content_Context_ == IntPtr.Zero)
                id_clearDictDataFolder_Landroid_content_Context_ = JNIEnv.GetStaticMethodID(class_ref,
                    "clearDictDataFolder", "(Landroid/content/Context;)V");
            var __args = stackalloc global::Android.Runtime.JValue[1];
            __args[0] = new JValue(p0);
            JNIEnv.CallStaticVoidMethod(class_ref, id_clearDictDataFolder_Landroid_content_Context_, __args);
        }

        static IntPtr id_convert_Ljava_lang_String_Lcom_renvavik_opencc_android_lib_ConversionType_Landroid_content_Context_;

        // Metadata.xml XPath method reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ChineseConverter']/method[@name='convert' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.renvavik.opencc.android.lib.ConversionType'] and parameter[3][@type='android.content.Context']]"
        [Register("convert", "(Ljava/lang/String;Lcom/renvavik/opencc/android/lib/ConversionType;Landroid/content/Context;)Ljava/lang/String;", "")]
        public static unsafe string Convert(string p0, global::OpenCC.ConversionType p1, global::Android.Content.Context p2)
        {
            if (id_convert_Ljava_lang_String_Lcom_renvavik_opencc_android_lib_ConversionType_Landroid_content_Context_ ==
                IntPtr.Zero)
                id_convert_Ljava_lang_String_Lcom_renvavik_opencc_android_lib_ConversionType_Landroid_content_Context_ =
                    JNIEnv.GetStaticMethodID(class_ref, "convert",
                        "(Ljava/lang/String;Lcom/renvavik/opencc/android/lib/ConversionType;Landroid/content/Context;)Ljava/lang/String;");
            // The managed string becomes a new Java local reference. The finally block must delete
            // it, or each call would leave one more local reference behind.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                var __args = stackalloc global::Android.Runtime.JValue[3];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                // TransferLocalRef lets GetString take over the returned Java string's local
                // reference and release it after copying the text into a managed string.
                var __rm = JNIEnv.GetString(
                    JNIEnv.CallStaticObjectMethod(class_ref,
                        id_convert_Ljava_lang_String_Lcom_renvavik_opencc_android_lib_ConversionType_Landroid_content_Context_,
                        __args), JniHandleOwnership.TransferLocalRef);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }
    }
}
