/*
 * Symbol item that types its text and then records it as a recent symbol; it has no storage layer
 * of its own.
 */
using System;

namespace FenroRa {
    public class SymbolStructure : ContentStructure {

        public SymbolStructure() {

        }

        internal SymbolStructure(string word) {
            setWord(word);
        }

        protected override ISQLLayer getLayer() {
            return null;
        }

        public override bool isCanBeOperate() {
            return false;
        }

        public override void inputBy(CrossIMECoreHandler dealer) {
            try {
                dealer.inputText(getShowWord());

                ContentSQLiteLayer<RecentSymbol> recentSymbolLayer = new ContentSQLiteLayer<RecentSymbol>();
                // The recent entry for this text is deleted before it is inserted again, and any
                // failure in typing or storing is reported, not thrown.
                recentSymbolLayer.delete(this.getShowWord());
                recentSymbolLayer.insert(this.getShowWord());
            }
            catch (Exception ex) {
                ErrorReporter.Report(ex);
            }
        }
    }
}
