/*
 * A view that exposes an IThemePath through the bindable Theme property, plus a public Clicked
 * handler field.
 */
using Xamarin.Forms;
using FenroRa;
using System;

namespace CyroLix
{
    public class TestView : View
    {
        /// <summary>
        /// Defaults to null and binds two-way by default, so a bound source also receives values
        /// set on the view.
        /// </summary>
        public static readonly BindableProperty ThemeProperty =
                    BindableProperty.Create("Theme", typeof(IThemePath), typeof(TestView), null, BindingMode.TwoWay);

        public EventHandler Clicked;

        public IThemePath Theme
        {
            get { return (IThemePath)GetValue(ThemeProperty); }
            set { SetValue(ThemeProperty, value); }
        }

        public TestView()
        {
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "Theme")
                {
                }
            };
        }
    }
}
