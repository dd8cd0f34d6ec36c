/*
 * Cursor-style row source: typed reads by column index, and moveToNext to advance to the next row.
 */
namespace FenroRa.sql
{
    public interface ISqlite3DataSource
    {
        string getString(int index);
        int getInt(int index);
        long getLong(int index);
        double getDouble(int index);
        bool moveToNext();
    }
}
