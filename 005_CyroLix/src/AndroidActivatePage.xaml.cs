/*
 * Offers two buttons that each wait 250 ms and then call the platform IActivateIME service, one to
 * open input-method activation and one to open the input-method picker.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenroRa;

namespace CyroLix
{
    public partial class AndroidActivatePage : ContentPage
    {
        public AndroidActivatePage()
        {
            InitializeComponent();
        }

        async void goToActivate_Clicked(System.Object sender, System.EventArgs e)
        {
            // The delay is awaited, so the UI thread stays free during the pause.
            await System.Threading.Tasks.Task.Delay(250);
            DependencyService.Get<IActivateIME>().goToActivateIME();
        }

        async void setDefault_Clicked(System.Object sender, System.EventArgs e)
        {
            await System.Threading.Tasks.Task.Delay(250);
            DependencyService.Get<IActivateIME>().openIMEPicker();
        }
    }
}
