/*
 * Registers one Java package with the interop type manager and supplies a lookup that maps Java
 * class names in that package to managed types. RegisterPackages hands TypeManager the package
 * path paired with its lookup delegate. On its first call the delegate builds its table of
 * "java/name:Managed.Name" entries. It then passes that table and the requested name to Lookup,
 * which finds the managed type name through TypeManager.LookupTypeMapping and loads it with
 * Type.GetType.
 */
using System;
using Java.Interop;

namespace Java.Interop {
	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			global::Java.Interop.TypeManager.RegisterPackages (
					new string[]{ "com/renvavik/opencc/android/lib" },
					new global::System.Converter<string, global::System.Type> [] {// XPath "//package[@name='com.renvavik.opencc.android.lib']"
						lookup_com_renvavik_opencc_android_lib_package
					}
			);
		}

		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			string t = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java name with no entry in the table yields null without calling Type.GetType.
			return t == null ? null : global::System.Type.GetType (t);
		}

		// XPath "/api/package[@name='com.renvavik.opencc.android.lib']"
		static string[] package_com_renvavik_opencc_android_lib_mappings;
		static global::System.Type lookup_com_renvavik_opencc_android_lib_package (string klass)
		{
			if (package_com_renvavik_opencc_android_lib_mappings == null) {
				package_com_renvavik_opencc_android_lib_mappings = new string[]{
					// XPath "/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='BuildConfig']"
					"com/renvavik/opencc/android/lib/BuildConfig:OpenCC.BuildConfig",
					// XPath "/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ChineseConverter']"
					"com/renvavik/opencc/android/lib/ChineseConverter:OpenCC.ChineseConverter",
					// XPath "/api/package[@name='com.renvavik.opencc.android.lib']/class[@name='ConversionType']"
					"com/renvavik/opencc/android/lib/ConversionType:OpenCC.ConversionType",
				};
			}
			return Lookup (package_com_renvavik_opencc_android_lib_mappings, klass);
		}
		
	}
}
