/*
 * Contract for quick input actions: clearing, backing up and three bool-returning inputs.
 */
namespace FenroRa
{
    public interface IEasyOperation
    {
        void clearInputContent();
        void backUp();
        bool inputUppercaseLetter();
        bool inputLowercaseLetter();
        bool inputFirstWord();
    }
}
