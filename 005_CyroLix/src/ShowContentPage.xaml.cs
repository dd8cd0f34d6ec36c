using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
	public partial class ShowContentPage : ContentPage
	{
		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private Label lable;

		public ShowContentPage(string content)
		{
			InitializeComponent();
			lable.Text = content;
		}
	}
}
