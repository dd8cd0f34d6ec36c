/*
 * Page with no behaviour beyond loading its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
    public partial class TestViewPage : ContentPage
    {


        public TestViewPage()
        {
            InitializeComponent();
        }
    }
}
