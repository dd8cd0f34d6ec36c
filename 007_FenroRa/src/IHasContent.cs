/*
 * Contract for objects that hold one string content, with a getter and a setter.
 */
namespace FenroRa
{
    public interface IHasContent
    {
        void setContent(string content);
        string getContent();
    }
}
