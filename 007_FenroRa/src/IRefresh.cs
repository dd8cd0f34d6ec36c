/*
 * Contract that pushes new board height, left, right and down values, plus font size and brush
 * size, as ints.
 */
namespace FenroRa
{
    public interface IRefresh
    {
        void refreshBoardHeight(int height);
        void refreshBoardLeft(int left);
        void refreshBoardRight(int right);
        void refreshBoardDown(int down);
        void refreshFontSize(int size);
        void refreshBrushSize(int size);
    }
}
