/*
 * Gives Android implementations of the file, path, settings and error-log interfaces. The path
 * classes build file locations under the user's documents folder or under the app's external
 * "ThemeFile" directory. On the first call to getPathAndCreateIfNoExist, they copy a bundled asset
 * of the same name into place, so callers can open a database or theme file straight away.
 * AppGroupThemePath falls back to DefaultThemePath when its own file can't be used. AppSet_Droid
 * wraps a shared-preferences file, and Init must run first so that the shared appSet instance
 * exists. Most failures are passed to ErrorReporter instead of being thrown.
 */
using System;
using System.IO;
using FenroRa;

namespace DroidLib
{
    #region 文件接口
    // Android中文件系统的操作
    public class File_Droid_Imp : IFile
    {
        //批注1:拷贝文件
        public void copy(string source, string target) {
            // A file that exists on disk is copied directly; any other source is treated as the
            // name of a bundled asset.
            try {
                if(System.IO.File.Exists(source)) {
                    // File.Copy does not overwrite, so an existing target throws; the catch below
                    // reports it and the method returns normally.
                    System.IO.File.Copy(source, target);
                } else {
                    var assets = SHAssetManager.GetAssetManager();
                    using var input = assets.Open(source);

                    if(input == null) {
                        return;
                    }

                    // FileMode.Create truncates a target that already exists, so the asset
                    // contents replace it.
                    using var output = new FileStream(target, System.IO.FileMode.Create);
                    input.CopyTo(output);
                    output.Flush();
                    output.Close();
                }
            } catch(Exception ex) {
                ErrorReporter.Report(ex);
            }
        }

        /// <summary>
        /// Unlike copy, this catches nothing, so errors reach the caller.
        /// </summary>
        public void delete(string path) {
            System.IO.File.Delete(path);
        }
    }
    #endregion

    #region 文件路径
    //文件路径
    public abstract class FilesDirectoryPathBase : IFilesDirectoryPath
    {
        /// <summary>
        /// Every other member builds its paths on this directory, so subclasses decide where the
        /// files live.
        /// </summary>
        public abstract string Get();

        public FilesDirectoryPathBase() {
        }

        //批注1:删除文件
        public void deleteFile(string name) {
            string path = Path.Combine(Get(), name);
            File.Delete(path);
        }

        //批注1:获取所有的文件
        public System.Collections.Generic.List<string> getFilesName() {
            string path = Get();
            return getFilesName(path);
        }

        /// <summary>
        /// A null path gives an empty list. Only bare file names are returned, without the
        /// directory, so pass them to getPath or deleteFile to get full paths back.
        /// </summary>
        protected System.Collections.Generic.List<string> getFilesName(string path) {
            var items = new System.Collections.Generic.List<string>();

            if(path == null) {
                return items;
            }

            DirectoryInfo dir = new DirectoryInfo(path);
            FileInfo[] fi = dir.GetFiles("*.*");

            foreach (FileInfo f in fi) {
                items.Add(f.Name);
            }

            return items;
        }

        //批注1:获取文件的路径
        public string getPath(string name) {
            return Path.Combine(Get(), name);
        }
    }


    //数据库路径
    public abstract class AbstractPath : IDataBasePath
    {
        public abstract string getPathAndCreateIfNoExist();

        public abstract string getPath();

        //批注1:判断文件是否存在
        public bool IsExist() {
            // Calls the create variant, so checking existence may also copy the asset into place
            // as a side effect.
            return System.IO.File.Exists(getPathAndCreateIfNoExist());
        }
    }

    //批注1:获取用户主题的路径和验证
    public class AppGroupThemePath : IThemePath
    {
        /// <summary>
        /// Stays null until set by the one-argument constructor or by setThemeName; a null or empty
        /// value selects the default theme.
        /// </summary>
        protected string fileName;

        public AppGroupThemePath() {
        }

        //批注1:初始化文件的名字
        public AppGroupThemePath(string fileName) {
            this.fileName = fileName;
        }

        //批注1:获取主题文件的路径(不可用时使用默认主题)
        public string getPathAndCreateIfNoExist() {
            // The default theme path is returned in three cases: no name, no file on disk, or an
            // exception. User themes are never copied from assets.
            try {

                // 为空值的时候使用
                if(fileName == null || fileName.Equals("")) {
                    return new DefaultThemePath().getPathAndCreateIfNoExist();
                }


                string path = getPath();

                // 不存在的时候使用
                if(!File.Exists(path)) {
                    return new DefaultThemePath().getPathAndCreateIfNoExist();
                }

                return path;
            } catch(Exception ex) {
                ErrorReporter.Report(ex);
            }

            return new DefaultThemePath().getPathAndCreateIfNoExist();
        }

        //批注1:获取文件的路径
        public string getPath() {
            ThemeFileDirectoryPathImp files = new ThemeFileDirectoryPathImp();
            // For example, fileName "a.th" yields the ThemeFile directory joined with "a.th".
            return System.IO.Path.Combine(files.Get(), fileName);
        }

        //批注1:判断是不是文件
        public bool IsExist() {
            return System.IO.File.Exists(getPathAndCreateIfNoExist());
        }

        //批注1:保存主题文件的名字
        public void setThemeName(string name) {
            fileName = name;
        }
    }

    //批注1:获取用户主题的路径
    public class ThemeFileDirectoryPathImp : FilesDirectoryPathBase, IThemeFilesDirectoryPath
    {
        //批注1:获取用户主题的路径
        public override string Get() {
            // App-specific external storage, in a subdirectory named ThemeFile.
            var path = MainContext.Context.GetExternalFilesDir("ThemeFile").Path;
            return path;
        }
    }
    #endregion

    #region 应用设置
    // Android平台应用设置
    public class AppSet_Droid : AppSet
    {
        /// <summary>
        /// Null when the protected constructor is used, and every getter and save then fails.
        /// </summary>
        private Android.Content.ISharedPreferences plist;

        public static void Init(Android.Content.Context context) {
            // All settings live in one preferences file named "setting".
            appSet = new AppSet_Droid(context.GetSharedPreferences("setting", Android.Content.FileCreationMode.Append));
        }

        //批注1:存储应用设置参数
        private AppSet_Droid(Android.Content.ISharedPreferences plist) {
            this.plist = plist;
        }

        protected AppSet_Droid() {
        }

        public override bool getBoolean(string Key) {
            // Missing keys read as false, 0 or "" respectively.
            return plist.GetBoolean(Key, false);
        }

        public override int getInt(string Key) {
            return plist.GetInt(Key, 0);
        }

        public override string getStr(string Key) {
            String Result = plist.GetString(Key, "");
            return Result;
        }

        public override void save(string key, bool value) {
            // Each save opens its own editor and commits synchronously; the result of Commit is
            // ignored.
            Android.Content.ISharedPreferencesEditor e = plist.Edit();
            e.PutBoolean(key, value);
            e.Commit();
        }

        public override void save(string key, int value) {
            Android.Content.ISharedPreferencesEditor e = plist.Edit();
            e.PutInt(key, value);
            e.Commit();
        }

        public override void save(string key, string value) {
            Android.Content.ISharedPreferencesEditor e = plist.Edit();
            e.PutString(key, value);
            e.Commit();
        }

        public override bool plusOne(string key) {
            try {
                // A missing key reads as 0, so the first call stores 1. False means only that an
                // exception was thrown.
                save(key, getInt(key) + 1);
            } catch(Exception) {
                return false;
            }

            return true;
        }

    }
    #endregion

    //批注1:词库的路径
    public class DatabasePath : AbstractPath
    {
        //批注1:获取词库的名字
        protected virtual string getFileName() {
            return "ciku.db";
        }

        //批注1:创建文件
        public override string getPathAndCreateIfNoExist() {
            // If the copy fails, the error is reported and the bare file name is returned instead
            // of the full path.
            try {
                //批注1:获取词库的路径
                string path = getPath();

                //批注1:判断文件是否存在
                if(!File.Exists(path)) {
                    //批注1:如果文件不存在拷贝文件
                    dealFileExist(path);
                } else {
                    Console.Write("词库文件存在！");
                }

                return path;
            } catch(Exception e) {
                ErrorReporter.Report(e);
            }

            return getFileName();
        }

        //批注1:拷贝词库
        protected virtual void dealFileExist(string path) {
            //批注1:把词库文件拷贝到这个路径里
            using var input = SHAssetManager.GetAssetManager().Open(getFileName());
            //批注1:文件创建模式
            using var output = new FileStream(path, FileMode.Create);
            // The asset read has the same name as the target file, so a subclass changing
            // getFileName changes both.
            input.CopyTo(output);
            output.Flush();
            output.Close();
        }

        //批注1:获取词库文件(把词库文件放到我的根文档中心)
        public override string getPath() {
            //批注1:我的文档中心
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // For example, the base class gives the documents folder joined with "ciku.db".
            return System.IO.Path.Combine(dir, getFileName());
        }

    }

    //批注1:错误持久化类
    public class ErrorReportFlie : IErrorReportFile
    {
        /// <summary>
        /// Null if building the path failed; readToEnd then returns "".
        /// </summary>
        private string FileName;

        public ErrorReportFlie() {
            try {
                var dir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                FileName = System.IO.Path.Combine(dir, "error.txt");
            } catch(Exception) {
            }
        }

        //批注1:读取文件内容
        public string readToEnd() {
            // Any read error, including a missing file, is swallowed and shows up as an empty
            // string.
            try {
                using(StreamReader sr = new StreamReader(FileName)) {
                    String line = sr.ReadToEnd();
                    sr.Close();
                    return line;
                }
            } catch(Exception) {
            }

            return "";
        }

        //批注1:写入文件
        public void write(string content) {
            try {
                //批注1:打开目标文件
                FileStream fileStream = null;
                // FileMode.Create overwrites the file each time, so it holds only the content of
                // the last write.
                fileStream = System.IO.File.Open(FileName, FileMode.Create);

                //批注1:把错误写入目标文件
                using(StreamWriter sr = new StreamWriter(fileStream)) {
                    sr.Write(content);
                    sr.Close();
                    fileStream.Close();
                }
            } catch(Exception) {
            }
        }
    }

    //批注1:hashset.db文件拷贝的实现
    public class HashTableBasePath : DatabasePath
    {
        //批注1:获取原文件和目标文件的名字
        protected override string getFileName() {
            // Keeps the parent's copy-from-asset behaviour with a different file name.
            return "hashset.db";
        }
    }

    //批注1:统计文件的路径
    public class StatisticDatabasePath : DatabasePath
    {
        protected override string getFileName() {
            return "statistic.db";
        }
        //批注1:处理文件不存在的时候
        protected override void dealFileExist(string path) {
            //批注1:统计文件不从资源拷贝
        }
    }

    public class DefaultThemePath : IThemePath
    {
        /// <summary>
        /// Serves as both the asset name and the target file name, so setThemeName changes both
        /// what is copied and where it goes.
        /// </summary>
        protected string sqliteFilename = "theme.th";

        // Constructor
        public DefaultThemePath() {
        }

        public string getPathAndCreateIfNoExist() {
            try {
                string path = getPath();

                if(!File.Exists(path)) {
                    using var input = SHAssetManager.GetAssetManager().Open(sqliteFilename);
                    using var output = new FileStream(path, FileMode.Create);
                    input.CopyTo(output);
                    output.Flush();
                    output.Close();
                }

                return path;
            } catch(Exception e) {
                ErrorReporter.Report(e);
            }

            // On failure the bare asset name is returned instead of a full path.
            return sqliteFilename;
        }

        public string getPath() {
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            String path = Path.Combine(dir, sqliteFilename);
            return path;
        }

        public bool IsExist() {
            // May copy the default asset as a side effect before the existence check.
            return System.IO.File.Exists(getPathAndCreateIfNoExist());
        }

        public void setThemeName(string name) {
            sqliteFilename = name;
        }
    }
}
