/*
 * Drives the input method inside a host through text commands such as swipe, tap, drag, longpress,
 * hide, show and rotate, then checks the screen and editor text that the host prints back. The
 * constructor gets a host from `Device.Ime()` for each test. `Dispose` fails the test if anything
 * was written to the error report. `Run` sends commands in order and keeps only the last printout.
 * `Lines`, `Pinyin` and `Candidates` pick tagged lines out of that printout. Expected editor
 * printouts end in "|" after the committed text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.OS;
using Android.Views;
using DroidLib;
using FenroRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 打中文（K2-K7、K12、K13、K16）：在宿主里像人那样滑动、点按、拖动、长按键盘，读宿主打印的屏幕与编辑框
    /// </summary>
    public class KeyboardTypingTests : IDisposable
    {
        readonly global::Host.Host host;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts on the host that
        /// `Device.Ime()` gives here.
        /// </summary>
        public KeyboardTypingTests()
        {
            host = Device.Ime();
        }

        public void Dispose()
        {
            // Any error reported while a test ran makes the report non-empty, which fails that
            // test even if its own assertions passed.
            Assert.Equal("", new ErrorReportFlie().readToEnd());
        }

        /// <summary>依次执行命令，返回最后一条打印的</summary>
        string Run(params string[] commands)
        {
            // The result stays null when no command is given.
            string printed = null;
            // Each printout except the last is overwritten, so an "error:" reply from an earlier
            // command in the same call goes unseen.
            foreach (var command in commands) printed = host.Run(command);
            return printed;
        }

        /// <summary>屏幕上以 tag 开头的各行（去掉 tag），如候选表的各行</summary>
        static List<string> Lines(string screen, string tag) =>
            screen.Split('\n').Where(l => l.StartsWith(tag)).Select(l => l.Substring(tag.Length)).ToList();

        /// <summary>
        /// `SingleOrDefault` gives null when the pinyin bar is not printed, and throws if more than
        /// one such line appears. Syllables are separated by two spaces, as in "ni  hao  ma".
        /// </summary>
        static string Pinyin(string screen) => Lines(screen, "pinyin: ").SingleOrDefault();

        /// <summary>
        /// Splitting on two spaces turns "candidates: 你好  你  down" into ["你好", "你", "down"], so the
        /// more or less button ends up as the last item.
        /// </summary>
        static List<string> Candidates(string screen) => Lines(screen, "candidates: ").SelectMany(l => l.Split("  ")).ToList();

        /// <summary>
        /// Only keys of type `ChineseInputButton` that currently appear among the device views are
        /// returned.
        /// </summary>
        static List<ChineseInputButton> Keys() => Device.Views().OfType<ChineseInputButton>().ToList();

        [Fact]
        public void K2_SwipedSyllablesShowTheSentenceFirst_TapAndSpaceCommit_TheNewPhraseIsLearned()
        {
            // 屏幕上没有的键（Y 键标作 Yu）：整条滑动不做，手指不留在屏幕上
            Assert.StartsWith("error: no 'Y' on the screen", Run("swipe X Y U E"));
            // Three separate swipes give three syllables, and the whole sentence is ranked ahead
            // of its parts.
            var screen = Run("swipe N I", "swipe H A O", "swipe M A");
            Assert.Equal("ni  hao  ma", Pinyin(screen));
            Assert.Equal(new[] { "你好吗", "你好", "你", "down" }, Candidates(screen));

            // Choosing 你好 uses up the first two syllables, so only "ma" stays in the bar.
            Assert.Equal("ma", Pinyin(Run("tap 你好")));
            // Once the last syllable is chosen, the code is gone, and the function bar line
            // replaces the candidates.
            screen = Run("tap 吗");
            Assert.Null(Pinyin(screen));
            Assert.Contains("chinese  english  symbol  smile  commoncontentbutton  emoji  nextkeyboardbutton  logo  down", screen.Split('\n'));
            Assert.Equal("你好吗|", Run("editor"));

            // 分两次选出的你好、吗记成了词组，下一次查询就有它
            Assert.Equal(new[] { "你好", "你好吗", "你", "down" }, Candidates(Run("swipe N I", "swipe H A O")));
            // Space commits the first candidate, which is now 你好, because the learned phrase ranks
            // second.
            Run("tap space");
            Assert.Equal("你好吗你好|", Run("editor"));
        }

        [Fact]
        public void K3_ChooseAndDeleteSyllables_DeleteKey_ClearAndUndo_EnterCommitsLetters_LongPressDeletesUntilReleased()
        {
            // Tapping the "ni" syllable in the pinyin bar narrows the candidates to that syllable,
            // so 你 comes first.
            Assert.Equal("你", Candidates(Run("swipe N I", "swipe H A O", "swipe M A", "tap ni"))[0]);
            // 把音节向下拖出拼音条
            Assert.Equal("hao  ma", Pinyin(Run("swipe ni W")));
            // A tap on delete removes one letter from the end of the code.
            Assert.Equal("hao  m", Pinyin(Run("tap delete")));
            // Dragging delete to the left clears the whole code, so the bar disappears.
            Assert.Null(Pinyin(Run("drag delete left")));

            // Enter commits the raw letters without choosing a candidate.
            Run("swipe N I", "swipe H A O", "tap enter");
            Assert.Equal("nihao|", Run("editor"));
            // 回车向左拖：撤销刚才的上屏，拼音回来
            Assert.Equal("ni  hao", Pinyin(Run("drag enter left")));
            Assert.Equal("|", Run("editor"));
            // Dragging enter up commits the letters in upper case, as the editor check shows.
            Run("drag enter up");
            Assert.Equal("NIHAO|", Run("editor"));
            // 清空的编码不是上屏：之后的撤销不动编辑框
            Run("swipe M A", "drag delete left", "drag enter left");
            Assert.Equal("NIHAO|", Run("editor"));
            // 上屏之后又打进别的文字：撤销什么也不删，拼音不回来
            Assert.Null(Pinyin(Run("swipe M A", "tap 吗", "tap ，", "drag enter left")));
            Assert.Equal("NIHAO吗，|", Run("editor"));
            // 上屏之后按了空格：同样不删
            Assert.Null(Pinyin(Run("swipe M A", "tap 吗", "tap space", "drag enter left")));
            Assert.Equal("NIHAO吗，吗 |", Run("editor"));

            // 按住删除键，看见接连删了两个（点按在抬起时才删一个）就抬起：抬起就停
            host.Editor.CommitText(new Java.Lang.String("一二三四五六七八九十"), 1);
            // The delete key is found by its icon, because long press needs a real touch on the
            // view rather than a host command.
            var delete = Device.Views().OfType<SHButton>().Single(b => b.IconItem == ThemePictureItem.DELETE_BUTTON);
            var at = new int[2];
            delete.GetLocationOnScreen(at);
            // The touch lands one pixel inside the key's top-left corner, and no Up is sent yet,
            // so the key stays held.
            WindowManager.Instance.Touch(MotionEventActions.Down, at[0] + 1, at[1] + 1);
            // The main looper is pumped until two characters (九十) have gone while the key is still
            // down, with a ten-second limit. The target string is the full text minus those two.
            Assert.True(SpinWait.SpinUntil(() => { Looper.MainLooper.RunUntilIdle(0, 20); return host.Editor.ToString().Length <= "NIHAO吗，吗 一二三四五六七八|".Length; }, 10000));
            // The finger is lifted only after repeated deletion has been seen.
            WindowManager.Instance.Touch(MotionEventActions.Up, at[0] + 1, at[1] + 1);
            Looper.MainLooper.RunUntilIdle(300, 1000);
            // The text is read after one idle run and again after a second one. If they are equal,
            // deleting stopped when the finger was lifted.
            var left = host.Editor.ToString();
            Looper.MainLooper.RunUntilIdle(300, 1000);
            Assert.Equal(left, host.Editor.ToString());
        }

        [Fact]
        public void K4_MoreOpensTheWholeCandidateTable_UpClosesIt()
        {
            var some = Candidates(Run("swipe S P I"));
            // "down" opens the full table, and its button turns into "up".
            var screen = Run("tap down");
            Assert.Contains("up", screen.Split('\n'));
            var all = Candidates(screen);
            // The full table begins with the same eight candidates, in the same order, as the bar.
            Assert.Equal(some.Take(8), all.Take(8));
            Assert.Contains("是否", all);
            // The keyboard's top letter row is not printed while the table is open.
            Assert.DoesNotContain("W  Z  U  I  V  C  S", screen.Split('\n'));

            screen = Run("tap up");
            // Closing the table gives back the exact bar candidates and the letter row.
            Assert.Equal(some, Candidates(screen));
            Assert.Contains("W  Z  U  I  V  C  S", screen.Split('\n'));
        }

        [Fact]
        public void K5_TheStrokeBoardKeepsTheCharactersStartingWithTheStroke()
        {
            Assert.Contains("是", Candidates(Run("swipe S P I")));
            // A stroke swipe appends the stroke to the syllable in the bar and filters the
            // candidates.
            var screen = Run("swipe bihua 一");
            Assert.Equal("shi  一", Pinyin(screen));
            Assert.Equal(new[] { "事", "十", "世", "式", "示", "石", "down" }, Candidates(screen));
            // A second stroke narrows the six characters to three.
            Assert.Equal(new[] { "事", "十", "世", "down" }, Candidates(Run("swipe bihua 丨")));
        }

        [Fact]
        public void K6_AFuzzyRuleWidensTheQueryOnceTheKeyboardIsShownAgain()
        {
            // Without a fuzzy rule, this swipe does not bring up 中.
            Assert.DoesNotContain("中", Candidates(Run("swipe Z O H B")));
            Run("drag delete left");
            // 设置应用的开关存下的规则：只开 zh = z
            AppSet.Instance.save(ParameterPool.BLUR_KEY, "00100000000");
            // The saved rule has no effect while the keyboard stays shown.
            Assert.DoesNotContain("中", Candidates(Run("swipe Z O H B")));
            // Hiding and showing the keyboard makes it take up the saved rule, so the same swipe
            // now finds 中.
            Run("drag delete left", "hide", "show");
            Assert.Contains("中", Candidates(Run("swipe Z O H B")));
        }

        [Fact]
        public void K7_AfterACommitTheNextWordsShow_MoreShowsThemAll()
        {
            // With association on, committing a word shows likely next words in place of the
            // function bar.
            AppSet.Instance.save(ParameterPool.IS_CHINESE_ASSOCIATE, true);
            var screen = Run("swipe N I", "swipe H A O", "tap 你好");
            Assert.Null(Pinyin(screen));
            var next = Candidates(screen);
            Assert.Equal(new[] { "的", "像", "多" }, next.Take(3));

            var all = Candidates(Run("tap down"));
            // The full table starts with the bar's words minus the bar's last item, which is the
            // "down" button.
            Assert.Equal(next.SkipLast(1), all.Take(next.Count - 1));
            Assert.Contains("听", all);
            Assert.Equal(next, Candidates(Run("tap up")));
            Run("tap 的");
            Assert.Equal("你好的|", Run("editor"));
        }

        [Fact]
        public void K12_LongPressACandidate_MoveToTopDeleteOrCancel()
        {
            Run("swipe S P I");
            // A long press prints the three choices of the question as "ask: " lines.
            Assert.Equal(new[] { "前置", "删除", "取消" }, Lines(Run("longpress 事"), "ask: "));
            var screen = Run("tap 前置");
            Assert.Empty(Lines(screen, "ask: "));
            Assert.Equal("事", Candidates(screen)[0]);
            // Moving a word to the top lasts beyond the current code: clearing and retyping keeps
            // 事 first.
            Assert.Equal("事", Candidates(Run("drag delete left", "swipe S P I"))[0]);

            // Choosing 你好 and then 吗 teaches the phrase 你好吗, as in K2, and retyping ni hao brings
            // it up.
            Run("drag delete left", "swipe N I", "swipe H A O", "swipe M A", "tap 你好", "tap 吗", "swipe N I", "swipe H A O");
            // Cancel leaves the phrase in place.
            Assert.Contains("你好吗", Candidates(Run("longpress 你好吗", "tap 取消")));
            // Delete removes the phrase at once from the shown candidates.
            Assert.Equal(new[] { "你好", "你", "down" }, Candidates(Run("longpress 你好吗", "tap 删除")));
            // The deletion holds after the code is cleared and typed again.
            Assert.DoesNotContain("你好吗", Candidates(Run("drag delete left", "swipe N I", "swipe H A O")));
        }

        [Fact]
        public void K13_AFastContentCodeShowsItsTextFirst_TappingItCommitsIt()
        {
            // .fydk 导入存下的一行
            new ContentSQLiteLayer<FastContent>().insert("dz=>北京市海淀区");
            // Showing the keyboard again starts the background read of fast content.
            Run("hide", "show");
            // 键盘显示时在后台读入快捷内容，读完以后打的编码才带出它
            string screen = null;
            // Each attempt clears the code first so that the letters never pile up. The loop
            // retries for up to five seconds until the fast content ranks first.
            Assert.True(SpinWait.SpinUntil(() => Candidates(screen = Run("drag delete left", "tap D", "tap Z"))[0] == "北京市海淀区", 5000));
            Assert.Equal("d  z", Pinyin(screen));
            Assert.Null(Pinyin(Run("tap 北京市海淀区")));
            Assert.Equal("北京市海淀区|", Run("editor"));
        }

        [Fact]
        public void K16_ThemeColoursAndACustomLayoutApplyWhenShownAgain_Hide_Picker_Rotate()
        {
            // 设置应用“应用”一个主题：前景色为红的主题文件，CURRENT_THEME，THEME_CHANGE_COUNT加一
            var theme = Path.Combine(new ThemeFileDirectoryPathImp().Get(), "红.th");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Assets", "theme.th"), theme);
            // The unchecked cast turns the uint literal 0xFFFF0000 (4294901760) into the int
            // -65536, which the column stores.
            using (var db = new SQLite.SQLiteConnection(theme)) db.Execute("update newStyle set color = ? where name = 'color8'", unchecked((int)0xFFFF0000));
            AppSet.Instance.save(ParameterPool.CURRENT_THEME, "红.th");
            AppSet.Instance.plusOne(ParameterPool.THEME_CHANGE_COUNT);
            // 应用一个 .bj 布局：j 与 l 对调
            AppSet.Instance.save(ParameterPool.CURRENT_BJ, "w、z、u、i、v、c、s\nq、y、a、o、e、r、p\nl、f、g、h、d、k、j\n[]、t、x、b、n、m、[]");
            AppSet.Instance.plusOne(ParameterPool.BJ_CHANGE_COUNT);
            // Until the keyboard is shown again, the old row order with J first is still printed.
            Assert.Contains("J  F  G  H  D  K  L", Run("screen").Split('\n'));

            // Hiding the keyboard prints nothing.
            Assert.Equal("", Run("hide"));
            // After show, both the new layout and the theme colour are in use.
            Assert.Contains("L  F  G  H  D  K  J", Run("show").Split('\n'));
            Assert.All(Keys(), k => Assert.Equal("#FFFF0000", k.Paint.Color.ToString()));
            // The next-keyboard button opens the system picker, which the host reports.
            Assert.Contains("keyboard picker shown", Run("tap nextkeyboardbutton").Split('\n'));

            // Rotating keeps the custom layout. In landscape, every key is wider than 300.
            Assert.Contains("L  F  G  H  D  K  J", Run("rotate").Split('\n'));
            Assert.All(Keys(), k => Assert.True(k.Width > 300));
            // Typing still works on the rotated board.
            Run("swipe N I", "tap 你");
            Assert.Equal("你|", Run("editor"));
        }

        [Fact]
        public void AStrokeSwipedBeforeAnyPinyinFormsNothing_TheEditorStaysAsItWas()
        {
            var screen = Run("screen");
            // A stroke with no syllable before it leaves the printed screen exactly as it was.
            Assert.Equal(screen, Run("swipe bihua 丨"));
            Assert.Equal("|", Run("editor"));
        }

        [Fact]
        public void AKeyDraggedToASideWithoutItsOwnActionIsATap()
        {
            // 回车、删除键只有向左拖的动作：向右拖是点按，不撤销、不清空
            Run("swipe N I", "tap 你", "drag enter right");
            // Dragging enter to the right types a newline, as a tap would, and does not undo the
            // earlier commit.
            Assert.Equal("你\n|", Run("editor"));
            // Dragging delete to the right trims the code as a tap does, instead of clearing it.
            Assert.Equal("ni  h", Pinyin(Run("swipe N I", "swipe H A O", "drag delete right")));
        }

        [Fact]
        public void ALookupThatArrivesLateOrEmptyLeavesSpaceOnTheCandidatesShown()
        {
            Run("swipe N I", "swipe H A O");
            // 被后来的查询取代的查询交回null；查无结果时是空表，屏幕上的候选都不变
            CrossIMECoreHandler.Instance.showSomeWord(null);
            CrossIMECoreHandler.Instance.showSomeWord(new List<WordStructure>());
            Assert.Equal(new[] { "你好", "你", "down" }, Candidates(Run("screen")));
            // Space still commits the first of the kept candidates.
            Run("tap space");
            Assert.Equal("你好|", Run("editor"));
        }
    }
}
