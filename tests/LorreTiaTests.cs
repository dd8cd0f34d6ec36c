/*
 * Runs the engine's `CoreHandler` directly on the shipped dictionaries, without views. The
 * constructor copies the databases into a new temporary directory, starts the static libraries on
 * them, and resets the `CrossIMECoreHandler` singleton. It then wires the singleton to a
 * `LorreTiaTestPlatform`. `Swipe` feeds keys one by one and ends the input, and `Choose` picks a
 * shown candidate. Assertions read what the platform recorded, and `Dispose` clears the singleton
 * and requires that no errors were reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BraraNo2Gram;
using FenroRa;
using LorreTia;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 输入引擎在随应用发布的词库上：按键如同滑动键盘那样交给CoreHandler，平台一方记下显示和上屏的内容。
    /// 每个测试用一份新的数据库副本。
    /// </summary>
    public class LorreTiaTests : IDisposable
    {
        readonly LorreTiaTestPlatform platform = new LorreTiaTestPlatform();
        readonly CoreHandler core;
        /// <summary>
        /// All keys flattened from the matrix; `Swipe` finds them by label, and `First` throws on a
        /// label no key has.
        /// </summary>
        static readonly IKeyInfo[] keys = KeyFactory.Instance.KeyMatrix.SelectMany(row => row).ToArray();

        public LorreTiaTests()
        {
            // 设备上主线程的Looper即是同步上下文，SHTaskFactory首次使用时需要它
            if (SynchronizationContext.Current == null)
            {
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            }
            var dir = Directory.CreateTempSubdirectory("lorretia").FullName;
            BraraNoConnetionFactory.Init(new AssetDataBasePath(dir, "ciku.db"));
            ErrorReporter.Init(platform);
            InputStatistician.Init(new AssetDataBasePath(dir, "statistic.db"));
            ProbabilityLib.Init(new BraraNoConnetionImp(new AssetDataBasePath(dir, "hashset.db")));
            SHTaskFactory.initShThread(platform);
            BlurPinYins.setBlurPinYinPairs(BlurPinYins.WITHOUT_BLUR_RULE);
            // The order matters: the singleton is cleared and its factory set before `Instance` is
            // read, so this test gets a new core rather than the previous test's.
            CrossIMECoreHandler.Instance = null;
            CrossIMECoreHandler.initCoreHandler = () => new CoreHandler();
            core = (CoreHandler)CrossIMECoreHandler.Instance;
            core.PlatformCoreHandler = platform;
            // The platform's function board empties `Words` and `PinyinInfo`, so each test starts
            // with neither.
            core.showFunctionBoard();
        }

        public void Dispose()
        {
            CrossIMECoreHandler.Instance = null;
            Assert.Empty(platform.Errors);
        }

        /// <summary>一次滑动：手指依次经过这些键，然后抬起</summary>
        void Swipe(string labels)
        {
            foreach (var label in labels)
            {
                core.input(new TestKey(keys.First(k => k.getKeyInfo() == label.ToString())));
            }
            core.endChineseInput();
        }

        void Choose(string shown) => platform.Words.First(w => w.getShowWord() == shown).inputBy(core);

        [Fact]
        public void SwipesSpellInitialsAndFinals()
        {
            // 声母键向下滑到第二行加h，滑过第三行的键为n、第四行为g，只滑韵母时声母未知
            var spelled = new[] { "zyohb", "spi", "yah", "yahb", "ai", "er", "guo", "ni" }.Select(labels =>
            {
                // Clearing before each swipe keeps the codes apart, so "spi" reads alone as "shi".
                core.clearInputContent();
                Swipe(labels);
                return platform.Pinyin;
            });
            Assert.Equal(new[] { "zhong", "shi", "yan", "yang", "ai", "er", "guo", "ni" }, spelled);
        }

        [Fact]
        public void IncompletePinyinMatchesZeroInitialsAndInitialsOnly_AndLearnsTheChoice()
        {
            Swipe("ai");
            Assert.Equal("爱", platform.Shown[0]);
            core.clearInputContent();
            // Two separate one-letter swipes give two initials, which together match 你好.
            Swipe("n");
            Swipe("h");
            Assert.Equal("你好", platform.Shown[0]);
            core.clearInputContent();

            // 只打声母时选了第二个词，下次同样的声母它排第一
            Swipe("zy");
            Swipe("y");
            var second = platform.Shown[1];
            // Choosing learns the word, so the next identical code ranks it first.
            Choose(second);
            Swipe("zy");
            Swipe("y");
            Assert.Equal(second, platform.Shown[0]);
        }

        [Fact]
        public void StrokesStopAtFour()
        {
            Swipe("spi");
            // Five strokes are fed; only the first four are kept and the last 丶 is dropped, joined
            // to the syllable with '.
            foreach (var stroke in "丨乛一一丶")
            {
                core.inputBiHua(new TestKey(stroke.ToString()));
            }
            Assert.Equal("shi'丨'乛'一'一", platform.Pinyin);
        }
    }
}
