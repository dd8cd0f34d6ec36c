/*
 * A strip of pinyin choices. setPinyins rebuilds the row from a CurrentPinYinInfo, reusing
 * PinyinButton views detached by the previous call. It highlights the button at the current index
 * and ends the row with a filler button. Tapping a pinyin chooses it, dragging down deletes it,
 * and tapping the filler chooses null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Views;
using FenroRa;
using Android.Widget;
using Android.Graphics;

namespace DroidLib
{
    public class PinyinBoard : SHLayout
    {
        private SHButton emptyButton;

        public PinyinBoard(Context context) : base(context)
        {
            init(context);
        }
        /// <summary>
        /// Pool of detached PinyinButtons. getPinyinButton pops from it before creating new ones,
        /// so views are recycled across calls.
        /// </summary>
        Stack<PinyinButton> stack = new Stack<PinyinButton>();
        private async void init(Context context)
        {

        }

        /// <summary>
        /// Handlers are attached only when a button is created. Pooled buttons keep them, which
        /// works because the shared static handlers read the sender's Pinyin at event time.
        /// </summary>
        private PinyinButton getPinyinButton()
        {
            if (stack.Count == 0)
            {
                var temp = new PinyinButton(this.Context);
                temp.onTouchMe = click;
                temp.dragOutsideToDown = dragDowm;
                return temp;
            }
            else
            {
                var temp = stack.Pop();
                return temp;
            }
        }

        public async void setPinyins(CurrentPinYinInfo pinyinInfo)
        {
            if (emptyButton == null)
            {
                emptyButton = new SHButton(this.Context);
                emptyButton.clickInside = (e) =>
                {
                    CrossIMECoreHandler.Instance.choicePinyin(null);
                };
            }

            // Buttons must be pooled before RemoveAllViews detaches them. The filler is not
            // pooled; it lives in its own field and is added again at the end.
            for (int i = 0; i < this.ChildCount; i++)
            {

                var temp = this.GetChildAt(i);
                if (temp is PinyinButton)
                {
                    stack.Push(temp as PinyinButton);
                }
            }
            this.RemoveAllViews();
            var views = new ISHLayout[pinyinInfo.Pinyins.Count + 1];//留一个放空的button
            var weight = new double[views.Length];
            {
                int i = 0;
                foreach (var item in pinyinInfo.Pinyins)
                {
                    var button = this.getPinyinButton();
                    button.Pinyin = item;
                    views[i] = button;
                    weight[i] = item.getShowLenght();
                    // Only the button whose position equals Index is highlighted. An Index at or
                    // past the count highlights none, and in that case the filler turns
                    // transparent instead of taking the background color.
                    if (i == pinyinInfo.Index)
                    {
                        button.setHeightLightTheme();
                    }
                    else
                    {
                        button.setNormalTheme();
                    }
                    i++;
                }

                if (pinyinInfo.Index >= pinyinInfo.Pinyins.Count)
                {
                    emptyButton.SetBackgroundColor(Color.Transparent);
                }
                else
                {
                    // In this branch the row is added only after the theme lookup finishes, so the
                    // strip stays empty until then.
                    emptyButton.SetBackgroundColor(await   (this.Context as IThemable).getTheme().getThemeItem(ThemeColorItem.BACKGROUD_COLOR));
                }
                views[views.Length - 1] = emptyButton;

                // Weights are the display lengths, and the filler takes whatever remains of 33
                // units. For example, lengths 4, 6 and 3 leave 20 for the filler. Lengths
                // totalling 40 give it 0, so the pinyins share the full width.
                var left = 33 - weight.Sum();
                weight[weight.Length - 1] = left > 0 ? left : 0;

            }
            this.addSHLayoutLineByWeight(views, weight);
        }

        /// <summary>
        /// Static, so every button, whether pooled or new, shares one pair of handlers that act on
        /// the sender's own Pinyin.
        /// </summary>
        static Action<SHButton> click = (SHButton sender) =>
        {
            CrossIMECoreHandler.Instance.choicePinyin(((PinyinButton)sender).Pinyin);
        };
        static Action<SHButton> dragDowm = (SHButton sender) =>
        {
            CrossIMECoreHandler.Instance.deletePinyin(((PinyinButton)sender).Pinyin);
        };
    }
}
