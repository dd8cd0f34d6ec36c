/*
 * Shows the file names supplied by an IFilesDirectoryPath in a Xamarin.Forms list and lets the
 * user tap a name, or switch to an edit mode with check boxes and delete the checked entries. All
 * methods share viewModel.Items, which is filled on appearing only while it is empty. When the
 * source yields no names, the onNoFileToShow hook runs. UIFilePage uses that hook to ask IFile to
 * copy a bundled theme into the directory, save it as the current theme and reload. It also opens
 * a SelfDefindUIPage for a tapped name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CyroLix.Model;
using FenroRa;
using Xamarin.Forms;
using CyroLix.ViewModel;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilePage : ContentPage
    {
        private Color ChoicedColor = Color.Orange, NormalColor = Color.White;
        bool isEdit;
        protected IFilesDirectoryPath files;
        FileItemsViewModel viewModel;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            showAllFiles();
        }

        protected virtual async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            try
            {
                if (args.SelectedItem is FileItem item)
                {
                    // Clearing the selection lets the same row raise ItemSelected again on its
                    // next tap.
                    ItemsListView.SelectedItem = null;
                    // Taps only toggle the check while edit mode shows the check boxes; otherwise
                    // they run ClickedAction with the file name.
                    if (item.IsCheckEnable)
                    {
                        item.IsCheck = !item.IsCheck;
                    }
                    else
                    {
                        ClickedAction?.Invoke(item.Text);
                    }
                }
            }catch(Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        /// <summary>
        /// Receives the tapped file name; while it is null, taps outside edit mode do nothing.
        /// </summary>
        public Action<string> ClickedAction;

        public FilePage(IFilesDirectoryPath t)
        {
            InitializeComponent();
            deleteToolbarItem.IsEnabled = false;
            files = t;
            // The view model's Items collection is the list every other method reads and changes.
            ItemsListView.BindingContext = viewModel = new FileItemsViewModel();
        }
		/// <summary>
		/// 用于切换列表的CheckBox是否可见
		/// </summary>
		protected void Edit_Clicked(object sender, EventArgs e)
        {
            ToolbarItem item = sender as ToolbarItem;
            // The delete item is enabled exactly while the label reads the cancel text, that is,
            // while edit mode is on.
            item.Text = item.Text.Equals("编辑") ? "取消" : "编辑";
			deleteToolbarItem.IsEnabled = !item.Text.Equals("编辑");
			deleteToolbarItem.Text = deleteToolbarItem.IsEnabled ? "删除" : "";
            foreach (FileItem fileItem in viewModel.Items)
            {
                // Each item's flag is flipped rather than set from the mode, so items follow the
                // mode only while they all start in the same state.
                fileItem.IsCheckEnable = !fileItem.IsCheckEnable;
            }
        }

		/// <summary>
		/// 删除被选中的子条目
		/// </summary>
		protected void Delete_Clicked(object sender, EventArgs e)
        {
			// Checked items are gathered first because removing from Items while enumerating it
			// would throw.
			List<FileItem> fileItems = new List<FileItem>();
			foreach (FileItem fileItem in viewModel.Items)
			{
				if (fileItem.IsCheck)
				{
					fileItems.Add(fileItem);
				}
			}
			fileItems.ForEach(i =>
			{
				viewModel.Items.Remove(i);
                // Each file is deleted through files by its displayed name.
                files.deleteFile(i.Text);
			});
		}

        /// <summary>
        /// 展示所有自定义UI文件
        /// </summary>
        protected void showAllFiles()
        {
            // A non-empty list is kept as is, so returning to the page does not reload names.
            if (viewModel.Items.Count == 0)
            {
                viewModel.Items.Clear();
                // BatchBegin and BatchCommit group the adds into one list update.
                ItemsListView.BatchBegin();
                foreach (string text in files.getFilesName())
                {
                    viewModel.Items.Add(new FileItem { Text = text });
                }
                if (viewModel.Items.Count == 0)
                {
                    // The hook runs before BatchCommit, so any reload it triggers happens inside
                    // this batch.
                    onNoFileToShow();
                }
                ItemsListView.BatchCommit();
            }
        }

        protected virtual void onNoFileToShow()
        {

        }

        protected virtual Button getView(string text, Action<Button> action)
        {
            Button button = new Button
            {
                Text = text,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black,
                FontSize = 20,
                Margin=new Thickness(10,0,10,0)
			};
            // The action runs 250 ms after the click and receives the clicked button.
            button.Clicked += async (sender, e) => { await Task.Delay(250); action((Button)sender); };
            return button;
        }

        private View getBoxView()
        {
            // A one-unit-high black line indented 10 units on the left.
            return new BoxView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1,
                Color = Color.Black,
                Margin = new Thickness(10, 0, 0, 0)
            };
        }
    }

    public class UIFilePage : FilePage
    {
        public UIFilePage(IFilesDirectoryPath t) : base(t)
        {
            ClickedAction += async text =>
            {
                await Navigation.PushAsync(new SelfDefindUIPage(text));
            };
        }

        protected override void onNoFileToShow()
        {
            base.onNoFileToShow();
            try
            {
                string defautlPath = "theme.th";
                IFile file = DependencyService.Get<IFile>();
                string name = "系统默认主题.th";
                // The copy is written into the directory from files.Get() under a different name
                // from its source.
                file.copy(defautlPath, System.IO.Path.Combine(files.Get(), name));

                IAppSet appSet = DependencyService.Get<IAppSet>();
                // The saved name is the one the copy is written under.
                appSet.save("CURRENT_THEME", name);
                // The counter is raised on each fallback copy.
                appSet.plusOne("THEME_CHANGE_COUNT");
                // Items is still empty here, so showAllFiles reads the directory again, now with
                // the copied theme.
                showAllFiles();
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }
    }
}
