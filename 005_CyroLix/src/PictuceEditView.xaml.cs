/*
 * Edits one theme item in a preview tile, in one of two modes picked by the constructor. For a
 * picture item, a tap opens the platform picture picker and stores the chosen stream through the
 * theme. It then clears the cached copy, reloads the preview and raises OnRefreshItem. For a color
 * item, a tap only raises OnClickMe, and the caller applies a color through setColor, which
 * updates the preview, saves it and notifies. Preview loads run on the main thread because they
 * touch the image view.
 */
using FenroRa;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.Xaml.XamlCompilationOptions;

namespace CyroLix
{
    [XamlCompilation(Compile)]
    public partial class PictuceEditView : ContentView
    {
        private const int MaxPictureSize = 1048576; //1M=1024*1024
        public Action OnRefreshTheme;
        public Action<ThemeItem> OnRefreshItem;
        private ThemeItem themeItem;
        public Action<PictuceEditView> OnClickMe;
        private Theme_Form theme;
        public ThemeItem ThemeItem { get => themeItem; set => themeItem = value; }

        public PictuceEditView(ThemePictureItem item, Theme_Form theme)
        {
            InitializeComponent();
            themeItem = item;
            this.theme = theme;
            //set value
            setImageSource();
            button.Text = item.ChineseName;
            layout.GestureRecognizers.Add(new TapGestureRecognizer(async (sender, e) =>
            {
                try
                {
                    var stream = await DependencyService.Get<IPicturePicker>().GetImageStreamAsync();
                    // A null stream means no picture was chosen, so nothing is saved.
                    if (stream != null)
                    {
                        theme.saveItem(item, stream);
                        // refreshView runs on a worker task, so OnRefreshItem is raised off the UI
                        // thread. setImageSource moves its own UI work back to the main thread.
                        await Task.Factory.StartNew(() => refreshView(item));
                    }
                }
                catch (Exception ex)
                {
                    ErrorReporter.Report(ex);
                }
            }));
        }

        private void refreshView(ThemePictureItem item)
        {
            // The cached entry is dropped first so the following load reads the newly saved
            // picture.
            theme.invalidate(item);
            setImageSource();
            OnRefreshItem?.Invoke(item);
        }

        private void HandleAction(View arg1, object arg2)
        {
        }

        //private set   ImageSource
        private async void setImageSource()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                image.BackgroundColor = await theme.getThemeItem(ThemeColorItem.BACKGROUD_COLOR);
                // This cast holds only for views built with the picture constructor.
                var im = await theme.getThemeItem((ThemePictureItem)themeItem);
                if (im != null)
                {
                    image.Source = im.Source;
                }
                else
                {
                    // With no stored picture, the item's Name is used as a file name for the
                    // default image.
                    image.Source = ImageSource.FromFile(themeItem.Name);
                }
            });
        }

        public PictuceEditView(ThemeColorItem item, Theme_Form theme)
        {
            InitializeComponent();
            themeItem = item;
            this.theme = theme;
            setImageBackgroudnColor();
            button.Text = item.ChineseName;
            layout.GestureRecognizers.Add(new TapGestureRecognizer((view, o) =>
            {
                OnClickMe?.Invoke(this);
                return;
            }));
        }

        private async void setImageBackgroudnColor()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                image.BackgroundColor = await theme.getThemeItem((ThemeColorItem)themeItem);
            });
        }

        public void setColor(Color c)
        {
            image.BackgroundColor = c;
            // The preview changes first, and listeners are told only after the theme holds the new
            // color.
            theme.saveItem((ThemeColorItem)themeItem, c);
            OnRefreshItem?.Invoke(themeItem);
        }

        public Color GetColor()
        {
            // Reads the preview, not the theme, so it returns the last setColor value or the
            // loaded color.
            return image.BackgroundColor;
        }
    }
}
