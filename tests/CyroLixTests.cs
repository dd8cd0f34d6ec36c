using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyroLix;
using CyroLix.custom;
using CyroLix.LittePage;
using CyroLix.Model;
using CyroLix.NewInterface;
using CyroLix.ViewModel;
using Android.OS;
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
        /// <summary>
        /// 像 Android 那样启动 MainActivity（它装上 Forms 平台与 002 的各平台服务），切到一个标签页
        /// </summary>
        static NavigationPage Tab(int index)
        {
            AppTests.App();
            var tabs = (TabbedPage)Application.Current.MainPage;
            tabs.CurrentPage = tabs.Children[index];
            return (NavigationPage)tabs.CurrentPage;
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
            Looper.MainLooper.RunUntilIdle();
            return tab.CurrentPage;
        }

        static Button Button(Page page, string text) => page.Descendants().OfType<Button>().First(b => b.Text == text);

        static void Activate(ToolbarItem item) => ((IMenuItemController)item).Activate();

        static void Back(NavigationPage tab)
        {
            tab.PopAsync();
            Looper.MainLooper.RunUntilIdle();
        }

        /// <summary>页面稍后在主 Looper 上完成（例如等一会儿再打开）：运行它直到完成</summary>
        static void Until(Func<bool> done)
        {
            for (int i = 0; i < 50 && !done(); i++)
                Looper.MainLooper.RunUntilIdle(100);
            Assert.True(done());
        }

        [Fact]
        public void ContentPagesManageImportedSymbolsAndLittleBoards()
        {
            var tab = Tab(1);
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
            Back(tab);

            // 符号子键盘：两个 2x3 的格子显示默认符号并保存，改一格即保存
            Button(content, "自定义符号子键盘").SendClicked();
            Until(() => tab.CurrentPage is LittleBoardSetPage);
            var left = tab.CurrentPage.FindByName<LittleBoardSetView>("leftBoard").FindByName<Grid>("grid");
            Assert.Equal(LittleBoardSet.BOARD1.SelectMany(r => r), left.Children.Cast<Entry>().Select(e => e.Text));
            ((Entry)left.Children[0]).Text = "【";
            Assert.StartsWith("【 ！ ：", DependencyService.Get<IAppSet>().getStr("LITTLE_BORAD_SET_KEY_LEFT"));
            Assert.Equal(new LittleBoardSet().matrixToString(LittleBoardSet.BOARD2), DependencyService.Get<IAppSet>().getStr("LITTLE_BORAD_SET_KEY_RIGHT"));
        }

        [Fact]
        public void FilePagesOpenPreviewEditAndDelete()
        {
            var tab = Tab(1);
            var import = DependencyService.Get<IImportFilesDirectoryPath>();
            File.WriteAllText(import.getPath("词.txt"), "'ni'hao 你好\n");
            File.WriteAllText(import.getPath("布局.bj"), "布局内容");
            var files = Tap(tab, "管理文件");
            Assert.Equal(new[] { "布局.bj", "词.txt" }, Rows(files).OrderBy(n => n));

            // 文本文件：可预览，可按 5 种格式导入，可发送
            var txt = Tap(tab, "词.txt");
            Assert.Equal("选择操作", txt.Title);
            Assert.Equal(7, Rows(txt).Count);
            Assert.Equal("'ni'hao 你好\n", Tap(tab, "预览内容").FindByName<Label>("lable").Text);
            Back(tab);
            Back(tab);

            // 布局文件：编辑内容
            Assert.Equal(new[] { "编辑内容", "导入到键盘布局", "发送该文件" }, Rows(Tap(tab, "布局.bj")));
            Assert.Equal("布局内容", Tap(tab, "编辑内容").FindByName<Editor>("editor").Text);
            Back(tab);
            Back(tab);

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
        public void ThemePagesEditColoursAndShowInfo()
        {
            var tab = Tab(1);
            var themes = DependencyService.Get<IThemeFilesDirectoryPath>();
            var themePath = DependencyService.Get<IThemePath>();
            File.Copy(new DroidLib.DefaultThemePath().getPathAndCreateIfNoExist(), themes.getPath("默认.th"));
            themePath.setThemeName(themes.getPath("默认.th"));
            Assert.Equal(new[] { "默认.th" }, Rows(Tap(tab, "管理主题")));

            // 主题编辑：稍后列出每种颜色和图片
            var edit = Assert.IsType<SelfDefindUIPage>(Tap(tab, "默认.th"));
            var editLayout = edit.FindByName<StackLayout>("editLayout");
            Until(() => editLayout.Children.Count == ThemeColorItem.ITEMS.Length + ThemePictureItem.ITEMS.Length);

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
            var saved = new Theme_Form(themePath).getThemeItem(ThemeColorItem.FOREGROUND_COLOR);
            Looper.MainLooper.RunUntilIdle();
            Assert.Equal(1, saved.Result.R);

            // 主题信息
            Activate(edit.ToolbarItems.First(i => i.Text == "主题信息"));
            var info = Assert.IsType<ThemeInfoPage>(tab.CurrentPage);
            Assert.Equal("此主题包暂无主题信息", info.FindByName<ListView>("listView").Header);
        }
    }
}
