/*
 * Contract for screen orientation and for screen width and height as integers.
 */
namespace FenroRa
{
    public interface IDeviceInfo
    {
        /// <summary>
        /// 当前屏幕是否竖屏
        /// </summary>
        /// <returns></returns>
        bool isProtrait();
        int getScreenWidth();
        int getScreenHeight();
    }
}
