/*
 * Contract to update, delete or insert a single WordStructure.
 */
namespace FenroRa
{
    public interface IWordOperate
    {
        void update(WordStructure word);
        void delete(WordStructure word);
        void insert(WordStructure word);
    }
}
