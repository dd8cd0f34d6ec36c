using Android.OS;
using FenroRa;
using Xamarin.Forms;

namespace Tests
{
    /// <summary>
    /// 每个测试是一台新设备上新起的进程：主 Looper 里排着的消息作废，进程里的单例（键盘核心、键位、输入统计、设置服务）从头开始。
    /// 同一台设备上应用与键盘同在一个进程，Keyboard 在应用的数据文件夹上启动键盘
    /// </summary>
    static class Device
    {
        static void NewProcess()
        {
            Looper.MainLooper.Quit();
            CrossIMECoreHandler.Instance = null;
            CrossIMECoreHandler.initCoreHandler = null;
            KeyFactory.Instance = new KeyFactory();
            InputStatistician.Instance = null;
        }

        public static global::Host.Host Ime()
        {
            NewProcess();
            return global::Host.Host.Ime();
        }

        /// <summary>设置服务在进程里第一次用到时建成，记下当时的设置：新进程里它是新的</summary>
        public static global::Host.Host App(string file = null)
        {
            NewProcess();
            var app = global::Host.Host.App(file);
            DependencyService.RegisterSingleton<IAppSet>(new version4.Droid.AppSet_Droid());
            return app;
        }

        /// <summary>在应用的数据文件夹上打开键盘：核心已在进程里时先收起再显示，如同用户从设置应用切回来</summary>
        public static global::Host.Host Keyboard(global::Host.Host app)
        {
            var ime = global::Host.Host.Ime(app.DataFolder);
            ime.Run("hide");
            ime.Run("show");
            return ime;
        }
    }
}
