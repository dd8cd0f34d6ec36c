/*
 * Builds one labelled switch per blur pin-yin pair. The stored string under BLUR_KEY is passed to
 * the static BlurPinYins, and then a row is added for each entry of BLUR_PIN_YIN_PAIRS. Each
 * switch starts from isEnabled. On each toggle, its pair goes to changeSet, and the result is
 * saved back under the same key.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenroRa;

namespace CyroLix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlurSetPage : ContentPage
    {
        public BlurSetPage()
        {
            InitializeComponent();
            setBulerSetItems();
        }

        private void setBulerSetItems() 
        {
            var setDict = DependencyService.Get<IAppSet>();
            var blurPinPairs = setDict.getStr("BLUR_KEY");
            // This is called before the loop, so isEnabled and BLUR_PIN_YIN_PAIRS are read after
            // the stored value has been passed in.
            BlurPinYins.setBlurPinYinPairs(blurPinPairs);
            foreach (var b in BlurPinYins.BLUR_PIN_YIN_PAIRS) 
            { 
                var switchToggle = new Switch()
                {
                    Margin = new Thickness(50, 0, 10, 0),
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.End
                };
                // IsToggled is set before Toggled is subscribed, so the initial state does not
                // trigger a save.
                switchToggle.IsToggled = BlurPinYins.isEnabled(b);
                // The lambda captures this iteration's b, so each switch acts on its own pair.
                switchToggle.Toggled += (object sender, ToggledEventArgs e) => 
                {
                    // The pairs are fetched anew on each toggle, not taken from the value read at
                    // build time.
                    var newBlurSystem = BlurPinYins.getBlurPinYinPairs().changeSet(b);
                    setDict.save("BLUR_KEY", newBlurSystem);
                };

                var pairSet = new StackLayout() 
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End,
                    Children = 
                    {
                        new Label()
                        {
                            Text = b.ToString(),
                            VerticalOptions = LayoutOptions.End
                        }, 
                        switchToggle
                    }
                };
                // Rows go into the blurSet container from the XAML, in enumeration order.
                blurSet.Children.Add(pairSet);
            }
        }
    }
}
