namespace FenroRa
{
    /// <summary>
    /// A content table's data layer: what a stored entry uses to delete or update itself.
    /// </summary>
    public interface ISQLLayer
    {
        void update(WordStructure word);
        void delete(WordStructure word);
    }
}
