/*
 * Single-method contract for objects whose contents can be cleared.
 */
namespace FenroRa
{
    public interface IClearable
    {
        void clear();
    }
}
