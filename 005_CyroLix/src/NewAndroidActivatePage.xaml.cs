/*
 * Keeps all of the base page's list behaviour. Only init is replaced, and the base constructor
 * calls it, so the page binds to an AndroidActivateViewModel from the start.
 */
using FenroRa;
using CyroLix.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyroLix.ViewModel;

namespace CyroLix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class NewAndroidActivatePage : MainInformationPage
    {
        public NewAndroidActivatePage()
        {



        }
        //该页面初始化方法
        protected override  void init()
        {
            BindingContext = viewModel = new AndroidActivateViewModel();
        }

        
       


    }
}
