/*
 * Shows candidate words as a scrolling list. setWords installs a new adapter over the word list,
 * and the adapter precomputes LayoutInfo entries from those words. Each list row is a
 * CandidateBoard that receives the whole word list plus the info for its position.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public class CandidateTableBoard : SHTableView
    {
        public CandidateTableBoard(Context context) : base(context)
        {
        }

        /// <summary>
        /// Replaces the adapter on each call, so the row infos are recomputed from scratch for the
        /// new list.
        /// </summary>
        public void setWords(List<WordStructure> words)
        {
            this.Adapter = new CandidateApater(words);
        }
    }

    class CandidateApater : BaseAdapter
    {
        List<WordStructure> words;
        List<LayoutInfo> infos;
        /// <summary>
        /// The row count is the number of computed infos, which need not equal the number of words.
        /// </summary>
        public override int Count => infos.Count;
        public CandidateApater(List<WordStructure> words)
        {
            this.words = words;
            this.infos = LayoutInfo.StatisticInfo(words);
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Recycled rows are cast back to CandidateBoard and new ones are created otherwise. Each
        /// row is sized to a fifth of the list's height, so a 500 px tall list gives 100 px rows.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            CandidateBoard view;
            if (convertView != null)
            {
                view = (CandidateBoard)convertView;
            }
            else
            {
                view = new CandidateBoard(parent.Context, false);
            }
            view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, parent.Height / 5);
            view.setWord(this.words, infos[position]);
            return view;
        }
    }
}
