/*
 * Shows the given text in the label declared in its XAML.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
	public partial class ShowContentPage : ContentPage
	{
		public ShowContentPage(string content)
		{
			InitializeComponent();
			lable.Text = content;
		}
	}
}
