/*
 * Extends the directory contract with reading one file's lines into a string array.
 */
namespace FenroRa
{
    public interface IImportFilesDirectoryPath : IFilesDirectoryPath
    {
        string[] readAllLine(string path);
    }
}
