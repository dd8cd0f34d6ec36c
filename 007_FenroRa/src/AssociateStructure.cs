/*
 * A word item kind that reports it cannot be operated on.
 */
namespace FenroRa {
    public class AssociateStructure : WordStructure {

        public AssociateStructure() {
            
        }

        public override bool isCanBeOperate() {
            return false;
        }
    }
}
