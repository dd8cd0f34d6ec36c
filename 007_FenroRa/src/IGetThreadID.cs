/*
 * Contract returning the identifier of the current thread as a long.
 */
namespace FenroRa
{
    public interface IGetThreadID
    {
        long getCurrentThreadID();
    }
}
