/*
 * Lets the user pick an RGBA color for a target object and hands the result back through a
 * callback. Setting Target loads the target's current color into the view model as 0–255 channel
 * values. Slider changes update the hex labels and repaint the preview button. Clicking the
 * preview hides the view and passes the target and the preview's background color to
 * afterPickColor, which must be assigned before a pick reports anything. Cancel only hides the
 * view.
 */
using CyroLix.Model;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorPickerView : ContentView
    {
        ColorViewMode viewModel;
        public object Target
        {
            get { return target; }
            internal set
            {
                target = value;
                // Setting Target loads its color at once, so the value must be a PictuceEditView
                // or the cast in initColor throws.
                initColor(value);
            }
        }

        public Theme_Form Theme { get; internal set; }

        private async void initColor(object value)
        {
            Color c = ((PictuceEditView)value).GetColor();
            // Channels are doubles from 0 to 1, scaled and truncated, so 0.5 becomes 127.
            viewModel.Red = (int)(c.R * 255);
            viewModel.Green = (int)(c.G * 255);
            viewModel.Blue = (int)(c.B * 255);
            viewModel.Alpha = (int)(c.A * 255);
        }

        public ColorPickerView()
        {
            InitializeComponent();
            BindingContext = viewModel = new ColorViewMode();
            boxView.BorderWidth = 1;
            boxView.BorderColor = Color.Black;
            // With no afterPickColor assigned, a click does nothing and the view stays visible.
            boxView.Clicked += (sender, e) =>
            {
                if (afterPickColor != null)
                {
                    this.IsVisible = false;
                    Button b = (Button)sender;
                    afterPickColor(target, b.BackgroundColor);
                }
            };
        }

        void OnSliderValueChanged(object sender, ValueChangedEventArgs args)
        {
            if (sender == redSlider)
            {
                // X2 gives two uppercase hex digits, so 200 shows as R:0xC8.
                redLabel.Text = String.Format("R:0x{0:X2}", (int)redSlider.Value);
            }
            else if (sender == greenSlider)
            {
                greenLabel.Text = String.Format("G:0x{0:X2}", (int)greenSlider.Value);

            }
            else if (sender == blueSlider)
            {
                blueLabel.Text = String.Format("B:0x{0:X2}", (int)blueSlider.Value);

            }
            else if (sender == alphaSlider)
            {
                alphaLabel.Text = String.Format("A:0x{0:X2}", (int)alphaSlider.Value);
            }
            // Rebuilt from all four sliders whichever one moved, using the integer overload of
            // FromRgba, which takes 0–255 per channel.
            boxView.BackgroundColor = Color.FromRgba((int)redSlider.Value, (int)greenSlider.Value, (int)blueSlider.Value, (int)alphaSlider.Value);
        }

        void CancelClicked(object sender, EventArgs args)
        {
            this.IsVisible = false;
        }

        public System.Action<object, Xamarin.Forms.Color> afterPickColor;
        private object target;

        /// <summary>
        /// Handles a click the same way as the preview button's Clicked handler, and sender must be
        /// a Button.
        /// </summary>
        private void dm(object sender, EventArgs e)
        {
            if (afterPickColor != null)
            {
                this.IsVisible = false;
                Button b = (Button)sender;
                afterPickColor(target, b.BackgroundColor);
            }
        }
    }
}
