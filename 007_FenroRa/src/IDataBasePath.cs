namespace FenroRa
{
    public interface IDataBasePath
    {
        string getPath();
        /// <summary>
        /// 获取路径的时候，如果文件不存在，将文件进行拷贝
        /// 将数据库文件拷贝到同一目录
        /// 返回该目录的路径
        /// </summary>
        /// <returns></returns>
        string getPathAndCreateIfNoExist();

        bool IsExist();
    }
}
