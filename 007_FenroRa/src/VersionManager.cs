/*
 * Calls updata with the stored version when it is below currentVersion, then always stores
 * currentVersion. For example, stored 3 and current 5 run updata(3) once.
 */
namespace FenroRa
{
    public abstract class VersionManager
    {
        public void checkIsUpdata(IAppSet set, int currentVersion)
        {
            int oldVersion = set.getInt(ParameterPool.CurrentVersion);
            if (oldVersion < currentVersion)
            {
                updata(oldVersion);
            }
            set.save(ParameterPool.CurrentVersion, currentVersion);
        }

        public abstract void updata(int oldVersion);
    }
}
