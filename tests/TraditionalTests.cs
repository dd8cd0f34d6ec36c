/*
 * Checks traditional-character output through the host. `ToggleTraditional` flips the switch on
 * the settings board, and `TypeTouFa` swipes two syllables and polls for the candidate line. The
 * test turns the switch on and commits, then turns it off and commits, and checks that both forms
 * end up in the editor.
 */
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>繁体输出（K15）：键盘经 003 的绑定、替身的 JNI 与 Debian 的 OpenCC 转换候选词</summary>
    public class TraditionalTests
    {
        /// <summary>
        /// 在设置板上拨动“使用繁体”，回到中文键盘。设置板滚到底时“动画效果”的开关也在屏幕上，
        /// 而主机按开关上的文字点第一个，所以两个都拨；返回拨完后的设置板
        /// </summary>
        static string ToggleTraditional(global::Host.Host host, string state)
        {
            foreach (var command in new[] { "tap logo", "drag 字体大小 up", "drag 键盘下边界 up", "drag 动画效果 up", "drag 查看输入统计数据 up", "tap " + state })
                host.Run(command);
            // The second tap on the same state text hits the switch left in that state, and its
            // printout shows the result.
            var setBoard = host.Run("tap " + state);
            host.Run("tap chinese");
            return setBoard;
        }

        /// <summary>滑出 tou fa，返回候选一行（第一次转换时 OpenCC 在后台线程载入词典，可能超过一次空闲的等待）</summary>
        static string TypeTouFa(global::Host.Host host)
        {
            host.Run("swipe T O U");
            host.Run("swipe F A");
            string candidates = null;
            // The timeout result is ignored. If no candidate line appears within five seconds,
            // null is returned and the caller's assertion fails.
            SpinWait.SpinUntil(() => (candidates = host.Run("screen").Split('\n').FirstOrDefault(l => l.StartsWith("candidates: "))) != null, 5000);
            return candidates;
        }

        [Fact]
        public void TraditionalSwitchShowsAndCommitsOpenCCForms()
        {
            var host = Device.Ime();

            Assert.Contains("使用繁体  (on)", ToggleTraditional(host, "(off)"));
            Assert.Equal("candidates: 頭髮  頭  down", TypeTouFa(host));
            host.Run("tap 頭髮");

            Assert.Contains("使用繁体  (off)", ToggleTraditional(host, "(on)"));
            Assert.Equal("candidates: 头发  头  down", TypeTouFa(host));
            host.Run("tap 头发");
            // Turning the switch off leaves text that was already committed in traditional form
            // unchanged.
            Assert.Equal("頭髮头发|", host.Run("editor"));
        }
    }
}
