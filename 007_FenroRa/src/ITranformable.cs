/*
 * Contract that turns one text line into a WordStructure, as the import process uses.
 */
namespace FenroRa
{
    public interface ITranformable
    {
        WordStructure tranform(string line);
    }
}
