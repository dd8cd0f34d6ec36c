/*
 * Symbols board for emoticons. getContents loads emoticon entries grouped by class from SQLite
 * and, when any class exists, shows the first class's entries in the table before it returns all
 * classes.
 */
using System.Threading.Tasks;
using FenroRa;
using System.Collections.Generic;
using System;
using Android.Content;

namespace DroidLib
{
    public class EmotionBoard : SymbolsBoard
    {
        public EmotionBoard(Context context) : base(context)
        {
        }

        protected async override Task<List<IContentWithClass>> getContents()
        {
            ContentSQLiteLayer<Emotion> layer = new ContentSQLiteLayer<Emotion>();
            List<IContentWithClass> contents = await layer.getContentsGroupByClass();
            
            if (contents.Count > 0){
                // contentTableView is assumed to be a CandidateTableBoard; otherwise typedTable is
                // null and setWords throws.
                CandidateTableBoard typedTable = contentTableView as CandidateTableBoard;
                List<WordStructure> emotions = await contents[0].GetContents();
                typedTable.setWords(emotions);
            }

            return contents;
        }

    }
}
