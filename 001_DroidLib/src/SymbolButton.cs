/*
 * A key whose text is the symbol it types. setContent sets the text and a click handler that sends
 * the button's current Text to the input core.
 */
using Android.Content;
using Android.Views;
using FenroRa;
 
namespace DroidLib
{
    class SymbolButton : SHButton, FenroRa.IHasContent
    {
        public SymbolButton(Context context) : base(context)
        {
            this.Gravity = Android.Views.GravityFlags.Center;
            this.BackgroundItem = ThemePictureItem.SYMBOL_BUTTON_BACKGROUND;
        }
        /// <summary>
        /// Sets the content right away, so the key is ready to type.
        /// </summary>
        public SymbolButton(string v, Context context) : this(context)
        {
            setContent(v);
        }

        public string getContent()
        {
            return this.Text;
        }

        public void setContent(string content)
        {
            this.Text = content;
            // Reads sender.Text at click time, so any later change to Text changes what is typed.
            // Each setContent call replaces the handler.
            this.clickInside = (sender) =>
            {
                var text = sender.Text;
                CrossIMECoreHandler.Instance.inputText(text);
            };
        }
    }
}
