/*
 * Symbol picker. A candidate list fills the top 80% of the height. The bottom 20% holds a
 * horizontal strip of category buttons (5/7 of the width) followed by delete and enter keys (1/7
 * each). Categories load asynchronously after construction, and tapping one loads that category's
 * words into the list. Subclasses can supply another list through getTableView and override
 * loading and click handling.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using FenroRa;
using Android.Widget;

namespace DroidLib
{
    public class SymbolsBoard : SHLayout
    {
        protected SHTableView contentTableView;
        SHLayout container;
        public SymbolsBoard(Context context) : base(context)
        {
            var scroll = new SHHorizontalScrollView(context);
            // Each category button becomes 1.5 times as wide as the strip is tall.
            scroll.setPower(1.5);
            container = new SHLayout(context);

            // This virtual call runs from the constructor, before any subclass constructor body,
            // so an override cannot rely on fields that body sets.
            this.contentTableView = getTableView();
            var delete = new DeleteButtonFactory().get(context);
            var enter = new OperateButton(context);
            enter.IconItem = ThemePictureItem.ENTER_BUTTON;
            enter.BackgroundItem = ThemePictureItem.ENTER_BUTTON_BACKGROUND;
            enter.clickInside = (SHButton obj) =>
            {
                CrossIMECoreHandler.Instance.inputEnter();
            };
            scroll.AddView(container);
            this.AddView(this.contentTableView);
            (this.contentTableView as ISHLayout).GetLayoutParament().set(0, 0, 1, 0.8);
            scroll.GetLayoutParament().set(0, 0.8, 1.0 * 5 / 7, 0.2);
            this.AddView(scroll);
            this.AddView(delete);
            delete.GetLayoutParament().set(1.0 * 5 / 7, 0.8, 1.0 / 7, 0.2);
            this.AddView(enter);
            enter.GetLayoutParament().set(1.0 * 6 / 7, 0.8, 1.0 / 7, 0.2);

            // The constructor returns before the categories arrive; the strip fills in once the
            // awaits complete.
            initChoiceView();
        }

        private async void initChoiceView()
        {
            var contents = await this.getContents();
            var views = new ISHLayout[contents.Count];
            for (int i = 0; i < views.Length; i++)
            {
                var temp = new ChoiceButton(this.Context);
                temp.ContentWithClass = contents[i];
                // Dispatches through the virtual onChoiceButtonClick, so an override applies to
                // every category.
                temp.clickInside = async (SHButton sender) =>
                {
                    var button = sender as ChoiceButton;
                    await this.onChoiceButtonClick(button);
                };
                views[i] = temp;
            }
            container.addSHLayoutLineAverage(views);
        }

        protected virtual SHTableView getTableView()
        {
            return new CandidateTableBoard(this.Context);
        }

        protected virtual async System.Threading.Tasks.Task onChoiceButtonClick(ChoiceButton temp)
        {
            // Assumes the list is a CandidateTableBoard, as the default getTableView provides.
            var view = this.contentTableView as CandidateTableBoard;
            var contents = await temp.ContentWithClass.GetContents();
            view.setWords(contents);
        }

        /// <summary>
        /// First fills the list with recent symbols, then returns the categories from
        /// SymbolsProvider. The two loads are awaited one after the other.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task<System.Collections.Generic.List<FenroRa.IContentWithClass>> getContents()
        {
            var p = new ContentSQLiteLayer<RecentSymbol>();
            var r1 = await p.getAllWords(null, null);
            var r2 = r1;
            (this.contentTableView as CandidateTableBoard).setWords(r2);
            var emoji = new SymbolsProvider();
            var r3 = await emoji.getContentWithClass();
            var r = r3;
            return r;
        }
    }
}
