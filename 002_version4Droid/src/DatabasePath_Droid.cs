/*
 * Dependency-service wrapper that passes path lookup, create-if-missing and existence checks
 * unchanged to one DroidLib DatabasePath created with the object.
 */
using DroidLib;
using FenroRa;


[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.DatabasePath_Droid))]
namespace version4.Droid
{
    public class DatabasePath_Droid: IDataBasePath
    {

        private IDataBasePath imp;
        public DatabasePath_Droid()
        {
            imp = new DatabasePath();
        }

        public string getPath()
        {
            return imp.getPath();
        }

        public string getPathAndCreateIfNoExist()
        {
            return imp.getPathAndCreateIfNoExist();
        }
        public bool IsExist()
        {
            return imp.IsExist();
        }
    }
}
