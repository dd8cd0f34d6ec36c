/*
 * Symbol item with no storage layer that cannot be operated on.
 */
namespace FenroRa {
    public class RecentSymbolStructure : SymbolStructure {

        protected override ISQLLayer getLayer() {
            return null;

        }
        public override bool isCanBeOperate() {
            return false;
        }
    }
}
