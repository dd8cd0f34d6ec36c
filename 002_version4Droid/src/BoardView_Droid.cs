/*
 * Renders the shared BoardView element on Android with a keyboard view owned by a
 * Droid_IME_CoreHandler built on the main activity. The constructor starts a delayed background
 * pass that shows the function and Chinese boards. OnElementChanged installs the handler's view as
 * the native control and applies the element's theme. Changes to the theme, or to its invalidation
 * counter, reapply the theme and redraw both boards. setEnable(false) is called on the held view
 * after these steps.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Content;
using Android.Widget;
using DroidLib;
using FenroRa;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CyroLix.BoardView), typeof(version4.Droid.BoardView_Droid))]
namespace version4.Droid
{
    public class BoardView_Droid : Xamarin.Forms.Platform.Android.ViewRenderer<CyroLix.BoardView, Android.Views.View>
    {
        private Droid_IME_CoreHandler handler;
        public BoardView_Droid(Context context):base(context)
        {
        
              handler = new Droid_IME_CoreHandler(MainActivity.Instance);
            init();


        }
        async void  init()
        {
             // Waits half a second before touching the boards. Because init is async void, the
             // constructor continues immediately and no caller observes exceptions thrown here.
             await Task.Delay(500);

             // The board work runs on a task that is not awaited, so it may still be running when
             // OnElementChanged installs and themes the view.
             Task.Factory.StartNew(() =>
                {
                    handler.showFunctionBoard();
                    handler.showChineseBoard();
                    handler.getHoldView().setEnable( false);
                });
           
        }

        protected override void OnElementChanged(ElementChangedEventArgs<CyroLix.BoardView> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                // Runs once per renderer, while Control is still null, so the same held view stays
                // the native control afterwards.
                SetNativeControl(handler.getHoldView());
                handler.setTheme(Element.Theme);
                 handler.getHoldView().setEnable(false);
            }
        }


        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            try
            {

 
                if (e.PropertyName.Equals(CyroLix.BoardView.ThemeProperty.PropertyName))
                {
                    handler.setTheme(Element.Theme);
                    handler.showFunctionBoard();
                    handler.showChineseBoard();
                }

                if (e.PropertyName.Equals(CyroLix.BoardView.InvalidateThemeCountProperty.PropertyName))
                {
                    handler.invalidateThemeItem(Element.ThemeItem);
                    handler.showFunctionBoard();
                    handler.showChineseBoard();
                }

                // Runs after every property change, not only after theme changes, so the view is
                // switched off again whatever property changed.
                handler.getHoldView().setEnable(false);
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex);
            }
        }


    }
}
