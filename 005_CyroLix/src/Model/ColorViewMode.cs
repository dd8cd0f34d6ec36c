/*
 * Holds a color as four integer channels and keeps a derived Color in step. Each channel setter
 * stores its value, then rebuilds Color from all four current channels through Color.FromRgba.
 * Color is recomputed only by those setters, so until a channel is assigned it keeps its White
 * default, even though every channel starts at 128.
 */
using Xamarin.Forms;
using FenroRa;

namespace CyroLix.Model
{
    public class ColorViewMode : BindableObject
    {
        public ColorViewMode()
        {

        }

        public int Red
        {
            get => (int)GetValue(RedProperty);
            set
            {
                // The new value is stored first, so the Red getter on the next line already
                // returns it.
                SetValue(RedProperty, value);
                // FromRgba takes ints in 0–255. For example, Red=255 with the others at 128 gives
                // a red component of 1.0 and green, blue and alpha of about 0.5.
                Color = Color.FromRgba(Red, Green, Blue, Alpha);
            }
        }
        public int Green
        {
            get => (int)GetValue(GreenProperty);
            set
            {
                SetValue(GreenProperty, value);
                Color = Color.FromRgba(Red, Green, Blue, Alpha);
            }
        }
        public int Blue
        {
            get => (int)GetValue(BlueProperty);
            set
            {

                SetValue(BlueProperty, value);
                Color = Color.FromRgba(Red, Green, Blue, Alpha);
            }
        }
        public int Alpha
        {
            get => (int)GetValue(AlphaProperty);
            set
            {

                SetValue(AlphaProperty, value);
                Color = Color.FromRgba(Red, Green, Blue, Alpha);
            }
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set
            {
                SetValue(ColorProperty, value);
            }
        }

        public static readonly BindableProperty RedProperty = BindableProperty.Create("Red", typeof(int), typeof(ColorViewMode), 128, BindingMode.TwoWay);
        public static readonly BindableProperty GreenProperty = BindableProperty.Create("Green", typeof(int), typeof(ColorViewMode), 128, BindingMode.TwoWay);
        public static readonly BindableProperty BlueProperty = BindableProperty.Create("Blue", typeof(int), typeof(ColorViewMode), 128, BindingMode.TwoWay);
        public static readonly BindableProperty AlphaProperty = BindableProperty.Create("Alpha", typeof(int), typeof(ColorViewMode), 128, BindingMode.TwoWay);
        /// <summary>
        /// OneWay with no setter logic of its own; change the channels to change Color.
        /// </summary>
        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(ColorViewMode), Color.White,BindingMode.OneWay);
    }
}
