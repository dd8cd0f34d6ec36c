using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenroRa {
    /// <summary>
    /// Symbol groups in order: recent, stored groups, then built-in groups.
    /// </summary>
    public class SymbolsProvider : IContentProvider<IContentWithClass> {

        private List<IContentWithClass> Contents = new List<IContentWithClass>();

        private Task init;

        public SymbolsProvider() {
            // getContentWithClass waits for initData, so the list is returned once it is filled.
            init = initData();
        }

        async private Task initData() {

            //先添加recent symbol

            ContentSQLiteLayer<SingleSymbol> layer = new ContentSQLiteLayer<SingleSymbol>();
            List<IContentWithClass> temp = await layer.getContentsGroupByClass();
            // Recent is added only after the stored groups load.
            Contents.Add(SymbolsInfo.RECENT);
            Contents.AddRange(temp);


            //再添加常见符号
            Contents.AddRange(SymbolsInfo.SYMBOLS);

        }

        public async Task<List<IContentWithClass>> getContentWithClass() {
            await init;
            return Contents;
        }
    }
}
