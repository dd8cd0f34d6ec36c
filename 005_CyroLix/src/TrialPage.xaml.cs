/*
 * Tutorial page whose twelve handlers have the (sender, EventArgs) event signature. Each handler
 * opens the same article address that CourseViewModel pairs with the matching course item. Unlike
 * CourseViewModel, this page adds all twelve on every platform, including the file-access and
 * restart articles that the view model filters by platform.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
    public partial class TrialPage : ContentPage
    {
        /// <summary>
        /// Each handler waits 250 ms, the same value as CyroLixPage.delayLength written as a
        /// literal, then pushes one tutorial article. None of them touches the sender's IsEnabled.
        /// </summary>
        async void MainRule(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/2f136bd2b121"));
        }
        async void BraraNoWay(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://sspai.com/post/37642"));
        }
        async void FastOperation(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/d6e6a611397d"));
        }
        async void HowToUseTheme(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/26134ec7ffa6"));
        }
        async void HowTobackupCiku(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/049c28a4ce7e"));
        }
        async void HowToImportCi(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/05c702d6d2dd"));
        }
        async void HowToDefineKeyboard(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/204c5ff63395"));
        }
        async void HowToUseFastContent(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/848bb269c670"));
        }
        async void HowToUsefydkFile(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/4eb33ef1cd0a"));
        }
        /// <summary>
        /// CourseViewModel adds this article only on Android; here it has no platform check.
        /// </summary>
        async void HowToAccessFileSpace(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/8f78673b1f03"));
        }
        async void HowToDefineSubKeyboard(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/c9e7c3b6f70e"));
        }

        /// <summary>
        /// CourseViewModel adds this article only on iOS; this handler has no platform check.
        /// </summary>
        async void HowToRestartIME(object sender, EventArgs e)
        {
            await Task.Delay(250);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/aa8b6d18b0e4"));
        }

        /// <summary>
        /// InitializeComponent loads the XAML, which is where controls can reference the handlers
        /// above by name.
        /// </summary>
        public TrialPage()
        {
            InitializeComponent();
        }
    }
}
