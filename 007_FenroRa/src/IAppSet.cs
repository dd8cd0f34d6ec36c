/*
 * Key-value settings store: each save overload writes a string, int or bool under a key, which is
 * read back through the matching getter.
 */
namespace FenroRa
{
    public interface IAppSet
    {
        void save(string key, string value);
        string getStr(string Key);

        void save(string key, int value);
        int getInt(string Key);

        void save(string key,bool value);
        bool getBoolean(string Key);

        /// <summary>
        /// 可以认为是一个键值+=分享给的值的行为
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        bool plusOne(string key);
    }
}
