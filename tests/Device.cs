/*
 * Simulates a new process on a new device for each test: NewProcess quits the main looper and
 * resets the static singletons and clipboard, then App or Ime asks Host for a fresh host. App also
 * registers an AppSet_Droid as the IAppSet singleton. Keyboard opens a keyboard host on an app's
 * data folder and cycles hide/show. Settled drains the main looper before reading the screen, and
 * Views walks every window's view tree.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using FenroRa;
using Xamarin.Forms;
using View = Android.Views.View;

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
            DroidLib.ClipBoard.GetClipData().Clear();
        }

        public static global::Host.Host Ime(string data = null)
        {
            NewProcess();
            return global::Host.Host.Ime(data);
        }

        /// <summary>统计的分钟每拨一步的方向：往回拨，一天（UTC+8）的头两分钟里往后拨，拨两步仍在今天</summary>
        public static int StatisticStep(long minute) => minute - ((minute + 480) / 1440 * 1440 - 480) >= 2 ? -1 : 1;

        /// <summary>设置服务在进程里第一次用到时建成，记下当时的设置：新进程里它是新的</summary>
        public static global::Host.Host App(string file = null)
        {
            NewProcess();
            var app = global::Host.Host.App(file);
            // Registered after the host is built, so settings are bound to this new process.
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

        /// <summary>后台线程上查出或延时之后的结果回到主 Looper，再看屏幕</summary>
        public static string Settled(global::Host.Host host)
        {
            Looper.MainLooper.RunUntilIdle(1000);
            return host.Screen();
        }

        /// <summary>各窗口里的全部视图</summary>
        public static IEnumerable<View> Views() => WindowManager.Instance.Windows.SelectMany(Tree);

        static IEnumerable<View> Tree(View view) =>
            view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Tree(group.GetChildAt(i))).Prepend(view) : new[] { view };
    }
}
