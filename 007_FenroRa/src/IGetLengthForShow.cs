/*
 * Contract returning a float length used when laying out what is shown.
 */
namespace FenroRa
{
    public interface IGetLengthForShow
    {
        float getLengthForShow();
    }
}
