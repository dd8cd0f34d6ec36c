/*
 * Shared-code IFile implementation that forwards copy and delete to one File_Droid_Imp instance
 * created with the object.
 */
using Android.Content;
using Android.OS;
using Android.Webkit;
using DroidLib;
using Java.IO;
using Org.Apache.Http.Protocol;
using FenroRa;
using Android.Net;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.File_Droid))]
namespace version4.Droid
{
    public class File_Droid : IFile
    {
        private File_Droid_Imp imp = new File_Droid_Imp();
        public File_Droid()
        {
        }

        public void copy(string source, string target)
        {
            imp.copy(source, target);
        }

        public void delete(string path)
        {
            imp.delete(path);
        }
    }
}
