/*
 * Fills a symbols board with saved common contents grouped by class, and adds a clipboard class in
 * front of them. getContents loads the groups from SQLite, inserts the clipboard entry first, and
 * immediately shows that entry's words in the table. Tapping another class button replaces the
 * adapter with that class's words. CommonContentAdapter renders each word as a CandidateButton and
 * reuses recycled views.
 */
using System.Collections.Generic;
using Android.Content;
using System;
using System.Threading.Tasks;
using FenroRa;
using Android.Widget;
using Android.Graphics;
using Android.Views;

namespace DroidLib
{
    public class CommonContentBoard : SymbolsBoard
    {
        public CommonContentBoard(Context context) : base(context)
        {
        }

        protected override SHTableView getTableView()
        {
            return new SHTableView(Context);
        }

        protected async override Task<List<IContentWithClass>> getContents()
        {
            ContentSQLiteLayer<CommonContent> layer = new ContentSQLiteLayer<CommonContent>();
            List<IContentWithClass> contents = await layer.getContentsGroupByClass();
            
            var classForClipboard = new ContentWithClassImp("剪切板", ClipBoard.GetClipDataWordStructure());
            // Inserting at index 0 makes the clipboard the first class button and the class shown
            // by default.
            contents.Insert(0, classForClipboard);

            if (contents.Count > 0){
                // A new adapter is built for each class change instead of updating the old list.
                contentTableView.Adapter = new CommonContentAdapter(await contents[0].GetContents());
            }
            return contents;
        }

        protected async override Task onChoiceButtonClick(ChoiceButton temp)
        {
            contentTableView.Adapter = new CommonContentAdapter(await temp.ContentWithClass.GetContents());
        }
    }

    class CommonContentAdapter : BaseAdapter
    {
        List<WordStructure> list;
        public override int Count => list.Count;

        internal CommonContentAdapter(List<WordStructure> list)
        {
            this.list = list;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            CandidateButton button;
            // A recycled view is assumed to be a CandidateButton that this adapter created
            // earlier.
            if (convertView != null) {
                button = (CandidateButton)convertView;
            } else {
                button = new CandidateButton(parent.Context) {
                    Ellipsize = Android.Text.TextUtils.TruncateAt.Middle,
                };
            }
            
            // Each row is a fifth of the parent's height, so about five rows fit. For example, a
            // 500 px parent gives 100 px rows. This is set on reused views too.
            button.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, parent.Height/5);
            button.setWordStructure(list[position]);
            return button;
        }
    }
}
