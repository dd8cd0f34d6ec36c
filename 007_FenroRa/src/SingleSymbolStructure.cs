/*
 * Symbol item stored through the SingleSymbol layer that, unlike its base, can be operated on.
 */
namespace FenroRa {
    public class SingleSymbolStructure : SymbolStructure {
        protected override ISQLLayer getLayer() {
            return new ContentSQLiteLayer<SingleSymbol>();
        }

        public override bool isCanBeOperate() {
            return true;
        }
    }
}
