/*
 * Each test gets a fresh app from Device.App, places input files in the external ImportFile or
 * ThemeFile folder, and drives the pages with text commands passed to Run, whose returned screen
 * text is asserted on. Device.Settled reads the screen again wherever results arrive later, such
 * as import dialogs, candidates and picked images. Device.Keyboard then starts the keyboard over
 * the same data, which checks that what the app saved reaches it. Folder, Rows and Loaded are the
 * shared helpers for external paths, single-column SQLite reads and waiting on the theme editor.
 * Two tests call the import parser and the content tables directly instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.OS;
using CyroLix;
using FenroRa;
using SQLite;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 设置应用的文件空间、主题、内容与分享来的文件：宿主启动 MainActivity，像用户一样点按；
    /// 结果从屏幕、文件、设置与表中读出，键盘在同一数据文件夹上启动（设备上两者同在一个进程）
    /// </summary>
    public class AppFilesTests
    {
        /// <summary>主题编辑页：编辑项在一个延时之后由后台线程加出</summary>
        static string Loaded(global::Host.Host app, string tap)
        {
            // Stops at the first screen that contains 背景图, the last editor item. After 50 tries it
            // returns the last screen anyway, so the caller's assertion fails instead of the loop
            // hanging.
            string screen = app.Run(tap);
            for (int i = 0; i < 50 && !screen.Contains("背景图"); i++) screen = Device.Settled(app);
            return screen;
        }

        /// <summary>
        /// For example Folder(app, "ImportFile") is &lt;data&gt;/external/ImportFile, the folder
        /// the 管理文件 page lists.
        /// </summary>
        static string Folder(global::Host.Host app, string name) => Path.Combine(app.DataFolder, "external", name);

        /// <summary>
        /// App databases sit under &lt;data&gt;/files, so "ciku1.db" resolves to
        /// &lt;data&gt;/files/ciku1.db.
        /// </summary>
        static List<string> Rows(global::Host.Host app, string db, string sql) => Rows(Path.Combine(app.DataFolder, "files", db), sql);

        static List<string> Rows(string file, string sql)
        {
            // QueryScalars gives the first column of every row, so the SQL must select one column.
            // The connection is disposed after each query.
            using (var c = new SQLiteConnection(file))
                return c.QueryScalars<string>(sql);
        }


        /// <summary>
        /// Four rows of seven keys separated by 、. Row three starts f、j, where the default board
        /// starts J  F, and row four has [] where the default board shows bihua and delete.
        /// </summary>
        const string Layout = "w、z、u、i、v、c、s\nq、y、a、o、e、r、p\nf、j、g、h、d、k、l\n[]、t、x、b、n、m、[]\n";

        [Fact]
        public void A6_TextDictionaryImportsItsWordsIntoCiku1_TheKeyboardFindsThem_ClearingImportedWordsRemovesThem()
        {
            var app = Device.App();
            // 第二行不合任何格式：跳过，不报错
            File.WriteAllText(Path.Combine(Folder(app, "ImportFile"), "词.txt"), "'ce'shi 测试\n坏行\n");
            app.Run("tap tab_set.png");
            // The file written above is the only entry listed.
            Assert.EndsWith("title: 管理文件\ntoolbar: [编辑]  []\n- 词.txt", app.Run("tap 管理文件"));
            // A .txt file offers the five word-list formats;
            // DictionaryImportFormatsAndTheLinesTheySkip checks the same formats on the parser
            // directly.
            Assert.EndsWith("- 预览内容\n- 格式1：'pin'yin 拼音\n- 格式2：拼音 'pin'yin\n- 格式3：拼音 pin|yin 123\n- 格式4：拼音(pin|yin)123\n- 格式5：拼音    123 pin yin\n- 发送该文件\nprogress 0 %",
                app.Run("tap 词.txt"));
            // The preview shows the raw file, including the bad line.
            Assert.EndsWith("title: \n'ce'shi 测试\n坏行\n", app.Run("tap 预览内容"));
            app.Run("back");

            app.Run("tap 格式1：'pin'yin 拼音");
            var screen = Device.Settled(app);
            // Once settled, the progress line is gone and only the completion dialog remains.
            Assert.DoesNotContain("progress", screen);
            Assert.EndsWith("dialog: 通知 | 词条文件已经导入完毕； | [确定]", screen);
            // Only the good line becomes a row in ciku1.db.
            Assert.Equal(new[] { "测试" }, Rows(app, "ciku1.db", "select str from ci"));

            var ime = Device.Keyboard(app);
            ime.Run("swipe C E");
            ime.Run("swipe S P I");
            Assert.Contains("candidates: 测试", Device.Settled(ime));

            // Two backs lead back to the settings list, from where 管理内容 holds the clear button.
            app.Run("back");
            app.Run("back");
            app.Run("tap 管理内容");
            app.Run("tap 清空导入词");
            Assert.EndsWith("dialog: 通知 | 导入词已清空 | [确定]", Device.Settled(app));
            Assert.Empty(Rows(app, "ciku1.db", "select str from ci"));
            // The same two swipes are repeated after clearing, so the missing candidate comes from
            // the cleared table alone.
            ime = Device.Keyboard(app);
            ime.Run("swipe C E");
            ime.Run("swipe S P I");
            Assert.DoesNotContain("测试", Device.Settled(ime));
        }

        [Fact]
        public void A6_ContentFileGoesIntoItsFourTables_TheKeyboardBoardsAndFastContentShowIt()
        {
            var app = Device.App();
            // Each line is code=>text. The second code is not letters, which matters only for
            // 快捷文本.
            File.WriteAllText(Path.Combine(Folder(app, "ImportFile"), "内容.fydk"), "zfb=>支付宝账号\n表情=>(^_^)\n");
            app.Run("tap tab_set.png");
            app.Run("tap 管理文件");
            Assert.EndsWith("- 预览内容\n- 导入到符号键盘\n- 导入到颜文字键盘\n- 导入到常用短语键盘\n- 导入到快捷文本\n- 发送该文件\nprogress 0 %", app.Run("tap 内容.fydk"));
            // The same file is imported into each of the three boards, and each dialog is
            // dismissed before the next tap.
            foreach (var board in new[] { "符号键盘", "颜文字键盘", "常用短语键盘" })
            {
                Assert.EndsWith("dialog: 通知 | 文件已经导入完毕； | [确定]", app.Run("tap 导入到" + board));
                app.Run("tap 确定");
            }
            // 快捷文本的编码只能是小写字母：“表情”一行被忽略
            Assert.EndsWith("dialog: 通知 | 文件已经导入完毕,所有代码不为英文字母的条目已被自动忽略。 | [确定]", app.Run("tap 导入到快捷文本"));
            // Each board table holds both lines. With fre descending, 表情 comes before zfb, the
            // reverse of the file order.
            foreach (var table in new[] { "singlesymbol", "emotion", "commoncontent" })
                Assert.Equal(new[] { "表情=>(^_^)", "zfb=>支付宝账号" }, Rows(app, "ciku.db", $"select string from {table} order by fre desc"));
            // fastcontent keeps only the letter code.
            Assert.Equal(new[] { "zfb=>支付宝账号" }, Rows(app, "ciku.db", "select string from fastcontent"));

            var ime = Device.Keyboard(app);
            // The code before => shows as a class on the board, after the built-in first class (最近
            // here, 剪切板 on the phrase board).
            Assert.Contains("最近  表情  zfb", ime.Run("tap symbol"));
            Assert.Contains("(^_^)", ime.Run("tap smile"));
            Assert.Contains("剪切板  表情  zfb", ime.Run("tap commoncontentbutton"));
            // Typing the code z, f, b on the Chinese board brings up the fast-content text as a
            // candidate.
            ime.Run("tap chinese");
            ime.Run("tap Z");
            ime.Run("tap F");
            ime.Run("tap B");
            Assert.Contains("candidates: 支付宝账号", Device.Settled(ime));
        }

        [Fact]
        public void A6_LayoutFileIsAppliedOrEditedAndSaved_TheKeyboardIsBuiltWithIt()
        {
            var app = Device.App();
            var file = Path.Combine(Folder(app, "ImportFile"), "布局.bj");
            File.WriteAllText(file, Layout);
            app.Run("tap tab_set.png");
            app.Run("tap 管理文件");
            Assert.EndsWith("- 编辑内容\n- 导入到键盘布局\n- 发送该文件\nprogress 0 %", app.Run("tap 布局.bj"));
            Assert.EndsWith("dialog: 通知 | 键盘布局已导入。 | [确定]", app.Run("tap 导入到键盘布局"));
            // The new row three, with F before J, reaches the keyboard right after importing.
            Assert.Contains("\nF  J  G  H  D  K  L\n", Device.Keyboard(app).Screen());

            app.Run("tap 确定");
            // The editor shows the file's text between < and >.
            Assert.EndsWith("title: 编辑内容\ntoolbar: [保存]\n<" + Layout + ">", app.Run("tap 编辑内容"));
            var edited = Layout.Replace("g、h", "h、g");
            // Newlines are sent as the two characters \n so that the whole layout fits in one type
            // command.
            app.Run("type editor " + edited.Replace("\n", "\\n"));
            Assert.EndsWith("dialog: 通知 | 键盘布局已导入。 | [确定]", app.Run("tap 保存"));
            // Saving writes the edited text back to the same file and re-imports it, so G and H
            // swap on the keyboard.
            Assert.Equal(edited, File.ReadAllText(file));
            Assert.Contains("\nF  J  H  G  D  K  L\n", Device.Keyboard(app).Screen());

            // 不合规则的布局：提示失败，文件照存，键盘仍用上一个布局
            app.Run("tap 确定");
            // Removing 、p leaves six keys in row 2.
            app.Run("type editor " + edited.Replace("、p\n", "\n").Replace("\n", "\\n"));
            Assert.EndsWith("dialog: 通知 | 键盘布局导入失败，第2行的键位数量过多。 | [确定]", app.Run("tap 保存"));
            // CURRENT_BJ still holds the last layout that imported, not the rejected text.
            Assert.Equal(edited, AppSet.Instance.getStr("CURRENT_BJ"));
        }

        [Fact]
        public void A6_DatabaseFileReplacesTheDictionary_IsSharedAndDeleted()
        {
            var app = Device.App();
            var file = Path.Combine(Folder(app, "ImportFile"), "词库.db");
            // Starts from the bundled ciku.db so that the imported file has the expected tables.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Assets", "ciku.db"), file);
            // The column values match what the parser test expects for 测试: word, cA, ei, then the
            // remaining columns.
            using (var c = new SQLiteConnection(file)) c.Execute("insert into ci values('测试', 'cA', 'ei', 500, '', 0)");
            app.Run("tap tab_set.png");
            app.Run("tap 管理文件");
            // A .db file offers only importing into the dictionary and sending.
            Assert.EndsWith("title: 选择操作\n- 导入到词库\n- 发送该文件\nprogress 0 %", app.Run("tap 词库.db"));
            Assert.EndsWith("dialog: 通知 | 词库已导入。 | [确定]", app.Run("tap 导入到词库"));
            // The app's own ciku.db now contains the row added to the imported file.
            Assert.Equal(new[] { "测试" }, Rows(app, "ciku.db", "select str from ci where str = '测试'"));
            var ime = Device.Keyboard(app);
            ime.Run("swipe C E");
            ime.Run("swipe S P I");
            Assert.Contains("candidates: 测试", Device.Settled(ime));

            app.Run("tap 确定");
            // Sending wraps a SEND intent of any type in a chooser. The stream URI is the
            // fileprovider authority followed directly by the file's absolute path.
            Assert.EndsWith("intent: android.intent.action.CHOOSER android.intent.extra.INTENT=android.intent.action.SEND */* android.intent.extra.TITLE= "
                + "android.intent.extra.STREAM=content://com.brarano.version4.fileprovider" + file + " android.intent.extra.TITLE=Share", app.Run("tap 发送该文件"));
            app.Run("back");
            // 不在编辑时删除项不可用
            Assert.False(((NavigationPage)((TabbedPage)Application.Current.MainPage).CurrentPage).CurrentPage.ToolbarItems[1].IsEnabled);
            // Entering edit mode turns 编辑 into 取消 and enables 删除; tapping a file then selects it
            // for deletion.
            Assert.Contains("toolbar: [取消]  [删除]", app.Run("tap 编辑"));
            app.Run("tap 词库.db");
            Assert.EndsWith("title: 管理文件\ntoolbar: [取消]  [删除]", app.Run("tap 删除"));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void A7_DefaultThemeIsListed_ItsColourAndPictureAreSaved_ApplyingItReachesTheKeyboard_ExportAndCopy()
        {
            var app = Device.App();
            app.Run("tap tab_set.png");
            Assert.EndsWith("title: 管理主题\ntoolbar: [编辑]  []\n- 系统默认主题.th", app.Run("tap 管理主题"));
            var theme = Path.Combine(Folder(app, "ThemeFile"), "系统默认主题.th");
            Assert.Equal("系统默认主题.th", AppSet.Instance.getStr("CURRENT_THEME"));
            // The editor's items are added later by a background thread, so it is opened through
            // Loaded.
            string screen = Loaded(app, "tap 系统默认主题.th");
            // The editor previews the keyboard rows, each prefixed with "| ".
            Assert.StartsWith("tabs: tab_info.png  [tab_set.png]\ntitle: 主题编辑\ntoolbar: [应用]  [导出]  [主题信息]  [据此新建]\n"
                + "| chinese  english  symbol  smile  commoncontentbutton  emoji  nextkeyboardbutton  logo  down\n| W  Z  U  I  V  C  S\n", screen);
            Assert.Contains("\n键盘前景色\n键盘背景色\n被按时的底色\n笔画颜色\n背景图\n", screen);

            // The colour editor shows one line per channel with hex values and a slider; the
            // default starts opaque with red at 0.
            Assert.Contains("A:0xFF  0xFF  slider 255\nR:0x00  0x00  slider 0\n", app.Run("tap 键盘前景色"));
            app.Run("type redSlider 255");
            Assert.DoesNotContain("slider", app.Run("tap boxView"));
            // -65536 is 0xFFFF0000 read as a signed int: alpha and red at 0xFF, green and blue at
            // 0.
            Assert.Equal(new[] { "-65536" }, Rows(theme, "select color from newStyle where name = 'color8'"));

            // 选的图 768x1536：背景图按原比例缩到 1024 高
            using (var png = File.Create(Path.Combine(app.DataFolder, "picked.png")))
                Android.Graphics.Bitmap.CreateBitmap(768, 1536, Android.Graphics.Bitmap.Config.Argb8888).Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, png);
            // Tapping 背景图 opens an image picker; Settled waits until the picked image has been
            // stored.
            Assert.Contains("intent: android.intent.action.CHOOSER android.intent.extra.INTENT=android.intent.action.GET_CONTENT image/*", app.Run("tap 背景图"));
            Device.Settled(app);
            byte[] picture;
            using (var c = new SQLiteConnection(theme)) picture = c.ExecuteScalar<byte[]>("select content from picture where key = 'background'");
            var stored = Android.Graphics.BitmapFactory.DecodeByteArray(picture, 0, picture.Length);
            // 1536 scaled to 1024 is a factor of 2/3, so the width becomes 768 × 2/3 = 512.
            Assert.Equal((512, 1024), (stored.Width, stored.Height));

            // Applying counts as a change even when the same theme is already current, so the
            // counter goes up by one.
            int count = AppSet.Instance.getInt("THEME_CHANGE_COUNT");
            Assert.EndsWith("dialog: 通知 | 已将系统默认主题.th设为当前主题 | [确定]", app.Run("tap 应用"));
            Assert.Equal("系统默认主题.th", AppSet.Instance.getStr("CURRENT_THEME"));
            Assert.Equal(count + 1, AppSet.Instance.getInt("THEME_CHANGE_COUNT"));
            Device.Keyboard(app);
            // The keyboard's W key is drawn in the saved colour, and exactly one view carries the
            // stored background bitmap.
            Assert.Equal(-65536, (int)Device.Views().OfType<Android.Widget.TextView>().First(v => v.Text == "W").Paint.Color);
            Assert.Equal(1024, Device.Views().Select(v => v.Background).OfType<Android.Graphics.Drawables.BitmapDrawable>().Single().Bitmap.Height);

            app.Run("tap 确定");
            Assert.EndsWith("android.intent.extra.STREAM=content://com.brarano.version4.fileprovider" + theme + " android.intent.extra.TITLE=Share", app.Run("tap 导出"));
            Assert.EndsWith("title: 主题信息", app.Run("tap 主题信息"));
            app.Run("back");
            // 不填新名字：用原名，不能覆盖原文件，加上“副本”
            Assert.EndsWith("dialog: 通知 | 请输入新的主题名 | [确定] | [取消] <系统默认主题:>", app.Run("tap 据此新建"));
            app.Run("tap 确定");
            app.Run("back");
            app.Run("back");
            // The copy is listed with " 副本" added to the name.
            Assert.EndsWith("- 系统默认主题.th\n- 系统默认主题 副本.th", app.Run("tap 管理主题"));
        }

        [Fact]
        public void A8_EachContentKindIsAddedListedCheckedPutFirstDeletedAndExported()
        {
            var app = Device.App();
            app.Run("tap tab_set.png");
            app.Run("tap 管理内容");
            // Each tuple is board row, class and text; an empty class skips typing into field 1.
            foreach (var (row, kind, text) in new[] { ("符号键盘", "星", "★"), ("符号键盘", "星", "☆"), ("颜文字键盘", "", "(^_^)"), ("常用短语键盘", "问候", "你好呀"), ("快捷文本", "ZFB", "支付宝账号") })
            {
                // Field 1 is the class (or the code for 快捷文本) and field 2 is the text.
                if (kind.Length > 0) app.Run($"type {row}/1 {kind}");
                app.Run($"type {row}/2 {text}");
                app.Run($"tap {row}/导入");
            }
            // With no class typed, the entry is filed as 未分类.
            Assert.EndsWith("- ( )  未分类=>(^_^)\n[全选]  [反选]  [置顶]  [删除]", app.Run("tap 颜文字键盘/管理"));
            app.Run("back");
            Assert.EndsWith("- ( )  问候=>你好呀\n[全选]  [反选]  [置顶]  [删除]", app.Run("tap 常用短语键盘/管理"));
            app.Run("back");
            // The code typed as ZFB is stored in lower case.
            Assert.EndsWith("- ( )  zfb=>支付宝账号\n[全选]  [反选]  [置顶]  [删除]", app.Run("tap 快捷文本/管理"));
            app.Run("back");
            // The later ☆ is listed above ★.
            Assert.EndsWith("title: 管理符号键盘\ntoolbar: [导出]\n- ( )  星=>☆\n- ( )  星=>★\n[全选]  [反选]  [置顶]  [删除]", app.Run("tap 符号键盘/管理"));

            // toggle marks an entry as checked, shown as (x).
            Assert.Contains("- ( )  星=>☆\n- (x)  星=>★", app.Run("toggle 星=>★"));
            // 置顶 moves the checked entry to the top and clears its mark.
            Assert.Contains("- ( )  星=>★\n- ( )  星=>☆", app.Run("tap 置顶"));
            app.Run("toggle 星=>☆");
            Assert.EndsWith("- ( )  星=>★\n[全选]  [反选]  [置顶]  [删除]", app.Run("tap 删除"));
            app.Run("tap 全选");
            // With every entry selected, exporting writes 导出文件.fydk under files, one class=>text
            // line per entry, and shares it.
            Assert.Contains("android.intent.extra.STREAM=content://com.brarano.version4.fileprovider" + Path.Combine(app.DataFolder, "files", "导出文件.fydk"), app.Run("tap 导出"));
            Assert.Equal("星=>★\n", File.ReadAllText(Path.Combine(app.DataFolder, "files", "导出文件.fydk")));
        }

        [Fact]
        public void A8_LittleBoardSetUpSavesSixCellsEachSide_TheKeyboardsLittleBoardsShowThem()
        {
            var app = Device.App();
            app.Run("tap tab_set.png");
            app.Run("tap 管理内容");
            app.Run("tap 自定义符号子键盘");
            // Rows one and two are the left little board and rows three and four the right one,
            // three cells each.
            Assert.EndsWith("title: 自定义符号子键盘\n<:“>  <:！>  <:：>\n<:《>  <:，>  <:@>\n<:；>  <:？>  <:”>\n<:、>  <:。>  <:》>", Device.Settled(app));
            app.Run("type leftBoard/2 【");
            // 留空一格：右边不保存，仍是原来的
            app.Run("type rightBoard/2");
            // Each side is saved as two rows of three cells, with spaces between cells and a tab
            // between rows; only cell 2 of the left side changed.
            Assert.Equal("“ 【 ：\t《 ， @", AppSet.Instance.getStr("LITTLE_BORAD_SET_KEY_LEFT"));
            Assert.Equal("； ？ ”\t、 。 》", AppSet.Instance.getStr("LITTLE_BORAD_SET_KEY_RIGHT"));

            var ime = Device.Keyboard(app);
            // The key sits in the centre of its board, so a drag picks the neighbouring cell: ， up
            // gives 【, 。 up gives ？, and ， left gives 《.
            ime.Run("drag ， up");
            ime.Run("drag 。 up");
            ime.Run("drag ， left");
            // The editor text ends with | marking the cursor.
            Assert.Equal("【？《|", ime.Run("editor"));
        }

        [Fact]
        public void A10_SharedFileIsCopiedIntoItsFolder_AndItsPageOpens()
        {
            // Shared files come from outside the app's data folder.
            var shared = Directory.CreateTempSubdirectory("shared").FullName;
            var theme = Path.Combine(shared, "分享.th");
            // Builds a minimal theme with only the three tables the theme pages read.
            using (var c = new SQLiteConnection(theme))
            {
                c.Execute("create table newStyle(name text, color int)");
                c.Execute("create table picture(key text, content blob)");
                c.Execute("create table themeInfo(time text, themeName text, version text, authorName text, email text, brief text, config text)");
                c.Execute("insert into themeInfo values('2024-01-01', '红字', '1.0', '作者甲', 'a@mail.example', '红色的字', '')");
            }
            // Starting with a shared file copies it into the folder for its extension and opens
            // the matching management page.
            var app = Device.App(theme);
            Assert.Equal("tabs: tab_info.png  [tab_set.png]\ntitle: 管理主题\ntoolbar: [编辑]  []\n- 分享.th", app.Screen());
            // The copy is byte for byte the same as the shared file.
            Assert.Equal(File.ReadAllBytes(theme), File.ReadAllBytes(Path.Combine(Folder(app, "ThemeFile"), "分享.th")));
            Loaded(app, "tap 分享.th");
            // The theme information page shows the fields of the themeInfo row.
            Assert.EndsWith("title: 主题信息\n- 作者甲  时间:2024-01-01\n主题名:红字\n版本号:1.0\n联系方式:a@mail.example\n简介:红色的字", app.Run("tap 主题信息"));

            var words = Path.Combine(shared, "分享.txt");
            File.WriteAllText(words, "'ce'shi 测试\n");
            // A shared .txt goes to ImportFile and opens 管理文件 instead.
            app = Device.App(words);
            Assert.Equal("tabs: tab_info.png  [tab_set.png]\ntitle: 管理文件\ntoolbar: [编辑]  []\n- 分享.txt", app.Screen());
            Assert.Equal("'ce'shi 测试\n", File.ReadAllText(Path.Combine(Folder(app, "ImportFile"), "分享.txt")));
        }

        /// <summary>导入页的五种词条格式，以及跳过的行：字数与音节数不等、单字、缺一栏</summary>
        [Fact]
        public void DictionaryImportFormatsAndTheLinesTheySkip()
        {
            // Builds a transformer from its two separator arguments, then applies the given
            // settings before it is used.
            CikuTranformer Format(string first, string second, Action<CikuTranformer> set) { var t = new CikuTranformer(first, second); set(t); return t; }
            // One entry per import format, paired with a line in that format.
            var formats = new[]
            {
                (Format(" ", "'", t => t.setPYInFront(true)), "'ce'shi 测试"),
                (Format(" ", "'", t => t.setPYInFront(false)), "测试 'ce'shi"),
                (Format(" ", "|", t => t.setPYInFront(false)), "测试 ce|shi 123"),
                (Format(" ", "|", t => { t.shoulbeReplace("()"); t.setPYInFront(false); }), "测试(ce|shi)123"),
                (Format("\t", " ", t => t.setIndex(0, 2)), "测试\t123\tce shi"),
            };
            foreach (var (tranformer, line) in formats)
            {
                var word = tranformer.tranform(line);
                // Every format gives the same word with shengmu cA and yunmu ei.
                Assert.Equal(("测试", "cA", "ei"), (word.getWord(), word.getShengmu(), word.getYunmu()));
            }
            var first = formats[0].Item1;
            // Tabs and spaces around the fields are tolerated.
            Assert.Equal("测试", first.tranform("\t'ce'shi\t测试 ").getWord());
            // One syllable for two characters gives null, as does a single character and a line
            // without its pinyin column.
            Assert.Null(first.tranform("'ce 测试"));
            Assert.Null(first.tranform("'ce 测"));
            Assert.Null(first.tranform("测试"));
            // The fifth format splits on tabs, so a space-separated line gives null.
            Assert.Null(formats[4].Item1.tranform("测试 123 ce shi"));
        }

        /// <summary>管理内容的输入：分类超过三个字、空内容、快捷文本的编码不是字母，都只提示，什么也不存</summary>
        [Fact]
        public void ContentEntriesRefuseLongClassesEmptyTextAndNonLetterCodes()
        {
            var app = Device.App();
            app.Run("tap tab_set.png");
            app.Run("tap 管理内容");
            // A four-character class is too long, since at most three are allowed.
            app.Run("type 符号键盘/1 四个字的");
            app.Run("type 符号键盘/2 ★");
            Assert.EndsWith("dialog: 警告 | 分类名请勿超过三个字！ | [知道了]", app.Run("tap 符号键盘/导入"));
            app.Run("tap 知道了");
            // Importing with nothing typed is refused.
            Assert.EndsWith("dialog: 警告 | 请勿导入空内容！ | [知道了]", app.Run("tap 颜文字键盘/导入"));
            app.Run("tap 知道了");
            // A code with a digit is refused for 快捷文本.
            app.Run("type 快捷文本/1 z1");
            app.Run("type 快捷文本/2 支付宝账号");
            Assert.EndsWith("dialog: 警告 | 编码仅能为英文字母 | [知道了]\n", app.Run("tap 快捷文本/导入") + "\n");
            // The typed code and text stay in their fields after dismissing the warning.
            Assert.Contains("- 快捷文本  [管理]  <编码:z1>  <:支付宝账号>  [导入]", app.Run("tap 知道了"));
            // None of the three refused entries reached its table.
            Assert.Empty(new ContentSQLiteLayer<SingleSymbol>().getAllWords().Result);
            Assert.Empty(new ContentSQLiteLayer<Emotion>().getAllWords().Result);
            Assert.Empty(new ContentSQLiteLayer<FastContent>().getAllWords().Result);
        }
    }
}
