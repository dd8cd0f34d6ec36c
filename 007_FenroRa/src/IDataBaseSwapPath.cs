/*
 * Contract returning a single path string for the swap database.
 */
namespace FenroRa
{
    public interface IDataBaseSwapPath
    {
            string getPath();
    }
}
