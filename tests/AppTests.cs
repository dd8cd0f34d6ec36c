/*
 * Drives the settings app through a simulated host: each test starts a new process with
 * Device.App, sends text commands such as "tap", "toggle" and "back", and compares the screen text
 * that comes back. Tests that check effects on the keyboard then open Device.Keyboard on the same
 * data folder, so the keyboard reads what the app stored through AppSet.Instance. Backup tests
 * read the files written under the data folder's external/ImportFile directory. The shared
 * singletons are why the assembly runs tests one at a time.
 */
using System.IO;
using System.Linq;
using Android.OS;
using FenroRa;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 设置应用：宿主像 Android 那样启动 MainActivity（OnCreate → Forms.Init → BraraNoApp），像用户一样点按；
    /// 键盘读应用保存的设置时，在同一数据文件夹上启动键盘（设备上两者同在一个进程）
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// Backup target folder under the host's data folder; the backup tests call Single() on its
        /// listing, so exactly one file must be there after one backup.
        /// </summary>
        static string ImportFolder(global::Host.Host app) => Path.Combine(app.DataFolder, "external", "ImportFile");

        [Fact]
        public void A1_AppStartsOnItsTwoTabs_RowsOpenTheirPages_BackReturns()
        {
            var app = Device.App();
            // Screen text format: a tabs line with the selected tab in brackets, a title line,
            // then one "- " row per tappable item. The app opens on the information tab.
            Assert.Equal("tabs: [tab_info.png]  tab_set.png\ntitle: 信息\n- 启用方法\n- 使用教程\n- 捐赠名单\n- 前往论坛\n- 联系岁寒\n- 关于岁寒", app.Screen());

            Assert.Equal("tabs: tab_info.png  [tab_set.png]\ntitle: 设置\n- 输入设置\n- 管理内容\n- 管理文件\n- 管理主题\n- 错误报告", app.Run("tap tab_set.png"));
            // StartsWith because the input-settings page continues with the switch rows that A3
            // checks.
            Assert.StartsWith("tabs: tab_info.png  [tab_set.png]\ntitle: 输入设置\n模糊音设置\n备份当前布局", app.Run("tap 输入设置"));
            Assert.StartsWith("tabs: tab_info.png  [tab_set.png]\ntitle: 设置\n- 输入设置", app.Run("back"));
            Assert.StartsWith("tabs: [tab_info.png]  tab_set.png\ntitle: 信息\n- 启用方法", app.Run("tap tab_info.png"));
        }

        [Fact]
        public void A2_InformationPagesReachThePlatform()
        {
            var app = Device.App();
            Assert.EndsWith("- 激活岁寒输入法\n- 将岁寒输入法设为默认", app.Run("tap 启用方法"));
            // Platform actions do not navigate; they add a trailing "intent:" or status line, so
            // EndsWith checks only that last line.
            Assert.EndsWith("intent: android.settings.INPUT_METHOD_SETTINGS", app.Run("tap 激活岁寒输入法"));
            Assert.EndsWith("keyboard picker shown", app.Run("tap 将岁寒输入法设为默认"));
            app.Run("back");

            Assert.Contains("title: 使用教程\n- 核心规则说明\n- 岁寒开发之路", app.Run("tap 使用教程"));
            Assert.EndsWith("title: 如何备份词库\nweb: https://www.jianshu.com/p/049c28a4ce7e", app.Run("tap 如何备份词库"));
            // The first back leaves the article page and the second leaves the tutorial list,
            // returning to the information root before the next row is tapped.
            app.Run("back");
            app.Run("back");
            Assert.EndsWith("title: 捐赠名单\nweb: https://www.jianshu.com/p/12cd9b1c2711", app.Run("tap 捐赠名单"));
            app.Run("back");

            Assert.EndsWith("intent: android.intent.action.VIEW https://forum.ime.example", app.Run("tap 前往论坛"));
            // Contains rather than EndsWith, since the chooser line is matched only by its action,
            // target and recipient.
            Assert.Contains("intent: android.intent.action.CHOOSER android.intent.extra.INTENT=android.intent.action.SENDTO mailto:feedback@mail.example", app.Run("tap 联系岁寒"));
            Assert.EndsWith("title: 关于岁寒\n河图 4.0\n[QQ]\n[Telegram]", app.Run("tap 关于岁寒"));
            Assert.Contains("intent: mqqopensdkapi://bizAgent/qm/qr?url=", app.Run("tap QQ"));
            Assert.EndsWith("intent: android.intent.action.VIEW tg://resolve?domain=example_channel", app.Run("tap Telegram"));
        }

        [Fact]
        public void A3_InputSwitchesSaveTheirKeys_AndTheKeyboardAssociatesSpaceSendsAndSuggestsEnglish()
        {
            var app = Device.App();
            app.Run("tap tab_set.png");
            app.Run("tap 输入设置");
            // Each toggle flips one switch row and returns the page; the three switches start off,
            // as the later test's "(off)" rows show for unsaved keys.
            app.Run("toggle 中文联想");
            app.Run("toggle 英文联想");
            Assert.EndsWith("- 中文联想  (on)\n- 英文联想  (on)\n- 使用空格键发送联想词  (on)", app.Run("toggle 使用空格键发送联想词"));
            // Each switch writes its own boolean key at once, while the page is still open.
            Assert.True(AppSet.Instance.getBoolean("IS_CHINESE_ASSOCIATE"));
            Assert.True(AppSet.Instance.getBoolean("IS_ENGLISH_ASSOCIATE"));
            Assert.True(AppSet.Instance.getBoolean("IS_USING_SPACE_SEND_WORD"));

            // The keyboard is opened after the saves, so its hide/show cycle picks up the new
            // values.
            var ime = Device.Keyboard(app);
            ime.Run("swipe N I");
            // This first Settled drains the lookup for the swipe before 你 is tapped.
            Device.Settled(ime);
            ime.Run("tap 你");
            Assert.StartsWith("candidates: 们  好", Device.Settled(ime));
            // With space-send on, space commits the first association after 你, giving "你们"; "|"
            // marks the cursor.
            ime.Run("tap space");
            Assert.Equal("你们|", ime.Run("editor"));

            ime.Run("tap english");
            ime.Run("tap h");
            ime.Run("tap e");
            ime.Run("tap l");
            Assert.StartsWith("candidates: hel  help  hello", Device.Settled(ime));
        }

        [Fact]
        public void A4_FuzzySwitchSavesBlurKey_AndTheKeyboardsNextQueryUsesIt()
        {
            var app = Device.App();
            app.Run("tap tab_set.png");
            app.Run("tap 输入设置");
            app.Run("tap 模糊音设置");
            Assert.Contains("- zh = z  (on)", app.Run("toggle zh = z"));
            // The fuzzy switches are stored together as one string under BLUR_KEY; turning on just
            // this switch must store exactly this value.
            Assert.Equal("00100000000", AppSet.Instance.getStr("BLUR_KEY"));

            var ime = Device.Keyboard(app);
            ime.Run("swipe Z I");
            // The keyboard opened after the save uses the stored fuzzy setting on its very next
            // query.
            Assert.StartsWith("pinyin: zui\ncandidates: 最  追", Device.Settled(ime));
        }

        [Fact]
        public void A5_BackupWritesTheLayoutIntoTheImportFolder_AndItsFilePageListsIt()
        {
            var app = Device.App();
            app.Run("tap tab_set.png");
            app.Run("tap 输入设置");
            // The backup result is the last screen line: a dialog whose title, message and button
            // are separated by " | ".
            var dialog = app.Run("tap 备份当前布局").Split('\n').Last();
            Assert.Matches(@"^dialog: 通知 \| 当前布局已备份到文件空间，文件名为(布局_.*\.bj)。 \| \[前往查看\]$", dialog);

            var file = Directory.GetFiles(ImportFolder(app)).Single();
            Assert.Contains(Path.GetFileName(file), dialog);
            // With no custom layout saved, the backup content is the current KeyFactory matrix
            // serialized by MatrixToString.
            Assert.Equal(CostumKeyFactory.MatrixToString(KeyFactory.Instance.KeyMatrix), File.ReadAllText(file));
            // The dialog's button opens the file page, whose last row names the new file.
            Assert.EndsWith("- " + Path.GetFileName(file), app.Run("tap 前往查看"));
        }

        [Fact]
        public void BackupWritesTheAppliedCustomLayout()
        {
            var app = Device.App();
            // When CURRENT_BJ holds text, the backup must be that text verbatim rather than a
            // serialized matrix.
            AppSet.Instance.save("CURRENT_BJ", "自定义的布局");
            app.Run("tap tab_set.png");
            app.Run("tap 输入设置");
            app.Run("tap 备份当前布局");
            Assert.Equal("自定义的布局", File.ReadAllText(Directory.GetFiles(ImportFolder(app)).Single()));
        }

        [Fact]
        public void A9_ErrorReportShowsTheLastReport()
        {
            var app = Device.App();
            // Two reports in a row; the page must show only the later one, with both its message
            // and exception type, and nothing of the first.
            ErrorReporter.Report("第一个错误");
            ErrorReporter.Report(new System.InvalidOperationException("第二个错误"));
            app.Run("tap tab_set.png");
            var screen = app.Run("tap 错误报告");
            Assert.StartsWith("tabs: tab_info.png  [tab_set.png]\ntitle: 错误报告\n", screen);
            Assert.Contains("第二个错误\n", screen);
            Assert.Contains("System.InvalidOperationException: 第二个错误", screen);
            Assert.DoesNotContain("第一个错误", screen);
        }

        [Fact]
        public void LeavingTheSwitchPagesUnchangedKeepsTheSettings()
        {
            var app = Device.App();
            // Values saved before the pages are opened; the pages must show them and leave them
            // unchanged when left without a toggle, while the never-saved Chinese key still reads
            // false.
            AppSet.Instance.save("IS_ENGLISH_ASSOCIATE", true);
            AppSet.Instance.save("BLUR_KEY", "00010000000");
            app.Run("tap tab_set.png");
            Assert.EndsWith("- 中文联想  (off)\n- 英文联想  (on)\n- 使用空格键发送联想词  (off)", app.Run("tap 输入设置"));
            Assert.Contains("- n = l  (on)", app.Run("tap 模糊音设置"));
            app.Run("back");
            Assert.StartsWith("tabs: tab_info.png  [tab_set.png]\ntitle: 设置", app.Run("back"));

            Assert.True(AppSet.Instance.getBoolean("IS_ENGLISH_ASSOCIATE"));
            Assert.False(AppSet.Instance.getBoolean("IS_CHINESE_ASSOCIATE"));
            Assert.Equal("00010000000", AppSet.Instance.getStr("BLUR_KEY"));
        }
    }
}
