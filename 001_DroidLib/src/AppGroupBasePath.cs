/*
 * Resolves where the word database file lives by joining its fixed file name to the user's
 * documents folder. getPathAndCreateIfNoExist returns that same path and creates nothing.
 */
using System;
using System.IO;
using FenroRa;
using OpenCC;
using Android.Content;
using Environment = System.Environment;


namespace DroidLib
{
    public class AppGroupBasePath : AbstractPath
    {
        /// <summary>
        /// File name that getPath joins to the documents folder.
        /// </summary>
        protected const string sqliteFilename = "ciku1.db";

        public override string getPath()
        {
            string ApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string dbPath = System.IO.Path.Combine(ApplicationData, sqliteFilename);
            return dbPath;
        }

        public override string getPathAndCreateIfNoExist()
        {
            return getPath();
        }
    }
}
