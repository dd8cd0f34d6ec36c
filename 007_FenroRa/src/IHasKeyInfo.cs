/*
 * Contract for objects that hold an IKeyInfo, which can be read and replaced.
 */
namespace FenroRa
{
    public interface IHasKeyInfo
    {
        IKeyInfo getIKeyInfo();
        void setIKeyInfo(IKeyInfo info);
    }
}
