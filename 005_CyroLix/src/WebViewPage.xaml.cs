/*
 * Page that shows a web address in its WebView. The string converts to a URL source through
 * Xamarin.Forms' implicit conversion.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
    public partial class WebViewPage : ContentPage
    {
        public WebViewPage(String path)
        {
            InitializeComponent();
            // If assigning the source throws, the page still opens and an alert is shown in place
            // of the content.
            try
            {
                webView.Source = path;
            } catch (Exception)
            {
                DisplayAlert("通知", "该内容无法访问。", "确定");
            }
        }
    }
}
