/*
 * Contract for a stored content row: id, text, Fre value and read-only table name.
 */
namespace FenroRa
{
    public interface IContentInfomarion
    {
        int Id { get; set; }

        string Str { get; set; }

        int Fre { get; set; }

        string TableName { get; }
    }
}
