// 设置页向 DependencyService 要的平台服务的测试实现（设备上由 002 的 *_Droid 提供）：
// 设置存于内存，数据库、主题和文件空间都在每个测试自己的临时目录。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenroRa;
using SQLite;
using Xamarin.Forms;

namespace Tests
{
    static class CyroLixTestServices
    {
        public static string Dir;

        /// <summary>
        /// 换一个新的临时目录，重新注册各服务
        /// </summary>
        public static void Register()
        {
            Dir = Directory.CreateTempSubdirectory("cyrolix").FullName;
            DependencyService.RegisterSingleton<IAppSet>(new TestAppSet());
            DependencyService.RegisterSingleton<IGetVersion>(new TestVersion());
            DependencyService.RegisterSingleton<IErrorReportFile>(new TestErrorReportFile());
            DependencyService.RegisterSingleton<IDataBasePath>(new TestDataBasePath());
            DependencyService.Register<IThemePath, TestThemePath>();
            DependencyService.RegisterSingleton<IImportFilesDirectoryPath>(new TestFilesDirectory("import"));
            DependencyService.RegisterSingleton<IThemeFilesDirectoryPath>(new TestFilesDirectory("theme"));
        }
    }

    class TestAppSet : IAppSet
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void save(string key, string value) => values[key] = value;
        public void save(string key, int value) => values[key] = value;
        public void save(string key, bool value) => values[key] = value;
        public string getStr(string Key) => values.TryGetValue(Key, out var v) ? v as string : null;
        public int getInt(string Key) => values.TryGetValue(Key, out var v) ? (int)v : 0;
        public bool getBoolean(string Key) => values.TryGetValue(Key, out var v) && (bool)v;
        public bool plusOne(string key)
        {
            save(key, getInt(key) + 1);
            return true;
        }
    }

    class TestVersion : IGetVersion
    {
        public string getVersion() => "测试版本";
    }

    class TestErrorReportFile : IErrorReportFile
    {
        string content = "";
        public string readToEnd() => content;
        public void write(string content) => this.content += content + "\n";
    }

    class TestDataBasePath : IDataBasePath
    {
        public string getPath() => Path.Combine(CyroLixTestServices.Dir, "ciku.db");
        public string getPathAndCreateIfNoExist() => getPath();
        public bool IsExist() => File.Exists(getPath());
    }

    /// <summary>
    /// 主题文件：不存在时建一个空白主题（颜色表和图片表）
    /// </summary>
    class TestThemePath : IThemePath
    {
        string name = "theme.th";
        public void setThemeName(string name) => this.name = name;
        public string getPath() => Path.Combine(CyroLixTestServices.Dir, name);
        public bool IsExist() => File.Exists(getPath());
        public string getPathAndCreateIfNoExist()
        {
            using (var conn = new SQLiteConnection(getPath()))
            {
                conn.Execute("create table if not exists newStyle(name text, color int)");
                conn.Execute("create table if not exists picture(key text, content blob)");
            }
            return getPath();
        }
    }

    class TestFilesDirectory : IImportFilesDirectoryPath, IThemeFilesDirectoryPath
    {
        readonly string dir;
        public TestFilesDirectory(string name) => dir = Directory.CreateDirectory(Path.Combine(CyroLixTestServices.Dir, name)).FullName;
        public string Get() => dir;
        public void deleteFile(string name) => File.Delete(getPath(name));
        public List<string> getFilesName() => Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToList();
        public string getPath(string name) => Path.Combine(dir, name);
        public string[] readAllLine(string path) => File.ReadAllLines(path);
    }
}
