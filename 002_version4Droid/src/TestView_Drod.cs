/*
 * Renders the shared TestView with a Droid_IME_CoreHandler built on the main activity. Unlike
 * BoardView_Droid, the constructor shows both boards synchronously, and the view is installed
 * without applying a theme or disabling it.
 */
using Android.Content;
using DroidLib;
using FenroRa;
using Xamarin.Forms.Platform.Android;


[assembly: Xamarin.Forms.ExportRenderer(typeof(CyroLix.TestView), typeof(version4.Droid.TestView_Drod))]
namespace version4.Droid
{
    public class TestView_Drod : Xamarin.Forms.Platform.Android.ViewRenderer<CyroLix.TestView, Android.Views.View>
    {
        private Droid_IME_CoreHandler coreHandler;
        public TestView_Drod()
        {

            coreHandler = new Droid_IME_CoreHandler(MainActivity.Instance);
            coreHandler.showFunctionBoard();
            coreHandler.showChineseBoard();
        }
        protected override void OnElementChanged(ElementChangedEventArgs<CyroLix.TestView> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                SetNativeControl(coreHandler.getHoldView());
         
            }
        }
    }
}
