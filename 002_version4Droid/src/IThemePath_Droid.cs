/*
 * Dependency-service wrapper that passes theme path lookups, directory creation, existence checks
 * and setThemeName to one AppGroupThemePath instance held for the object's lifetime.
 */
using DroidLib;
using FenroRa;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.IThemePath_Droid))]
namespace version4.Droid
{
    public class IThemePath_Droid: IThemePath
    {
        private AppGroupThemePath imp = new AppGroupThemePath();
        public IThemePath_Droid()
        {
        }

        public string getPathAndCreateIfNoExist()
        {
            return imp.getPathAndCreateIfNoExist();
        }

        public string getPath()
        {
            return imp.getPath();
        }

        public bool IsExist()
        {
            return imp.IsExist();
        }

        public void setThemeName(string name)
        {
            imp.setThemeName(name);
        }
    }
}
