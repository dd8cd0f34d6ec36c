/*
 * Contract that takes a single English letter, passed in as a string.
 */
namespace FenroRa
{
    public interface IDealEnglishInput
    {
        void inputLetter(string letter);
    }
}
