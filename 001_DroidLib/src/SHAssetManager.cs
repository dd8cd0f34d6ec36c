/*
 * Holds one process-wide AssetManager in a static field. Init must run before GetAssetManager,
 * which returns null until then.
 */
using Android.Content.Res;

namespace DroidLib
{
    public class SHAssetManager
    {
        static AssetManager assetManager;

        public SHAssetManager()
        {
        }

        public static void Init(AssetManager assetManager)
        {
            SHAssetManager.assetManager = assetManager;
        }

        public static AssetManager GetAssetManager()
        {
            return assetManager;
        }
    }
}
