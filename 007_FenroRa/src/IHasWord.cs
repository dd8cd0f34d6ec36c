/*
 * Contract for objects that expose a read-write WordStructure Word property.
 */
namespace FenroRa
{
    public interface IHasWord
    {
        WordStructure Word { get; set; }
    }
}
