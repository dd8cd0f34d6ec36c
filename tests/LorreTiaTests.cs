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
            CrossIMECoreHandler.Instance = null;
            CrossIMECoreHandler.initCoreHandler = () => new CoreHandler();
            core = (CoreHandler)CrossIMECoreHandler.Instance;
            core.PlatformCoreHandler = platform;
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

        List<string> AllShown => platform.AllWords?.Select(w => w.getShowWord()).ToList();

        int Frequency(string word) => BraraNoConnetionFactory.MainDataBase.Query<Ci>("select * from ci where str = ?", word).Single().Frequency;

        [Fact]
        public void K2_PinyinGivesWordsAndSentence_ChoosingCommitsAndLearns()
        {
            Swipe("ni");
            Swipe("hao");
            Assert.Equal("ni'hao", platform.Pinyin);
            Assert.Equal("你好", platform.Shown[0]);

            Swipe("ma");
            Assert.Equal("ni'hao'ma", platform.Pinyin);
            Assert.True(platform.Words[0].isSentence());
            Assert.Equal("你好吗", platform.Shown[0]);
            Assert.Contains("你好", platform.Shown);

            var frequency = Frequency("你好");
            Choose("你好");
            Assert.Equal("ma", platform.Pinyin);
            Choose("吗");
            Assert.Equal("你好吗", platform.Text.ToString());
            Assert.Null(platform.Pinyin);
            Assert.True(Frequency("你好") > frequency);
            var learned = BraraNoConnetionFactory.MainDataBase.Query<Ci>("select * from ci where str = ?", "你好吗").Single();
            Assert.Equal(("nhm", "iCa", IWordLayerType.PHRASE), (learned.Sheng, learned.Yun, learned.Attr));
        }
        [Fact]
        public void K3_ChooseAndDeleteSyllables_DeleteKey_Clear_EnterCommitsLetters_Undo()
        {
            Swipe("ni");
            Swipe("hao");
            core.choicePinyin(platform.PinyinInfo.Pinyins[0]);
            Assert.Equal("你", platform.Shown[0]);
            Assert.DoesNotContain("你好", platform.Shown);

            core.deletePinyin(platform.PinyinInfo.Pinyins[0]);
            Assert.Equal("hao", platform.Pinyin);
            Assert.Equal("好", platform.Shown[0]);

            core.inputDelete();
            Assert.Equal("h", platform.Pinyin);
            core.clearInputContent();
            Assert.Null(platform.Pinyin);
            Assert.Empty(platform.Words);

            Swipe("ni");
            Swipe("hao");
            core.inputEnter();
            Assert.Equal("nihao", platform.Text.ToString());
            Assert.Null(platform.Pinyin);
            core.backUp();
            Assert.Equal("", platform.Text.ToString());
            Assert.Equal("ni'hao", platform.Pinyin);
            Assert.Equal("你好", platform.Shown[0]);
        }

        [Fact]
        public void K4_MoreShowsTheLongerListAndCloseReturns()
        {
            Swipe("spi");
            var some = platform.Shown;
            core.openMore();
            Assert.True(AllShown.Count > some.Count);
            Assert.Equal(some, AllShown.Take(some.Count));
            core.closeMore();
            Assert.Null(platform.AllWords);
            Assert.Equal(some, platform.Shown);
        }

        [Fact]
        public void K5_StrokeKeepsCharactersThatStartWithIt()
        {
            Swipe("spi");
            Assert.Contains("是", platform.Shown);
            core.inputBiHua(new TestKey("一"));
            Assert.Equal("shi'一", platform.Pinyin);
            Assert.Contains("十", platform.Shown);
            Assert.Contains("事", platform.Shown);
            Assert.DoesNotContain("是", platform.Shown);
            Assert.DoesNotContain("时", platform.Shown);
        }

        [Fact]
        public void K6_FuzzyRuleAlsoFindsTheOtherSpelling()
        {
            Swipe("zohb");
            Assert.Equal("总", platform.Shown[0]);
            Assert.DoesNotContain("中", platform.Shown);
            core.clearInputContent();

            // 键盘显示时按设置BLUR_KEY启用模糊音，这里只开zh=z
            BlurPinYins.setBlurPinYinPairs("00100000000");
            Swipe("zohb");
            Assert.Equal("总", platform.Shown[0]);
            Assert.Contains("中", platform.Shown);
        }

        [Fact]
        public void K7_AfterACommitAssociationContinuesTheWord()
        {
            platform.save(ParameterPool.IS_CHINESE_ASSOCIATE, true);
            Swipe("ni");
            Swipe("hao");
            Choose("你好");
            Assert.Equal("你好", platform.Text.ToString());
            Assert.Null(platform.Pinyin);
            Assert.All(platform.Words, w => Assert.IsType<AssociateStructure>(w));
            Assert.Contains("的", platform.Shown);

            core.openMore();
            Assert.Equal(platform.Shown.OrderBy(w => w), AllShown.OrderBy(w => w));
            core.closeMore();
            Choose("的");
            Assert.Equal("你好的", platform.Text.ToString());
        }

        [Fact]
        public void K12_MoveToTopAndDeleteALearnedWordChangeTheNextQuery()
        {
            Swipe("spi");
            Assert.NotEqual("事", platform.Shown[0]);
            platform.Words.First(w => w.getShowWord() == "事").upToHeadBy(core);
            Assert.Equal("事", platform.Shown[0]);
            core.clearInputContent();

            BraraNoConnetionFactory.MainDataBase.Insert(new Ci { Str = "是吗", Sheng = "Am", Yun = "ia", Frequency = 200, Special = "", Attr = IWordLayerType.PHRASE });
            Swipe("spi");
            Swipe("ma");
            var learned = platform.Words.Single(w => w.getAttr() == IWordLayerType.PHRASE);
            learned.deleteBy(core);
            Assert.DoesNotContain(platform.Words, w => w.getAttr() == IWordLayerType.PHRASE);
            Assert.Empty(BraraNoConnetionFactory.MainDataBase.Query<Ci>("select * from ci where str = ?", "是吗"));
        }

        [Fact]
        public void K13_FastContentCodeShowsItsTextFirst()
        {
            new ContentSQLiteLayer<FastContent>().insert("dz=>北京市海淀区");
            // 键盘显示时在后台读入快捷内容，读完之前候选里还没有它：点拼音栏重新查询
            core.onShowKeyboard();
            Swipe("d");
            Swipe("z");
            Assert.True(SpinWait.SpinUntil(() =>
            {
                core.choicePinyin(null);
                return platform.Shown[0] == "北京市海淀区";
            }, 5000));
            Choose("北京市海淀区");
            Assert.Equal("北京市海淀区", platform.Text.ToString());
            Assert.Null(platform.Pinyin);
        }

        [Fact]
        public void SwipesSpellInitialsAndFinals()
        {
            // 声母键向下滑到第二行加h，滑过第三行的键为n、第四行为g，只滑韵母时声母未知
            var spelled = new[] { "zyohb", "spi", "yah", "yahb", "ai", "er", "guo", "ni" }.Select(labels =>
            {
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
            Swipe("n");
            Swipe("h");
            Assert.Equal("你好", platform.Shown[0]);
            core.clearInputContent();

            // 只打声母时选了第二个词，下次同样的声母它排第一
            Swipe("zy");
            Swipe("y");
            var second = platform.Shown[1];
            Choose(second);
            Swipe("zy");
            Swipe("y");
            Assert.Equal(second, platform.Shown[0]);
        }

        [Fact]
        public void StrokesNeedPinyinAndStopAtFour()
        {
            core.inputBiHua(new TestKey("丨"));
            Assert.Null(platform.Pinyin);
            Swipe("spi");
            foreach (var stroke in "丨乛一一丶")
            {
                core.inputBiHua(new TestKey(stroke.ToString()));
            }
            Assert.Equal("shi'丨'乛'一'一", platform.Pinyin);
        }
    }
}
