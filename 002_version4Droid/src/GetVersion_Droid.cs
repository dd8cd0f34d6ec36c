/*
 * Builds a display version string from the app package's VersionName, prefixed with 河图 and a
 * space.
 */
using System;
using FenroRa;
using Android.Content.PM;


[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.GetVersion_Droid))]
namespace version4.Droid
{
    public class GetVersion_Droid : IGetVersion
    {
        public GetVersion_Droid()
        {
        }

        public string getVersion()
        {
          
            PackageManager manager = MainActivity.Instance.PackageManager;
            // Flags 0 asks for the basic package info only, which already includes VersionName.
            PackageInfo info  = manager.GetPackageInfo(MainActivity.Instance.PackageName, 0);
            String version = info.VersionName;
            return "河图 " + version;
        }
    }
}
