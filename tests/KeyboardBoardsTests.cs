/*
 * Exercises the keyboard's other boards (English, symbols, emoji and emoticons, common content,
 * cursor editing and the settings board) by sending gestures to a keyboard host from Device.Ime
 * and reading the screen text or the editor, where "|" marks the cursor and brackets mark a
 * selection. Line picks one labelled line from the screen text, Shown finds the last visible view
 * of a type across all windows, and Bounds gives its screen rectangle for layout comparisons. Some
 * tests insert content through ContentSQLiteLayer, or set the clipboard through the host's
 * service, before opening the board that lists it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using DroidLib;
using FenroRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 键盘的其他面板（K8-K11、K14）：像人那样在宿主里点按、拖动、长按，读屏幕与编辑框
    /// </summary>
    public class KeyboardBoardsTests
    {
        /// <summary>屏幕上以 prefix 开头的一行（如 "candidates: "），没有时为 null</summary>
        static string Line(string screen, string prefix) => screen.Split('\n').FirstOrDefault(l => l.StartsWith(prefix));

        /// <summary>
        /// Takes the last match in pre-order with a non-zero width, skipping views not laid out; a
        /// null match accepts any view of the type.
        /// </summary>
        static T Shown<T>(Func<T, bool> match = null) where T : View =>
            Device.Views().OfType<T>().Last(v => v.Width > 0 && (match?.Invoke(v) ?? true));

        static (int x, int y, int right, int bottom) Bounds(View view)
        {
            var location = new int[2];
            view.GetLocationOnScreen(location);
            // Left, top, right and bottom in screen pixels, from the on-screen location plus the
            // view's size.
            return (location[0], location[1], location[0] + view.Width, location[1] + view.Height);
        }

        [Fact]
        public void K8_EnglishBoardLettersSuggestionsAndNumberBoard()
        {
            var host = Device.Ime();
            // Saved before the English board opens; without it no candidates line appears, as
            // EnglishLettersNeedTheSettingForSuggestions shows.
            AppSet.Instance.save("IS_ENGLISH_ASSOCIATE", true);

            Assert.Contains("q  w  e  r  t  y  u  i  o  p", host.Run("tap english"));
            host.Run("tap h");
            host.Run("tap e");
            // 词中删去一个字母：联想接着删剩的前缀
            host.Run("tap x");
            Assert.Contains("hello", Line(host.Run("tap delete"), "candidates: "));
            host.Run("tap hello");
            // Dragging a letter up types its capital, which still shows candidates; dragging o
            // down types 9 and the candidates line goes away.
            host.Run("drag l up");
            Assert.Contains("L", Line(host.Screen(), "candidates: "));
            Assert.Null(Line(host.Run("drag o down"), "candidates: "));
            Assert.Equal("helloL9|", host.Run("editor"));

            // Delete removes the 9, then space and enter give "helloL \n"; shift switches to
            // capitals, and after typing A a second shift returns to lowercase.
            host.Run("tap delete");
            host.Run("tap space");
            host.Run("tap enter");
            Assert.Contains("Q  W  E  R  T  Y  U  I  O  P", host.Run("tap shift"));
            host.Run("tap A");
            Assert.Contains("q  w  e", host.Run("tap shift"));

            // The number board returns to the board it came from: English here, Chinese later.
            Assert.Contains("7  8  9", host.Run("tap number"));
            host.Run("tap 7");
            Assert.Contains("q  w  e", host.Run("tap return"));
            // With suggestions on, the typed letter itself heads the candidates.
            Assert.StartsWith("candidates: h  ", Line(host.Run("tap h"), "candidates: "));
            host.Run("tap space");
            host.Run("tap chinese");
            Assert.Contains("1  2  3", host.Run("tap number"));
            host.Run("tap 0");
            Assert.Contains("W  Z  U  I  V  C  S", host.Run("tap return"));
            Assert.Equal("helloL \nA7h 0|", host.Run("editor"));

            // 放不下的候选留到下一行
            host.Run("tap english");
            host.Run("tap a");
            Assert.Equal("candidates: an  and  any  another  down", Line(host.Run("tap n"), "candidates: "));
        }

        [Fact]
        public void K9_LittleBoardsSymbolsRecentAndImportedSymbols()
        {
            var host = Device.Ime();

            // Swiping from ， to ！ types ！, so the editor gets three marks from three gestures.
            host.Run("tap ，");
            host.Run("swipe ， ！");
            host.Run("tap 。");
            Assert.Equal("，！。|", host.Run("editor"));

            Assert.Contains("最近  中文  英文", host.Run("tap symbol"));
            host.Run("tap 英文");
            host.Run("tap ()");
            Assert.Equal("，！。(|)", host.Run("editor"));
            // 最近 lists symbols used on this board, here just ().
            Assert.Equal("candidates: ()", Line(host.Run("tap 最近"), "candidates: "));

            // .fydk 导入到符号键盘：每行一个符号
            var single = new ContentSQLiteLayer<SingleSymbol>();
            // One symbol per line; the board lists the newest insert first, giving ♪ ☆ ★.
            foreach (var line in "★\n☆\n♪\n".Split('\n').Where(l => l.Length > 0)) single.insert(line);
            host.Run("tap symbol");
            Assert.Equal("candidates: ♪  ☆  ★", Line(host.Run("tap 未分类"), "candidates: "));
            // Long-press on an imported symbol asks; 删除 removes it and 前置 moves it to the front.
            Assert.Contains("ask: 删除", host.Run("longpress ☆"));
            Assert.Equal("candidates: ♪  ★", Line(host.Run("tap 删除"), "candidates: "));
            host.Run("longpress ★");
            Assert.Equal("candidates: ★  ♪", Line(host.Run("tap 前置"), "candidates: "));
        }

        [Fact]
        public void K10_EmojiEmotionAndCommonContentBoards()
        {
            var host = Device.Ime();

            Assert.Contains("表情  手势", host.Run("tap emoji"));
            host.Run("tap 😀");
            host.Run("tap 手势");
            host.Run("tap 👍");
            Assert.Equal("😀👍|", host.Run("editor"));

            // .fydk 导入到颜文字键盘：每行“分类=>颜文字”
            var emotion = new ContentSQLiteLayer<Emotion>();
            // Each line is "class=>emoticon"; the board lists 难过 before 开心 and shows the first
            // class's items newest first.
            foreach (var line in "开心=>(^_^)\n难过=>(T_T)\n难过=>(;_;)\n".Split('\n').Where(l => l.Length > 0)) emotion.insert(line);
            var screen = host.Run("tap smile");
            Assert.Contains("难过  开心", screen);
            Assert.Equal("candidates: (;_;)  (T_T)", Line(screen, "candidates: "));
            host.Run("tap 开心");
            host.Run("tap (^_^)");

            // The clipboard set through the host's service shows up in the 剪切板 group of the common
            // content board.
            var clipboard = (ClipboardManager)host.Service.GetSystemService(Context.ClipboardService);
            clipboard.Text = "早上好";
            new ContentSQLiteLayer<CommonContent>().insert("问候=>你好呀");
            screen = host.Run("tap commoncontentbutton");
            Assert.Contains("剪切板  问候", screen);
            Assert.Contains("早上好", screen);
            host.Run("tap 早上好");
            host.Run("tap 问候");
            host.Run("tap 你好呀");
            Assert.Equal("😀👍(^_^)早上好你好呀|", host.Run("editor"));
        }

        [Fact]
        public void K11_CursorBoardEditsAndClipboardHistory()
        {
            var host = Device.Ime();
            // Text committed straight into the editor, leaving the cursor at the end.
            host.Editor.CommitText(new Java.Lang.String("hello world"), 1);

            // Dragging space up opens the cursor board.
            Assert.Contains("previous  选择  next  粘贴  复制", host.Run("drag space up"));
            host.Run("tap 至首");
            host.Run("tap 选择");
            // 选择 anchors a selection at the cursor; five next steps extend it over "hello".
            for (int i = 0; i < 5; i++) host.Run("tap next");
            Assert.Equal("[hello] world", host.Run("editor"));
            host.Run("tap 复制");
            host.Run("tap 至尾");
            host.Run("tap 粘贴");
            Assert.Equal("hello worldhello|", host.Run("editor"));
            // From "hello worldhello|", previous gives "hello worldhell|o" and 删除 removes the l
            // before the cursor, leaving "hello worldhelo"; selecting one letter from the start
            // and cutting then removes the h.
            host.Run("tap previous");
            host.Run("tap 删除");
            host.Run("tap 至首");
            host.Run("tap 选择");
            host.Run("tap next");
            host.Run("tap 剪切");
            Assert.Equal("|ello worldhelo", host.Run("editor"));
            host.Run("tap 全选");
            host.Run("tap 复制");
            host.Run("tap 至首");
            host.Run("tap 选择");
            // Copying the same four letters twice must leave a single "ello" entry in the history.
            for (int i = 0; i < 4; i++) host.Run("tap next");
            host.Run("tap 复制");
            host.Run("tap 复制");
            Assert.Equal("[ello] worldhelo", host.Run("editor"));
            Assert.Contains("W  Z  U  I  V  C  S", host.Run("tap 返回"));

            host.Run("drag space up");
            host.Run("tap 至尾");
            var screen = host.Run("tap 剪切板");
            // Skip(1) drops the board's first line; the rest is the history newest first: ello,
            // the full text, the cut h, then hello.
            Assert.Equal(new[] { "ello", "ello worldhelo", "h", "hello" }, screen.Split('\n').Skip(1).ToArray());
            host.Run("tap hello");
            Assert.Equal("ello worldhelohello|", host.Run("editor"));

            // 键盘停下，在同一数据文件夹上重新启动：历史从一开始就在，新复制的排在它前面
            host.Service.OnDestroy();
            host = Device.Ime(host.DataFolder);
            host.Run("drag space up");
            host.Run("tap 至尾");
            Assert.Equal(screen, host.Run("tap 剪切板"));
            ((ClipboardManager)host.Service.GetSystemService(Context.ClipboardService)).Text = "新的";
            // A plain screen command after the clipboard change; the new text must then lead the
            // stored JSON array under pasteboardKey.
            host.Run("screen");
            Assert.Equal("[\"新的\",\"ello\",\"ello worldhelo\",\"h\",\"hello\"]", AppSet.Instance.getStr("pasteboardKey"));
        }

        [Fact]
        public void K14_SetBoardSteppersChangeTheKeyboard()
        {
            var host = Device.Ime();
            host.Run("swipe N I");
            host.Run("tap space");
            // The keyboard window, whose Height must follow the height stepper.
            var keyboard = WindowManager.Instance.Windows[0];
            // The function bar's rectangle before any margin changes, for comparison below.
            var bar = Bounds(Shown<FunctionBoard>());

            Assert.Contains("字体大小  -  18  +", host.Run("tap logo"));
            // 左边界已是 0 时再减：停在 0
            Assert.Contains("键盘左边界  -  0  +", host.Run("tap 键盘左边界/-"));
            Assert.Equal(0, AppSet.Instance.getInt("KeyBoardLeft"));

            host.Run("tap 字体大小/+");
            host.Run("tap 笔画宽度/+");
            Assert.Contains("键盘高度  -  757  +", host.Run("tap 键盘高度/+"));
            Assert.Equal(757, keyboard.Height);
            host.Run("tap 键盘左边界/+");
            host.Run("tap 键盘右边界/+");
            // The swipe scrolls the settings list so 键盘下边界 becomes reachable.
            host.Run("swipe 键盘右边界 字体大小");
            host.Run("tap 键盘下边界/+");
            var moved = Bounds(Shown<FunctionBoard>());
            // With each margin raised by one, the bar must be narrower on both sides and shorter
            // than before.
            Assert.True(moved.x > bar.x && moved.right < bar.right && moved.bottom - moved.y < bar.bottom - bar.y);
            // Every stepper saves at once: font 18 to 19, line width and margins 0 to 1, height
            // 757.
            Assert.Equal((19, 1, 757, 1, 1, 1), (AppSet.Instance.getInt("FontSize"), AppSet.Instance.getInt("LineWidth"), AppSet.Instance.getInt("KeyBoardHeight"),
                AppSet.Instance.getInt("KeyBoardLeft"), AppSet.Instance.getInt("KeyBoardRight"), AppSet.Instance.getInt("KeyBoardDown")));

            host.Run("tap chinese");
            host.Run("swipe N I");
            // Rendered text size is the saved font size times the screen density, for both keys
            // and candidates.
            float size = 19 * Display.ScreenDensity;
            Assert.Equal(size, Shown<ChineseInputButton>(k => k.Text == "W").TextSize);
            Assert.Equal(size, Shown<CandidateButton>(c => c.Text == "你").TextSize);
        }

        [Fact]
        public void K14_SetBoardSwitchesBackupClipboardSettingsAndStatistics()
        {
            var host = Device.Ime();
            // 三分钟各有上屏：2 字、1 字，之后一分钟的上屏把前一分钟的计数写下
            host.Run("swipe N I");
            host.Run("swipe H A O");
            host.Run("tap space");
            // The step direction keeps all three minutes within today, as Device.StatisticStep
            // describes.
            int step = Device.StatisticStep(InputStatistician.Instance.Time);
            InputStatistician.Instance.Time += 2 * step;
            host.Run("swipe H A O");
            host.Run("tap space");
            InputStatistician.Instance.Time += step;
            host.Run("swipe H A O");
            host.Run("tap space");
            ((ClipboardManager)host.Service.GetSystemService(Context.ClipboardService)).Text = "剪切的文字";

            host.Run("tap logo");
            Assert.Contains("动画效果  (off)", host.Run("swipe 键盘右边界 字体大小"));
            host.Run("tap 动画效果/(off)");
            Assert.Contains("使用繁体  (on)", host.Run("tap 使用繁体/(off)"));
            // Turning on animation must update both the stored key and
            // SHUserDefaults.IsOpenAnimate.
            Assert.True(AppSet.Instance.getBoolean("IsOpenAnimate") && SHUserDefaults.IsOpenAnimate);
            Assert.True(AppSet.Instance.getBoolean("IS_USING_TRADITIONAL_CHINESE"));

            host.Run("swipe 查看输入统计数据 键盘右边界");
            var message = Line(host.Run("tap 备份词库"), "message: ");
            var backup = Directory.GetFiles(Path.Combine(host.DataFolder, "external", "ImportFile")).Single();
            Assert.Equal("message: 词库文件已备份到文件空间中，文件名为：" + Path.GetFileName(backup), message);
            // The backup is an SQLite database whose ci table has rows.
            using (var copy = new SQLite.SQLiteConnection(backup)) Assert.True(copy.ExecuteScalar<int>("select count(*) from ci") > 0);
            host.Run("tap 确定");
            Assert.Equal("message: 剪切板已清空。", Line(host.Run("tap 清空剪切板"), "message: "));
            Assert.Empty(ClipBoard.GetClipData());
            host.Run("tap 确定");
            Assert.EndsWith("intent: android.intent.action.VIEW brarano.ime://", host.Run("tap 前往主设置程序"));

            // 统计的两行写进表之后才看图表
            Assert.True(SpinWait.SpinUntil(() => Task.Run(() => InputStatistician.Instance.read(0)).Result.Sum(d => d.Number) == 3, 5000));
            // Chart labels use the local date as month-day.
            string today = DateTime.Now.ToString("MM-dd");
            Assert.Equal("chart " + today + "=2", Line(host.Run("tap 查看输入统计数据"), "chart "));
            Assert.Equal("chart " + today + "=3", Line(host.Run("tap 查看日输入总计"), "chart "));
        }

        [Fact]
        public void EnglishLettersNeedTheSettingForSuggestions()
        {
            var host = Device.Ime();
            host.Run("tap english");
            // Without IS_ENGLISH_ASSOCIATE saved, typing a letter shows no candidates line.
            Assert.Null(Line(host.Run("tap h"), "candidates: "));
        }

        [Fact]
        public void OnlyASymbolPairPutsTheCursorBetween_ABuiltInSymbolIsNotDeleted()
        {
            var host = Device.Ime();
            host.Run("tap symbol");
            host.Run("tap 英文");
            host.Run("tap (");
            host.Run("tap ()");
            // A single "(" leaves the cursor after it, while the pair "()" puts it between, giving
            // "((|)".
            Assert.Equal("((|)", host.Run("editor"));

            // 内置符号不能删除或前置：长按不问
            Assert.Null(Line(host.Run("longpress !"), "ask: "));
            host.Run("tap !");
            Assert.Equal("((!|)", host.Run("editor"));
        }
    }
}
