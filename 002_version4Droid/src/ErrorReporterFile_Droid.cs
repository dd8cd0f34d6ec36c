/*
 * Passes reads and writes of the error report file straight to DroidLib ErrorReportFlie, the type
 * the input service also gives ErrorReporter.Init.
 */
using DroidLib;
using FenroRa;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.ErrorReporterFile_Droid))]
namespace version4.Droid
{
    public class ErrorReporterFile_Droid : IErrorReportFile
    {
        private ErrorReportFlie imp;
        public ErrorReporterFile_Droid()
        {
            imp = new ErrorReportFlie();
        }

        public string readToEnd()
        {
            return imp.readToEnd();
        }

        public void write(string content)
        {
            imp.write(content);
        }
    }
}
