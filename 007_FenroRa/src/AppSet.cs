/*
 * A string-keyed settings store with typed reads, typed saves and plusOne. The static Instance
 * only exposes the protected appSet field, so it stays null until a subclass assigns it.
 */
namespace FenroRa
{
    public abstract class AppSet : IAppSet
    {
        protected static IAppSet appSet;

        public static IAppSet Instance => appSet;

        public abstract bool getBoolean(string Key);
      
        public abstract int getInt(string Key);
     

        public abstract string getStr(string Key);

        public abstract bool plusOne(string key);

        public abstract void save(string key, string value);

        public abstract void save(string key, int value);

        public abstract void save(string key, bool value);
    }
}
