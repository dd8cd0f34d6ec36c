using DroidLib;
using FenroRa;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.AppSet_Droid))]
namespace version4.Droid
{
    /// <summary>
    /// Android implementation of IAppSet that forwards every read and write to the shared
    /// FenroRa.AppSet instance, so values written here and by the shared library are the same
    /// store.
    /// </summary>
    public class AppSet_Droid : IAppSet
    {


        /// <summary>
        /// Captured once when the object is built; every call goes through this single instance.
        /// </summary>
        IAppSet set= FenroRa.AppSet.Instance;
        public AppSet_Droid()
        {
        }

        public bool getBoolean(string Key)
        {
            return set.getBoolean(Key);
        }

        public int getInt(string Key)
        {
            return set.getInt(Key);
        }

        public string getStr(string Key)
        {
            return set.getStr(Key);
        }

        public bool plusOne(string key)
        {
            return set.plusOne(key);
        }

        public void save(string key, bool value)
        {
            set.save(key, value);
        }

        public void save(string key, int value)
        {
            set.save(key, value);
        }

        public void save(string key, string value)
        {
            set.save(key, value);
        }
    }
}
