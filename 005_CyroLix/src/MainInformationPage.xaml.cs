using FenroRa;
using CyroLix.Model;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyroLix.ViewModel;

namespace CyroLix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainInformationPage : ContentPage
    {
        protected ItemsViewModel viewModel;

        public MainInformationPage()
        {

            // InitializeComponent must run before init so ItemsListView exists; init is virtual so
            // subclasses swap the view model here.
            InitializeComponent();
            init();

        }
        //该页面初始化方法
        protected virtual void init()
        {
            BindingContext = viewModel = new ItemsViewModel();
        }

        //点击条目进行页面跳转或者是方法执行
        volatile bool isBusy = false;
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            // The flag blocks a second tap while a page push is still awaited; finally resets it
            // once the tap that set it is done, even after an error.
            if (isBusy) { return; } isBusy = true;
            try
            {
                var item = args.SelectedItem as Item;
                // Clearing the selection lets the same entry be tapped again; this re-raises the
                // event with a null item, which the flag drops.
                ItemsListView.SelectedItem = null;
                if (item == null)
                    return;

                var type = item.PageType;

                // PageType wins over Action, and Action wins over Url; an entry with none of them
                // does nothing.
                if (type == null)
                {
                    if (item.Action != null)
                    {
                        item.Action();

                    }
                    else if (item.Url != null)
                    {

                        var webPage = new WebViewPage(item.Url);
                        webPage.Title = item.Text;

                        await Navigation.PushAsync(webPage);
                    }
                }
                else
                {
                    // The page type needs a public parameterless constructor; a type that is not a
                    // ContentPage gives null here.
                    var page = Activator.CreateInstance(type) as ContentPage;

                    if (page != null)
                    {
                        page.Title = item.Text;

                        await Navigation.PushAsync(page);
                    }

                }
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
            finally
            {
                isBusy = false;
            }
        }
        //页面加载方法
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Items load only on the first appearance, so returning from a pushed page keeps the
            // list.
            if (viewModel.Items.Count == 0)
                viewModel.LoadItemsCommand.Execute(null);
        }



    }
}
