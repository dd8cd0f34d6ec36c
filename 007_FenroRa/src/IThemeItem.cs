using SQLite;
using System.Threading.Tasks;

namespace FenroRa
{
    /// <summary>
    /// 与数据库进行交互的类
    /// </summary>
    public interface IThemeItem
    {
        /// <summary>
        /// 标识名
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 中文名
        /// </summary>
        string ChineseName { get; }

        /// <summary>
        /// 从数据库读出
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        Task<object> getItemFromBase(SQLiteConnection conn);

        /// <summary>
        /// 向数据库写入
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="data"></param>
        void addItemToBase(SQLiteConnection conn, object data);
    }
}
