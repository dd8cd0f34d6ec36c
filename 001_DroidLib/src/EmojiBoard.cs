/*
 * Lays out the emoji keyboard. An emoji table fills the top 80 percent, and below it a
 * horizontally scrolling row of category buttons sits beside the delete and enter keys. Categories
 * come from Emojione, each category button swaps the table's words, and the first category is
 * shown when the board is built. Positions are fractions of the board: the bottom strip is split
 * into sevenths, with 5/7 for categories and 1/7 each for delete and enter.
 */
using System.Collections.Generic;
using Android.Content;
using Emojione;
using FenroRa;

namespace DroidLib
{
    public class EmojiBoard : SHLayout
    {
        CandidateTableBoard contentTableView;

        public EmojiBoard(Context context) : base(context)
        {
            List<EmojiClass> choices = Emojione.Emojione.getAllEmojiClass();

            contentTableView = new CandidateTableBoard(context);

            OperateButton deleteButton = new DeleteButtonFactory().get(context);
            SHHorizontalScrollView choiceView = new SHHorizontalScrollView(context);
            choiceView.setPower(1.5);

            SHLayout container = new SHLayout(context);

            OperateButton enterButton = new OperateButton(context)
            {
                IconItem = ThemePictureItem.ENTER_BUTTON,
                BackgroundItem = ThemePictureItem.ENTER_BUTTON_BACKGROUND,
            };
            enterButton.clickInside = (obj) =>
            {
                CrossIMECoreHandler.Instance.inputEnter();
            };

            // The category buttons go into container, which then sits inside the horizontal scroll
            // view so the row can be wider than the board.
            initChoiceView(choices, contentTableView, container);

            choiceView.AddView(container);

            // Each set call takes x, y, width and height as fractions of the board, so the table
            // spans the full width and the top 0.8 of the height.
            AddView(contentTableView); contentTableView.GetLayoutParament().set(0, 0, 1, 0.8);
            AddView(choiceView); choiceView.GetLayoutParament().set(0, 0.8, 5.0 / 7.0, 0.2);

            AddView(deleteButton); deleteButton.GetLayoutParament().set(5.0 / 7.0, 0.8, 1.0 / 7.0, 0.2);
            AddView(enterButton); enterButton.GetLayoutParament().set(6.0 / 7.0, 0.8, 1.0 / 7.0, 0.2);

            // choices[0] needs at least one category; an empty list throws here.
            contentTableView.setWords(choices[0].getEmojis());
        }
               
        private void initChoiceView(List<EmojiClass> list, CandidateTableBoard contentTableView, SHLayout container)
        {
            ISHLayout[] buttons = new ISHLayout[list.Count];

            for (int i = 0; i < list.Count; i++) {
                EmojiChoiceButton button = new EmojiChoiceButton(Context)
                {
                    EmojiClass = list[i]
                };

                // A weak reference keeps the button's closure from holding the table alive. If the
                // table has been collected, the click does nothing.
                System.WeakReference<CandidateTableBoard> weak = new System.WeakReference<CandidateTableBoard>(contentTableView);
                button.clickInside = (sender) => {
                    if (!weak.TryGetTarget(out var strong)){
                        return;
                    }
                    var temp = sender as EmojiChoiceButton;
                    strong.setWords(temp.EmojiClass.getEmojis());
                };

                buttons[i] = button;
            }

            // All category buttons share the container's line in equal widths.
            container.addSHLayoutLineAverage(buttons);
        }
    }

    class EmojiChoiceButton : SHButton
    {
        public EmojiChoiceButton(Context context) : base(context)
        {
            Gravity = Android.Views.GravityFlags.Center;
        }

        EmojiClass emojiClass;

        public EmojiClass EmojiClass{
            get{ return emojiClass; }
            set{
                Text = value.Name;
                emojiClass = value;
            }
        }
    }
}
