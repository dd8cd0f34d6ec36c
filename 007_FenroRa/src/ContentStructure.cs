/*
 * Base for stored content items: choosing one types its shown word, its display width grows with
 * its length, and delete or move-to-head go through the layer each subclass supplies and then
 * reload the whole word list into the board.
 */
using System;
using System.Collections.Generic;

namespace FenroRa
{
    public abstract class ContentStructure : WordStructure {
        public int Id { get; set; }

        public ContentStructure() {
            
        }


        public override bool isCanBeOperate() {
            return false;
        }

        abstract protected ISQLLayer getLayer();
        public override void inputBy(CrossIMECoreHandler dealer) {

            dealer.inputText(getShowWord());
        }

        public override float getLengthForShow()
        {
            // Width by length: 1 uses the base width, 2 gives 1.6, 3 gives 2.0, 5 gives 2.5, and
            // an empty word gives 0.
            int liengthForShow = getShowWord().Length;

            if (liengthForShow == 1)
            {
                return base.getLengthForShow();
            }
            else if (liengthForShow == 2)
            {
                return liengthForShow * 8.0f / 10.0f;
            }
            else if (liengthForShow == 3)
            {
                return liengthForShow * 8.0f / 12.0f;
            }
            else
            {
                return liengthForShow * 0.5f;
            }
        }

        public override async void deleteBy(CrossIMECoreHandler operater) {
            try {
                ISQLLayer layer = getLayer();
                // The layer is also cast to IWordsProvider to reload the board, so if it does not
                // implement that interface the cast throws and the catch reports it.
                layer.delete(this);
                //刷新GirdView
                operater.refreshBoard(await ((IWordsProvider)layer).getAllWords(null, null));
            }
            catch (Exception ex) {
                ErrorReporter.Report(ex);
            }
        }

        public override async void upToHeadBy(CrossIMECoreHandler operater) {

            try {
                ISQLLayer layer = getLayer();
                List<WordStructure> topList = await ((IWordsProvider)layer).getAllWords(null, null);
                // Sets the frequency one above the first listed entry, so 41 gives 42; an empty
                // list makes the index throw, which the catch reports.
                setFrequency(topList[0].getFrequency() + 1);
                layer.update(this);

                //刷新GirdView
                operater.refreshBoard(await ((IWordsProvider)layer).getAllWords(null, null));
            }
            catch (Exception ex) {
                ErrorReporter.Report(ex);
            }
        }

        public override string getShowWord() {
            return getWord();
        }
    }
}
