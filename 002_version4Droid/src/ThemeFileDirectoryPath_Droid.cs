/*
 * Supplies the theme files directory by returning ThemeFileDirectoryPathImp.Get, the same DroidLib
 * type the input service calls at startup.
 */
using DroidLib;
using FenroRa;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.ThemeFileDirectoryPath_Droid))]
namespace version4.Droid
{
    public class ThemeFileDirectoryPath_Droid : FilesDirectoryPathBase, IThemeFilesDirectoryPath
    {
       private ThemeFileDirectoryPathImp imp = new ThemeFileDirectoryPathImp();
        public ThemeFileDirectoryPath_Droid()
        {
        }

        public override string Get()
        {
            return imp.Get();
        }
    }
}
