/*
 * Contract returning the SHParament that describes the current layout.
 */
namespace FenroRa
{
    public interface ISHLayout
    {
        SHParament GetLayoutParament();
    }
}
