/*
 * Two-value enum naming a horizontal direction, either right or left.
 */
namespace FenroRa
{
    public enum Diretion
    {
        Right, Left
    }

}
