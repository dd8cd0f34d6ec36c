/*
 * Contract to copy a file from source to target or to delete one by path.
 */
namespace FenroRa
{
    public interface IFile
    {
        void copy(string source, string target);
        void delete(string path);
    }
}
