/*
 * Opens a file the app was handed. Paths ending in ".th" get a theme-management page and all
 * others a file-management page. Either page is pushed onto the second tab's navigation stack.
 */
using CyroLix.NewInterface;
using FenroRa;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CyroLixMainActivityPage : TabbedPage
	{
		public CyroLixMainActivityPage()
		{
			InitializeComponent();
		}

		public async void OpenFilePage(string path)
		{
			FilePage page;
			if (path.EndsWith(".th"))
			{
				DependencyService.Get<IThemeFilesDirectoryPath>();
				page = new ManageThemePage();
			}
			else
			{
				DependencyService.Get<IImportFilesDirectoryPath>();
				page = new ManageFilePage();
			}
			// The tab is selected before the push so the new page is shown. The XAML must define
			// at least two tabs, or Children[1] throws.
			base.CurrentPage = base.Children[1];
			await base.Children[1].Navigation.PushAsync(page);
		}
	}
}
