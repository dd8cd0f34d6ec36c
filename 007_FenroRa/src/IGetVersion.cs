/*
 * Contract returning a version string to callers that need to display it.
 */
namespace FenroRa
{
    public interface IGetVersion
    {
        string getVersion();
    }
}
