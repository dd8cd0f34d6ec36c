// 输入引擎测试中的平台一方（设备上由 001 的 Droid_IME_CoreHandler 担任）：记下核心显示的拼音栏、
// 候选和上屏的文字；工作线程就地运行，错误报告收集起来；按键与笔画键如同键盘的视图交给核心。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FenroRa;

namespace Tests
{
    /// <summary>
    /// Acts as the platform side of the engine in the same process. It records committed text, the
    /// pinyin bar and candidates in public fields, runs worker actions on the calling thread, and
    /// collects error reports. It keeps boolean settings in a dictionary, while string and int
    /// settings read as "" and 0 and writes to them are dropped. Layout callbacks do nothing, and
    /// sizes are fixed.
    /// </summary>
    class LorreTiaTestPlatform : BaseCoreHandler, ISHThread, IErrorReportFile, IAppSet
    {
        /// <summary>
        /// Committed text. Enter adds '\n', space adds ' ', and delete drops the last char.
        /// </summary>
        public readonly StringBuilder Text = new StringBuilder();
        /// <summary>拼音栏，不显示时为null</summary>
        public CurrentPinYinInfo PinyinInfo;
        /// <summary>候选栏</summary>
        public List<WordStructure> Words = new List<WordStructure>();
        /// <summary>全部候选（更多），关闭时为null</summary>
        public List<WordStructure> AllWords;
        /// <summary>
        /// Filled by `write`. `LorreTiaTests.Dispose` requires this list to be empty.
        /// </summary>
        public readonly List<string> Errors = new List<string>();
        readonly Dictionary<string, bool> settings = new Dictionary<string, bool>();

        /// <summary>
        /// Null whenever the bar is hidden, which is how the tests tell that no code is left.
        /// </summary>
        public string Pinyin => PinyinInfo?.ToString();
        public List<string> Shown => Words.Select(w => w.getShowWord()).ToList();

        public override void inputText(string content) => Text.Append(content);
        /// <summary>
        /// `Math.Max` keeps delete on empty text at length 0, since a negative `StringBuilder`
        /// length throws.
        /// </summary>
        public override void inputDelete() => Text.Length = Math.Max(0, Text.Length - 1);
        public override void inputEnter() => Text.Append('\n');
        public override void inputSpace() => Text.Append(' ');
        /// <summary>
        /// A null info and one with no syllables are both stored as null, so `Pinyin` cannot tell
        /// them apart.
        /// </summary>
        public override void showPinyin(CurrentPinYinInfo pinyins) => PinyinInfo = pinyins == null || pinyins.Pinyins.Count == 0 ? null : pinyins;
        /// <summary>
        /// A copy is taken, so `Words` is a snapshot of the list at the time of the call.
        /// </summary>
        public override void showSomeWord(List<WordStructure> words) => Words = new List<WordStructure>(words);
        public override void showAllWord(List<WordStructure> words) => AllWords = new List<WordStructure>(words);
        /// <summary>
        /// Going back to the Chinese board closes the full table.
        /// </summary>
        public override void showChineseBoard() => AllWords = null;

        /// <summary>功能栏取代候选栏，拼音栏随之隐藏</summary>
        public override void showFunctionBoard()
        {
            Words = new List<WordStructure>();
            PinyinInfo = null;
        }

        /// <summary>以光标前至多4个字联想</summary>
        public override void showChineseAssociateBoard()
        {
            // The last four chars are passed on: with text "一二三四五六" the call gets "三四五六", and
            // shorter text is passed whole. The returned task is discarded.
            var text = Text.ToString();
            _ = CrossIMECoreHandler.Instance.showSomeAssociateWord(text.Substring(Math.Max(0, text.Length - 4)));
        }

        public override IAppSet getAppSet() => this;
        /// <summary>
        /// Actions run inline, so their effects are visible as soon as the engine call returns.
        /// </summary>
        public void run(Action a) => a();
        public void write(string content) => Errors.Add(content);
        public string readToEnd() => string.Join("\n", Errors);
        public void save(string key, bool value) => settings[key] = value;
        /// <summary>
        /// A key that was never saved reads false.
        /// </summary>
        public bool getBoolean(string Key) => settings.TryGetValue(Key, out var v) && v;
        public void save(string key, string value) { }
        public string getStr(string Key) => "";
        public void save(string key, int value) { }
        public int getInt(string Key) => 0;
        /// <summary>
        /// Always reports success without counting anything.
        /// </summary>
        public bool plusOne(string key) => true;

        public override void showDebugMessage(string str) { }
        public override void showMessage(string str) { }
        public override void dismissMessage() { }
        public override void dismissKeyboard() { }
        public override void nextKeyBoard() { }
        public override void refreshBoard(List<WordStructure> list) { }
        public override void openNumberKeyBoard(Action a) { }
        public override void showSymbolBoard() { }
        public override void showAsk(WordStructure word) { }
        public override void showEmotionBoard() { }
        public override void showEmojiBoard() { }
        public override void showSetBoard() { }
        public override void refreshBoardHeight(int height) { }
        public override void refreshBoardLeft(int left) { }
        public override void refreshBoardRight(int right) { }
        public override void refreshBoardDown(int down) { }
        public override void refreshFontSize(int size) { }
        public override void refreshBrushSize(int size) { }
        public override void showInputSatistic() { }
        public override void showEnglishBoard(bool isBuffer) { }
        public override void adjustTextPosition(int offset) { }
        public override void onShowKeyboard() { }
        public override void onDismissKeyboard() { }
        /// <summary>
        /// The caller's managed thread id, which fits `run` executing on the caller.
        /// </summary>
        public override long getCurrentThreadID() => Environment.CurrentManagedThreadId;
        public override void beginAuto(Action a, long start, long dultime) { }
        public override void stopAuto() { }
        /// <summary>
        /// A fixed portrait screen of 1080×1920 with a keyboard 756 high that never changes size.
        /// </summary>
        public override bool isProtrait() => true;
        public override int getScreenWidth() => 1080;
        public override int getScreenHeight() => 1920;
        public override int getKeyboardHeight() => 756;
        public override int getKeyboardOriginHeight() => 756;
        public override int getKeyboardWidth() => 1080;
        public override void showCommonContentBoard() { }
    }

    /// <summary>键盘上的一个键：拼音键带按键信息，笔画键带笔画</summary>
    class TestKey : IHasKeyInfo, IHasContent
    {
        /// <summary>
        /// A pinyin key has only `info` set and a stroke key has only `content` set; the other
        /// field stays null.
        /// </summary>
        IKeyInfo info;
        string content;
        public TestKey(IKeyInfo info) => this.info = info;
        public TestKey(string content) => this.content = content;
        public IKeyInfo getIKeyInfo() => info;
        public void setIKeyInfo(IKeyInfo info) => this.info = info;
        public string getContent() => content;
        public void setContent(string content) => this.content = content;
    }

    /// <summary>从构建输出的Assets复制到测试目录的数据库（设备上首次使用时从应用资源复制）</summary>
    class AssetDataBasePath : IDataBasePath
    {
        readonly string path;

        /// <summary>
        /// Copies the asset into `dir` when the asset exists, otherwise the path names a missing
        /// file and `IsExist` is false. `File.Copy` without overwrite throws if the target exists,
        /// so each `dir` must be new.
        /// </summary>
        public AssetDataBasePath(string dir, string name)
        {
            path = Path.Combine(dir, name);
            var asset = Path.Combine(AppContext.BaseDirectory, "Assets", name);
            if (File.Exists(asset))
            {
                File.Copy(asset, path);
            }
        }

        public string getPath() => path;
        /// <summary>
        /// Nothing is created here; the path is returned as it is.
        /// </summary>
        public string getPathAndCreateIfNoExist() => path;
        public bool IsExist() => File.Exists(path);
    }
}
