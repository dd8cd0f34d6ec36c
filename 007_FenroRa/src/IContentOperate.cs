/*
 * Contract to insert a text entry and to delete one by its string.
 */
namespace FenroRa
{
    public interface IContentOperate
    {
        void insert(string text);
        void delete(string word);
    }
}
