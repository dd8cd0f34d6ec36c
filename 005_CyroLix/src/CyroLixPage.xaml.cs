/*
 * Home page of the app: each click handler waits delayLength milliseconds, then either pushes a
 * page on the navigation stack or calls a platform service fetched through DependencyService, and
 * finally sets the sender's IsEnabled to true after that step completes. OpenFilePage is the one
 * entry point that takes no sender; it chooses between the theme-file page and the import-file
 * page from the path's extension.
 */
using FenroRa;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
    public partial class CyroLixPage : ContentPage
    {
        /// <summary>
        /// Milliseconds every handler in this class waits before acting; it is public so other
        /// pages can read it.
        /// </summary>
        public const int delayLength = 250;
        async void setButton_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            // The exact string "Android" goes to AndroidActivatePage; any other RuntimePlatform
            // value, iOS included, goes to SetMethodPage.
            if (Device.RuntimePlatform.Equals("Android"))
                await Navigation.PushAsync(new AndroidActivatePage());
            else await Navigation.PushAsync(new SetMethodPage());
            (sender as View).IsEnabled = true;
        }

        async void TrialButton_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            await Navigation.PushAsync(new TrialPage());
            (sender as View).IsEnabled = true;
        }

        async void InputSetButton_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            await Navigation.PushAsync(new InputSetPage());
            (sender as View).IsEnabled = true;
        }
        async void SelfDefindContentButton_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            await Navigation.PushAsync(new SelfDefindContentPage());
            (sender as View).IsEnabled = true;
        }
        async void ManageThemeFile_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            // UIFilePage is built from the theme-directory provider, while ManageFile_Clicked
            // hands the import-directory provider to a plain FilePage.
            UIFilePage uIFilePage = new UIFilePage(DependencyService.Get<IThemeFilesDirectoryPath>());
            await Navigation.PushAsync(uIFilePage);
            (sender as View).IsEnabled = true;
        }
        async void ManageFile_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            await Navigation.PushAsync(new FilePage(DependencyService.Get<IImportFilesDirectoryPath>()));
            (sender as View).IsEnabled = true;
        }
        async void AboutButton_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            await Navigation.PushAsync(new AboutPage());
            (sender as View).IsEnabled = true;
        }
        async void Email_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            // Nothing is pushed here: the platform email service acts on its own, and the sender
            // is re-enabled as soon as openEmail returns.
            DependencyService.Get<IEmail>().openEmail();
            (sender as View).IsEnabled = true;
        }
        async void GotoForum_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            DependencyService.Get<IGotoGroup>().goToForum();
            (sender as View).IsEnabled = true;
        }
        async void Vote_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            await Navigation.PushAsync(new WebViewPage("https://www.jianshu.com/p/12cd9b1c2711"));
            (sender as View).IsEnabled = true;
        }
        async void Error_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(delayLength);
            var errorReporter = DependencyService.Get<IErrorReportFile>();
            // The whole error report is read into one string before the page is created, so the
            // page shows the file as it was at that moment.
            await Navigation.PushAsync(new ShowContentPage(errorReporter.readToEnd()));
            (sender as View).IsEnabled = true;
        }
        /// <summary>
        /// Opens a file manager without the handlers' delay. Paths ending in ".th" get UIFilePage,
        /// so "a.th" opens the theme manager. The comparison is case-sensitive, so "a.TH" opens
        /// FilePage. A null path throws before any page is pushed.
        /// </summary>
        public async void OpenFilePage(String path)
        {
            FilePage filePage;
            // Assigning UIFilePage to a FilePage variable requires UIFilePage to derive from
            // FilePage, which lets the two branches share one PushAsync.
            if (path.EndsWith(".th", StringComparison.CurrentCulture))
            {
                filePage = new UIFilePage(DependencyService.Get<IThemeFilesDirectoryPath>());
            } else
            {
                filePage = new FilePage(DependencyService.Get<IImportFilesDirectoryPath>());
            }
            await Navigation.PushAsync(filePage);
        }
        public CyroLixPage()
        {
            InitializeComponent();
        }
    }
}
