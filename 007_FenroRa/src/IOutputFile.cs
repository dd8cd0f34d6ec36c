/*
 * Contract that writes its output to the file at the given path.
 */
namespace FenroRa
{
    public interface IOutputFile
    {
        void output(string path);
    }
}
