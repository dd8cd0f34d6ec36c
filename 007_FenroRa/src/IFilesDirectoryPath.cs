/*
 * Contract for a directory: its path, its file names, per-name paths and file deletion.
 */
using System.Collections.Generic;

namespace FenroRa
{
    public interface IFilesDirectoryPath
    {
        string Get();
        void deleteFile(string name);

        List<string> getFilesName();

        string getPath(string name);
    }
}
