/*
 * Runs the input settings page, whose list of switch items comes from a view model that loads its
 * items on first appearance. A change handler is attached to each item, and it shows a notice when
 * one labelled switch is turned on. The tap handlers open the blur settings page or write the
 * current layout to a timestamped file. If no layout string is stored, the backup builds one from
 * the key matrix and saves it first. It then confirms the backup and opens the file page.
 */
using CyroLix.NewInterface;
using CyroLix.Model;
using CyroLix.ViewModel;
using FenroRa;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InputSetPage : ContentPage
    {
        private BaseSwitchItemsViewModel viewModel;

        public InputSetPage()
        {
            InitializeComponent();
            DependencyService.Get<IAppSet>();
            // The same instance goes to the field and the BindingContext, so the items that
            // OnAppearing loads are the ones the list shows.
            listView.BindingContext = viewModel = new NormalSwitchInputSetViewModel();

        }

        async void OnTapGestureRecognizerTappedForBlur(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new NewInterface.NewBlurSetPage());
        }

        protected override void OnAppearing()
        {

            // Loading and handler attachment run only while the list is empty, so a later
            // appearance does not add a second handler to items already loaded.
            if (viewModel.Items.Count == 0)
            {
                viewModel.LoadItemsCommand.Execute(null);
                viewModel.Items.ForEach(obj =>
                {
                    // The handler runs on every property change of the item, so the check below
                    // limits the notice to the one label when it becomes on; turning it off shows
                    // nothing.
                    obj.PropertyChanged += (sender, e) =>
                    {
                        SwitchItem item = sender as SwitchItem;
                        if (item.Text.Equals("显示剪切板") && item.On)
                        {
                            this.DisplayAlert("通知", "该功能需打开“允许完全访问”才能正常工作。", "确定");
                        }
                    };
                });
            }
        }

        async void OnTapGestureRecognizerTappedForBuju(object sender, EventArgs e)
        {
            try
            {
                string content = AppSet.Instance.getStr("CURRENT_BJ");
                // A stored value that is null or has zero length counts as missing.
                if (content == null || content.Length == 0)
                {
                    content = CostumKeyFactory.MatrixToString(KeyFactory.Instance.KeyMatrix);
                    AppSet.Instance.save("CURRENT_BJ", content);
                }
                string dir = DependencyService.Get<IImportFilesDirectoryPath>().Get();
                // The name is the prefix plus two-digit year, month and day, then the hour without
                // a leading zero and the minutes.
                string filename = "布局" + DateTime.Now.ToString("_yy.MM.dd_H:mm") + ".bj";
                System.IO.StreamWriter sw = System.IO.File.CreateText(System.IO.Path.Combine(dir, filename));
                sw.Write(content);
                sw.Flush();
                sw.Close();
                // The awaited alert holds back the navigation until the user dismisses it.
                await DisplayAlert("通知", "当前布局已备份到文件空间，文件名为" + filename + "。", "前往查看");
                await Navigation.PushAsync(new FilePage(DependencyService.Get<IImportFilesDirectoryPath>()));
            }
            catch (Exception ee)
            {
                // A failure anywhere in reading, writing or navigating is handed to the reporter
                // instead of leaving the async void handler.
                ErrorReporter.Report(ee);
            }
        }
    }
}
