/*
 * Page defined entirely by its XAML; the constructor only loads it.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
	public partial class SetMethodPage : ContentPage
	{
		public SetMethodPage()
		{
			InitializeComponent();
		}
	}
}
