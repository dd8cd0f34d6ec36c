/*
 * Supplies the import swap database path by returning DroidLib DatabasePath.getPath, the same path
 * DatabasePath_Droid reports.
 */
using DroidLib;
using FenroRa;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.DatabaseImportSwapPath_Droid))]
namespace version4.Droid
{
    public class DatabaseImportSwapPath_Droid : IDataBaseSwapPath
    {
        private DatabasePath database = new DatabasePath();
        public DatabaseImportSwapPath_Droid()
        {
        }

        public string getPath()
        {
            return database.getPath();
        }
    }
}
