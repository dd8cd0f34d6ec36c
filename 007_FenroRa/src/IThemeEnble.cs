/*
 * Contract that applies a theme identified by its IThemePath.
 */
namespace FenroRa
{
    public interface IThemeEnble
    {
        void setTheme(IThemePath theme);
    }
}
