/*
 * Database-path contract extended with choosing which theme name the path refers to.
 */
namespace FenroRa
{
    public interface IThemePath : IDataBasePath
    {
        void setThemeName(string name);
    }
}
