/*
 * Contract for objects that fill themselves from an ISqlite3DataSource.
 */
namespace FenroRa.sql
{
    public interface ICanReadSqlite3DataSource
    {
        void read(ISqlite3DataSource s);
    }
}
