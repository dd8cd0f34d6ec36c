/*
 * Static logger that stamps each message with the local time in the "s" sortable format and writes
 * it to the file passed to Init. Reports made before Init, or with a null file, are dropped.
 */
using System;

/**
 * 错误报告器
 */
namespace FenroRa
{
    public class ErrorReporter
    {
        private static IErrorReportFile file;
        /**
         * 
         * @param file 用哪个文件来记录错误日志
         */
        public static void Init(IErrorReportFile file)
        {
            ErrorReporter.file = file;
        }

        /**
         * @param e 要记录的异常信息
         */
        public static void Report(Exception e)
        {
            // Joins the message, the source and the full exception text, each on its own line.
            Report(e.Message + "\n" + e.Source + "\n" + e.ToString());
        }

        /**
         * @param e 要记录的异常信息
         */
        public static void Report(string e)
        {
            string str = DateTime.Now.ToString("s") + "\n" +
                    e;
            if (file != null)
            {
                file.write(str);
            }
        }
    }
}
