/*
 * Contract for a context that can give and take a Theme_Droid.
 */
namespace DroidLib
{
    public interface IThemable
    {
        void setTheme(Theme_Droid theme);
        Theme_Droid getTheme();
    }
}
