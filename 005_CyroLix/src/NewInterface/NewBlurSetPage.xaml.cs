/*
 * Binds a new BlurSwitchItemsViewModel to listView and takes the page title from it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyroLix.custom;
using CyroLix.ViewModel;

namespace CyroLix.NewInterface
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewBlurSetPage : ContentPage
    {
        BlurSwitchItemsViewModel viewModel;
        public NewBlurSetPage ()
		{
			InitializeComponent ();
            listView.BindingContext = viewModel = new BlurSwitchItemsViewModel();
            Title = viewModel.Title;
        }
        protected override void OnAppearing()
        {
            // Loading only when the list is empty keeps the items from being reloaded each time
            // the page reappears.
            if (viewModel.Items.Count == 0)
                viewModel.LoadItemsCommand.Execute(null);
        }
    }
}
