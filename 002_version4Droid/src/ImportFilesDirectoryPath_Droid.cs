/*
 * Gives the shared code the import-files directory and line reading by delegating to DroidLib
 * ImportFilesDirectoryPath, whose Get the input service also calls at startup.
 */
using DroidLib;
using FenroRa;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.ImportFilesDirectoryPath_Droid))]
namespace version4.Droid
{
    public class ImportFilesDirectoryPath_Droid : FilesDirectoryPathBase, IImportFilesDirectoryPath
    {
        private ImportFilesDirectoryPath d = new ImportFilesDirectoryPath();
        public ImportFilesDirectoryPath_Droid()
        {
        }

        public override string Get()
        {
            return d.Get();
        }

        public string[] readAllLine(string path)
        {
            return d.readAllLine(path);
        }
    }
}
