using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenroRa {
    /// <summary>
    /// Symbol groups in order: recent, stored groups, then built-in groups.
    /// </summary>
    public class SymbolsProvider : IContentProvider<IContentWithClass> {

        private List<IContentWithClass> Contents = new List<IContentWithClass>();

        public SymbolsProvider() {
            // initData is async void; the list can be returned before it is filled.
            initData();
        }

        async private void initData() {

            //先添加recent symbol

            ContentSQLiteLayer<SingleSymbol> layer = new ContentSQLiteLayer<SingleSymbol>();
            List<IContentWithClass> temp = await layer.getContentsGroupByClass();
            // Recent is added only after the stored groups load, so an early reader sees an empty
            // list.
            Contents.Add(SymbolsInfo.RECENT);
            Contents.AddRange(temp);


            //再添加常见符号
            Contents.AddRange(SymbolsInfo.SYMBOLS);

        }

        public async Task<List<IContentWithClass>> getContentWithClass() {
            return Contents;
        }
    }
}
