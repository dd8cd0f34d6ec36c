/*
 * Lists content categories for import and management, loads them on first appearance and gives
 * each item two commands. The quick-text item's import command checks for a letters-only code and
 * stores "code=>text" in a SQLite layer of FastContent. Other items build "category=>text" and
 * insert it through an instance of the item's Type. The manage command opens
 * ManageImportSymbolPage over a new instance of that Type.
 */
using CyroLix.Model;
using CyroLix.ViewModel;
using FenroRa;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CyroLix
{
    public partial class SelfDefindContentPage : ContentPage
    {
        ContentManageItemsViewModel viewModel;


        public SelfDefindContentPage()
        {
            InitializeComponent();
            ItemsListView.BindingContext=viewModel = new ContentManageItemsViewModel();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (viewModel.Items.Count == 0)
            {
                viewModel.LoadItemsCommand.Execute(null);
                foreach(ContentManageItem i in viewModel.Items)
                {
                    // Commands are attached only on the first load, and only to the items present
                    // once LoadItemsCommand has run.
                    i.OpenManageCommand = new Command(openManageAction(i));
                    i.ImportCommand = new Command(importTextAction(i));
                }
            }
        }

        /// <summary>
        /// The item's text is checked when the command is built, so each item keeps one fixed
        /// action.
        /// </summary>
        private Action importTextAction(ContentManageItem i){
            if (i.Text.Equals("快捷文本"))
            {
                return async () =>
                {
                    try
                    {
                        // The code is lowercased and trimmed before the check, and the pattern
                        // needs at least one letter, so a null or empty code is rejected too.
                        string classText = (i.ClassText??"").ToLower().Trim();
                        string importText = i.ImportText;
                        Regex r = new Regex("^[a-z]+$");
                        if (!r.Match(classText).Success)
                        {
                            DisplayAlert("警告", "编码仅能为英文字母", "知道了");
                            return;
                        }
                        // For example, code "abc" with text "hello" stores "abc=>hello".
                        var storeText = classText + "=>" + importText;
                        import<FastContent>(storeText);
                        i.ClassText = "";
                        i.ImportText = "";
                    }
                    catch (Exception e)
                    {
                        ErrorReporter.Report(e);
                    }
                };
            }
            return async () =>
            {
                try
                {
                    var storeText = getStoreText(i);
                    if (storeText.Trim().Equals(""))
                        return;
                    // Type must name an IContentOperate class with a parameterless constructor;
                    // any exception is reported rather than thrown.
                    var o = (IContentOperate)Activator.CreateInstance(i.Type);
                    o.insert(storeText.Trim());
                }
                catch (Exception e)
                {
                    ErrorReporter.Report(e);
                }
            };
            
        }

        private Action openManageAction(ContentManageItem i)
        {
            return async () =>
            {

                var page = new ManageImportSymbolPage((IContentOperate)Activator.CreateInstance(i.Type));
                page.Title = "管理"+i.Text;


                await Navigation.PushAsync(page);

            };
        }
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
                // Clearing the selection leaves no row highlighted, so the same row can be tapped
                // again.
                ItemsListView.SelectedItem = null;
        }

        /// <summary>
        /// Blank entries are skipped; each call creates its own SQLite layer for T and inserts the
        /// trimmed entry.
        /// </summary>
        void import<T>(string entry) where T : IWordStructureExchangeble,IContentInfomarion, new(){
            try
            {
                if (entry.Trim().Equals(""))
                    return;
                ContentSQLiteLayer<T> layer = new ContentSQLiteLayer<T>();

                layer.insert(entry.Trim());
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        string getStoreText(ContentManageItem item)
        {
            string storeText =  item.ImportText;
            if (storeText == null||storeText.Equals(""))
            {
                DisplayAlert("警告", "请勿导入空内容！", "知道了");
                return "";
            }
            if(item.ClassText!=null&&!item.ClassText.Equals(""))
            {
                // A category longer than three characters is refused: "abcd" gives an empty result
                // and ImportText is kept.
                if(item.ClassText.Length>3)
                {
                    DisplayAlert("警告", "分类名请勿超过三个字！", "知道了");
                    return "";
                }
                // With category "abc" and text "hi" the result is "abc=>hi"; with no category it
                // is "未分类=>hi".
                storeText = item.ClassText+"=>"+storeText;
            }
            else
            {
                storeText = "未分类=>" + storeText;
            }
            // On success only the import text is cleared, so the category stays for the next
            // import.
            item.ImportText = "";
            return storeText;
        }
        private async void LittleBoardSet_Clicked(object sender, EventArgs e)
        {

            await Task.Delay(250);
            var page = new LittleBoardSetPage();

            await Navigation.PushAsync(page);
        }

        private async void ClearImportCi_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(250);
            // The service registered for ICikuOperater does the clearing, and the notice appears
            // once clearCi returns.
            DependencyService.Get<ICikuOperater>().clearCi();
            await DisplayAlert("通知", "导入词已清空", "确定");
        }
    }
}
