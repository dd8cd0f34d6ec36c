/*
 * Reusable Xamarin.Forms view holding a list whose rows never stay selected, because its selection
 * handler clears each selection.
 */
using CyroLix.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix.custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchItemsListView : ContentView
    {
        BaseSwitchItemsViewModel viewModel;

        public SwitchItemsListView()
        {
            InitializeComponent();
        }

        void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting null raises ItemSelected again with a null item, and this handler simply
            // clears it again.
            ItemsListView.SelectedItem = null;
        }
    }
}
