/*
 * Callback contract; implementations react through OnBeRemoved when their view is removed.
 */
namespace FenroRa
{
    public interface IOnViewBeRemoved
    {
        void OnBeRemoved();
    }
}
