/*
 * A Ci row whose ToWordStructure returns an AssociateStructure built from the same fields.
 */
namespace FenroRa
{
    public class AssociateCi : Ci
    {
        public AssociateCi()
        {
        }

        public override WordStructure ToWordStructure()
        {
            return new AssociateStructure().setInfo(Str, Sheng, Yun, Frequency, Special, 0, Attr);
        }
    }
}
