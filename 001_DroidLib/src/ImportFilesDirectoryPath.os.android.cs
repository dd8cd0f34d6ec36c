/*
 * Supplies the import-file folder as the app-specific external files directory named ImportFile,
 * and reads a file there line by line.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;
using System.IO;
using FenroRa;

namespace DroidLib
{
    public class ImportFilesDirectoryPath : FilesDirectoryPathBase, IImportFilesDirectoryPath, IFilesDirectoryPath
    {
        public ImportFilesDirectoryPath()
        {
        }

        public override string Get()
        {
            // GetExternalFilesDir returns null when external storage is unavailable, and reading
            // Path would then throw.
            string result = MainContext.Context.GetExternalFilesDir("ImportFile").Path;
            return result;
        }

        public string[] readAllLine(string path)
        {
            return File.ReadAllLines(path);
        }
    }
}
