/*
 * Managed proxy for a Java build-configuration class. It mirrors that class's build fields as C#
 * constants and lets managed code create or wrap instances of it. The Java class reference is
 * resolved lazily through class_ref, and both the threshold members and the constructor reuse it.
 */
using System;
using Android.Runtime;

namespace OpenCC
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register("com/renvavik/opencc/android/lib/BuildConfig", DoNotGenerateAcw = true)]
	public sealed class BuildConfig : global::Java.Lang.Object
	{

		/// <summary>
		/// Passed by ref to JNIEnv.FindClass, which stores the found class reference here so later
		/// reads of class_ref reuse it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/renvavik/opencc/android/lib/BuildConfig", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BuildConfig); }
		}

		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early if the base constructor already left a handle, so a second Java
			// instance is never created for this object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a managed subclass, the Java peer is created from the runtime type with the
				// no-argument "()V" signature instead of from this class's cached constructor ID.
				if (GetType () != typeof (BuildConfig)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// The constructor method ID is fetched from JNI only on the first construction and
				// kept in id_ctor for every later one.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}
		
		[Register ("APPLICATION_ID")]
		public const global::System.String ApplicationId = (global::System.String) "com.renvavik.opencc.android.lib";
		
		[Register ("BUILD_TYPE")]
		public const global::System.String BuildType = (global::System.String) "release";
		
		[Register ("DEBUG")]
		public const global::System.Boolean Debug = (global::System.Boolean) false;
		
		[Register ("FLAVOR")]
		public const global::System.String Flavor = (global::System.String) "";
		
		[Register ("VERSION_CODE")]
		public const global::System.Int32 VersionCode = (global::System.Int32) (-1);
		
		[Register ("VERSION_NAME")]
		public const global::System.String VersionName = (global::System.String) "";
	}
}
