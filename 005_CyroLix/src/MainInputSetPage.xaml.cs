/*
 * Reuses the base page's list, tap handling and first-appearance loading. The base constructor
 * calls init, so this override installs an InputSetItemsViewModel before the page appears.
 */
using FenroRa;
using CyroLix.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyroLix.ViewModel;

namespace CyroLix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class MainInputSetPage : MainInformationPage
    {
        public MainInputSetPage()
        {

            

        }
        //该页面初始化方法
        protected override  void init()
        {
            BindingContext = viewModel = new InputSetItemsViewModel();
        }

        
       


    }
}
