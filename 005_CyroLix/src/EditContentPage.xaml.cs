/*
 * A page with a text editor that can be prefilled through the string constructor. Save passes the
 * current editor text to OnSave when a handler is set.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
	public partial class EditContentPage : ContentPage
	{
        public Action<String> OnSave;
        public EditContentPage()
		{
			InitializeComponent();
		}
		public EditContentPage(string content)
		{
			InitializeComponent();
			editor.Text = content;
		}

		void SaveClicked(object sender, EventArgs e)
		{
           OnSave?.Invoke( editor.Text);
		}
	}
}
