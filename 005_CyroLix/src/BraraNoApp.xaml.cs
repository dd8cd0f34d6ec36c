/*
 * Starts the Xamarin.Forms app. The constructor passes the platform's database path and
 * error-report file to their static initializers before building the tabbed main page. OpenFile
 * forwards incoming file paths to that page.
 */
using FenroRa;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace CyroLix
{
	public partial class BraraNoApp : Application
	{
		private CyroLixMainActivityPage cyroLixPage;

		public BraraNoApp()
		{
			InitializeComponent();
			BraraNoConnetionFactory.Init(DependencyService.Get<IDataBasePath>());
			ErrorReporter.Init(DependencyService.Get<IErrorReportFile>());
			// The page is kept in a field so that OpenFile can reach it after startup.
			cyroLixPage = new CyroLixMainActivityPage();
			base.MainPage = cyroLixPage;
		}

		public void OpenFile(string path)
		{
			cyroLixPage.OpenFilePage(path);
		}

		protected override void OnStart()
		{
		}

		protected override void OnSleep()
		{
		}

		protected override void OnResume()
		{
		}
	}
}
