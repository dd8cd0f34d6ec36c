/*
 * A centered button tied to one content class. Its text size comes from the saved font-size
 * setting, and assigning ContentWithClass shows that class's name as the label.
 */
using FenroRa;
using Android.Content;

namespace DroidLib
{
    public class ChoiceButton : SHButton
    {
        public ChoiceButton(Context context): base(context)
        {
            Gravity = Android.Views.GravityFlags.Center;
            TextSize = SHTextSize.getTextSize();
        }

        IContentWithClass contentWithClass;
        public IContentWithClass ContentWithClass
        {
            get { return contentWithClass; }
            set {
                // A null value throws here, before the field is set. The trailing space is part of
                // the label.
                Text = value.getClassName()+" ";
                contentWithClass = value;
            }
        }
    }
}
