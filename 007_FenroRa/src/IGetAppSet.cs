/*
 * Contract that hands out the IAppSet settings store to its callers.
 */
namespace FenroRa
{
    public interface IGetAppSet
    {
        IAppSet getAppSet();
    }
}
