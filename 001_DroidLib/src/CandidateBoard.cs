/*
 * Shows one row of candidate words, with each word's width weighted by its display length, and
 * reuses CandidateButton views between refreshes. Each setWord call first moves the buttons out of
 * the inner layout onto a stack and clears the board. It then pops buttons from the stack, or
 * creates new ones, for the slice of the list that LayoutInfo selects. In single mode, an extra
 * button follows the row: a click opens the full word list, and dragging down out of it dismisses
 * the keyboard.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using FenroRa;
using static Java.Util.Jar.Attributes;
using static SGiOSViews.FileChooseViewController;

namespace DroidLib
{
    public class CandidateBoard : SHFirstBiggstLayout
    {

        OperateButton openMoreButton;
        SHLayout layout;
        /// <summary>
        /// Pool of spare candidate buttons. recycleButton fills it and getButton drains it, so it
        /// only grows when a refresh shows fewer words than the one before.
        /// </summary>
        Stack<View> stack = new Stack<View>();
        public CandidateBoard(Context context, bool isSingle) : base(context)
        {
            this.layout = new SHLayout(context);
            if (isSingle)
            {
                this.openMoreButton = new OperateButton(base.Context);
                this.openMoreButton.IconItem = ThemePictureItem.DOWN_BUTTON;
                this.openMoreButton.clickInside = (sender) =>
                {
                    CrossIMECoreHandler.Instance.openMore();
                };
                this.openMoreButton.dragOutsideToDown = (sender) =>
                {
                    CrossIMECoreHandler.Instance.dismissKeyboard();
                };
            }
        }

        public void setWord(List<WordStructure> list)
        {
            // LayoutInfo picks the start index and the count of words to show from the list.
            LayoutInfo r = LayoutInfo.StatisticInfo(list, null, 8);
            setWord(list, r);
        }
        public void setWord(List<WordStructure> list, LayoutInfo info)
        {
            // Buttons are pooled here but stay children of the layout until
            // this.layout.RemoveAllViews() below, which runs before they are added again.
            recycleButton(this.layout);
            this.RemoveAllViews();

            ISHLayout[] shButtons = new ISHLayout[info.num];
            double[] widths = new double[shButtons.Length];
            int index = 0;
            // Reads list[info.star] through list[info.star + info.num - 1], so the list must hold
            // at least that many items.
            for (int i = info.star; i < info.star + info.num; i++)
            {
                CandidateButton b = getButton();
                WordStructure word = list[i];
                b.setWordStructure(word);
                shButtons[index] = b;
                // Display lengths act as weights: for lengths 2 and 4, the first button gets one
                // third of the row and the second gets two thirds.
                widths[index] = word.getLengthForShow();

                index++;
            }
            this.layout.RemoveAllViews();
            this.layout.addSHLayoutLineByWeight(shButtons, widths);
            this.AddView(layout);
            // The open-more button is added only when there is at least one word.
            if (this.openMoreButton != null && list.Count > 0)
            {
                this.AddView(openMoreButton);
            }
        }

        private void recycleButton(ViewGroup group)
        {
            for (int i = 0; i < group.ChildCount; i++)
            {
                var v = group.GetChildAt(i);
                // Direct buttons are pooled. Nested groups are searched recursively and then
                // emptied, so buttons found in them lose that parent.
                if (v is CandidateButton)
                {
                    this.stack.Push(v);
                }
                else if (v is ViewGroup)
                {
                    this.recycleButton(v as ViewGroup);
                    (v as ViewGroup).RemoveAllViews();
                }
            }
        }



        private CandidateButton getButton()
        {
            if (this.stack.Count == 0)
            {
                CandidateButton b = new CandidateButton(base.Context);
                return b;
            }
            CandidateButton candidateButton = (CandidateButton)this.stack.Pop();
            return candidateButton;
        }
    }
}
