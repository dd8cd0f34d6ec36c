using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CyroLix;
using CyroLix.custom;
using CyroLix.LittePage;
using CyroLix.Model;
using CyroLix.NewInterface;
using CyroLix.ViewModel;
using FenroRa;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 设置应用（CyroLix）：从 BraraNoApp 的两个标签页出发，像用户点按一样打开各页面
    /// </summary>
    public class CyroLixTests
    {
        static BraraNoApp StartApp()
        {
            FormsTestPlatform.Init();
            CyroLixTestServices.Register();
            return new BraraNoApp();
        }

        /// <summary>
        /// 取得标签页，并像显示时一样加载它的列表
        /// </summary>
        static NavigationPage Tab(BraraNoApp app, int index)
        {
            var tab = (NavigationPage)((TabbedPage)app.MainPage).Children[index];
            tab.CurrentPage.SendAppearing();
            return tab;
        }

        static string Text(object row) => row is Item item ? item.Text : (row as FileItem)?.Text;

        static List<string> Rows(Page page) => page.FindByName<ListView>("ItemsListView").ItemsSource.Cast<object>().Select(Text).ToList();

        /// <summary>
        /// 点按当前页列表中的一行，返回之后显示的页面
        /// </summary>
        static Page Tap(NavigationPage tab, string text)
        {
            var list = tab.CurrentPage.FindByName<ListView>("ItemsListView");
            list.SelectedItem = list.ItemsSource.Cast<object>().First(i => Text(i) == text);
            tab.CurrentPage.SendAppearing();
            return tab.CurrentPage;
        }

        static Button Button(Page page, string text) => page.Descendants().OfType<Button>().First(b => b.Text == text);

        static void Activate(ToolbarItem item) => ((IMenuItemController)item).Activate();

        static async Task Until(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
                await Task.Delay(50);
            Assert.True(done());
        }

        [Fact]
        public async Task InformationTabOpensItsPages()
        {
            var tab = Tab(StartApp(), 0);
            Assert.Equal(new[] { "启用方法", "使用教程", "捐赠名单", "前往论坛", "联系岁寒", "关于岁寒" }, Rows(tab.CurrentPage));

            Assert.Equal(new[] { "激活岁寒输入法", "将岁寒输入法设为默认" }, Rows(Tap(tab, "启用方法")));
            await tab.PopAsync();
            var course = Tap(tab, "使用教程");
            Assert.Equal("使用教程", course.Title);
            Assert.Contains("文件浏览器访问文件", Rows(course));
            await tab.PopAsync();
            var vote = Tap(tab, "捐赠名单");
            Assert.Equal("https://www.jianshu.com/p/12cd9b1c2711", ((UrlWebViewSource)vote.FindByName<WebView>("webView").Source).Url);
            await tab.PopAsync();
            var about = Tap(tab, "关于岁寒");
            Assert.IsType<AboutPage>(about);
            Assert.Equal("测试版本", about.FindByName<Label>("label").Text);
        }

        [Fact]
        public async Task SettingsTabOpensInputSetAndErrorReport()
        {
            var tab = Tab(StartApp(), 1);
            Assert.Equal(new[] { "输入设置", "管理内容", "管理文件", "管理主题", "错误报告" }, Rows(tab.CurrentPage));
            ErrorReporter.Report("测试错误");
            Assert.Contains("测试错误", Tap(tab, "错误报告").FindByName<Label>("lable").Text);
            await tab.PopAsync();

            // 输入设置：开关显示已存的值，拨动即保存
            var appSet = DependencyService.Get<IAppSet>();
            appSet.save("IS_ENGLISH_ASSOCIATE", true);
            var input = (ContentPage)Tap(tab, "输入设置");
            var switches = (BaseSwitchItemsViewModel)input.FindByName<SwitchItemsListView>("listView").BindingContext;
            Assert.Equal(new[] { "中文联想", "英文联想", "使用空格键发送联想词" }, switches.Items.Select(i => i.Text));
            Assert.True(switches.Items[1].On);
            switches.Items[0].On = true;
            Assert.True(appSet.getBoolean("IS_CHINESE_ASSOCIATE"));

            // 点“模糊音设置”打开模糊音页
            var blurRow = (StackLayout)((StackLayout)((StackLayout)input.Content).Children[0]).Children[0];
            ((TapGestureRecognizer)blurRow.GestureRecognizers[0]).SendTapped(blurRow);
            var blur = Assert.IsType<NewBlurSetPage>(tab.CurrentPage);
            blur.SendAppearing();
            Assert.Equal("模糊音设置", blur.Title);
            var pairs = (BaseSwitchItemsViewModel)blur.FindByName<SwitchItemsListView>("listView").BindingContext;
            Assert.Equal(BlurPinYins.BLUR_PIN_YIN_PAIRS.Length, pairs.Items.Count);
            pairs.Items[3].On = true;
            Assert.Equal("00010000000", appSet.getStr("BLUR_KEY"));
        }

        [Fact]
        public async Task ContentPagesManageImportedSymbolsAndLittleBoards()
        {
            var tab = Tab(StartApp(), 1);
            new ContentSQLiteLayer<SingleSymbol>().insert("★");
            var content = Tap(tab, "管理内容");
            var rows = ((ContentManageItemsViewModel)content.FindByName<ListView>("ItemsListView").BindingContext).Items;
            Assert.Equal(new[] { "符号键盘", "颜文字键盘", "常用短语键盘", "快捷文本" }, rows.Select(r => r.Text));

            // 管理符号键盘：列表显示已导入的符号，全选后删除
            rows[0].OpenManageCommand.Execute(null);
            var manage = Assert.IsType<ManageImportSymbolPage>(tab.CurrentPage);
            Assert.Equal("管理符号键盘", manage.Title);
            var list = manage.FindByName<ListView>("ItemsListView");
            Assert.Equal(new[] { "★" }, list.ItemsSource.Cast<CheckItem>().Select(i => i.Word));
            Button(manage, "全选").SendClicked();
            Button(manage, "删除").SendClicked();
            Assert.Empty(list.ItemsSource.Cast<CheckItem>());
            await tab.PopAsync();

            // 符号子键盘：两个 2x3 的格子显示默认符号并保存，改一格即保存
            Button(content, "自定义符号子键盘").SendClicked();
            await Until(() => tab.CurrentPage is LittleBoardSetPage);
            var left = tab.CurrentPage.FindByName<LittleBoardSetView>("leftBoard").FindByName<Grid>("grid");
            Assert.Equal(LittleBoardSet.BOARD1.SelectMany(r => r), left.Children.Cast<Entry>().Select(e => e.Text));
            ((Entry)left.Children[0]).Text = "【";
            Assert.StartsWith("【 ！ ：", DependencyService.Get<IAppSet>().getStr("LITTLE_BORAD_SET_KEY_LEFT"));
            Assert.Equal(new LittleBoardSet().matrixToString(LittleBoardSet.BOARD2), DependencyService.Get<IAppSet>().getStr("LITTLE_BORAD_SET_KEY_RIGHT"));
        }

        [Fact]
        public async Task FilePagesOpenPreviewEditAndDelete()
        {
            var tab = Tab(StartApp(), 1);
            var import = DependencyService.Get<IImportFilesDirectoryPath>();
            File.WriteAllText(import.getPath("词.txt"), "'ni'hao 你好\n");
            File.WriteAllText(import.getPath("布局.bj"), "布局内容");
            var files = Tap(tab, "管理文件");
            Assert.Equal(new[] { "布局.bj", "词.txt" }, Rows(files));

            // 文本文件：可预览，可按 5 种格式导入，可发送
            var txt = Tap(tab, "词.txt");
            Assert.Equal("选择操作", txt.Title);
            Assert.Equal(7, Rows(txt).Count);
            Assert.Equal("'ni'hao 你好\n", Tap(tab, "预览内容").FindByName<Label>("lable").Text);
            await tab.PopAsync();
            await tab.PopAsync();

            // 布局文件：编辑内容
            Assert.Equal(new[] { "编辑内容", "导入到键盘布局", "发送该文件" }, Rows(Tap(tab, "布局.bj")));
            Assert.Equal("布局内容", Tap(tab, "编辑内容").FindByName<Editor>("editor").Text);
            await tab.PopAsync();
            await tab.PopAsync();

            // 编辑：勾选后删除
            Activate(files.ToolbarItems[0]);
            Assert.Equal("删除", files.ToolbarItems[1].Text);
            Assert.True(files.ToolbarItems[1].IsEnabled);
            Tap(tab, "布局.bj");
            Activate(files.ToolbarItems[1]);
            Assert.Equal(new[] { "词.txt" }, Rows(files));
            Assert.Equal(new[] { "词.txt" }, import.getFilesName());
        }

        [Fact]
        public async Task ThemePagesEditColoursAndShowInfo()
        {
            var tab = Tab(StartApp(), 1);
            var themes = DependencyService.Get<IThemeFilesDirectoryPath>();
            var themePath = DependencyService.Get<IThemePath>();
            themePath.setThemeName(themes.getPath("默认.th"));
            themePath.getPathAndCreateIfNoExist();
            Assert.Equal(new[] { "默认.th" }, Rows(Tap(tab, "管理主题")));

            // 主题编辑：稍后列出每种颜色和图片
            var edit = Assert.IsType<SelfDefindUIPage>(Tap(tab, "默认.th"));
            var editLayout = edit.FindByName<StackLayout>("editLayout");
            await Until(() => editLayout.Children.Count == ThemeColorItem.ITEMS.Length + ThemePictureItem.ITEMS.Length);

            // 点颜色项打开取色器，拖动滑块，点色块保存
            var colour = (PictuceEditView)editLayout.Children[0];
            var layout = colour.FindByName<StackLayout>("layout");
            ((TapGestureRecognizer)layout.GestureRecognizers[0]).SendTapped(layout);
            var picker = edit.FindByName<ColorPickerView>("colorPicker");
            Assert.True(picker.IsVisible);
            picker.FindByName<Slider>("redSlider").Value = 255;
            Assert.Equal("R:0xFF", picker.FindByName<Label>("redLabel").Text);
            picker.FindByName<Button>("boxView").SendClicked();
            Assert.False(picker.IsVisible);
            Assert.Equal(1, colour.GetColor().R);
            Assert.Equal(1, (await new Theme_Form(themePath).getThemeItem(ThemeColorItem.FOREGROUND_COLOR)).R);

            // 主题信息
            Activate(edit.ToolbarItems.First(i => i.Text == "主题信息"));
            var info = Assert.IsType<ThemeInfoPage>(tab.CurrentPage);
            Assert.Equal("此主题包暂无主题信息", info.FindByName<ListView>("listView").Header);
        }
    }
}
