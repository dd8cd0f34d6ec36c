/*
 * Contract to read an error report file whole or to write content to it.
 */
namespace FenroRa
{
    public interface IErrorReportFile
    {
        string readToEnd();

        void write(string content);
    }
}
