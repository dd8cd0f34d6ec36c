/*
 * Shows an about page whose label holds a version string fetched from the platform IGetVersion
 * service at construction, and whose two click handlers hand off to the platform IGotoGroup
 * service.
 */
using FenroRa;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // This must run before the label is written, because it creates the label field
            // declared in the XAML.
            InitializeComponent();
            var v = DependencyService.Get<IGetVersion>();
            label.Text = v.getVersion();
        }

        private void gotoQQ(object sender, EventArgs e)
        {
            var gotoGroup = DependencyService.Get<IGotoGroup>();
            gotoGroup.goToQQ();
        }

        private void gotoTelegram(object sender, EventArgs e)
        {
            var gotoGroup = DependencyService.Get<IGotoGroup>();
            gotoGroup.goToTelegram();
        }
    }
}
