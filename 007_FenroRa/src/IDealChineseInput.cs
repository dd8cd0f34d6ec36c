/*
 * Contract that takes key info one input at a time and ends Chinese input.
 */
namespace FenroRa
{
    public interface IDealChineseInput
    {
        void input(IHasKeyInfo info);

        void endChineseInput();
    }
}
