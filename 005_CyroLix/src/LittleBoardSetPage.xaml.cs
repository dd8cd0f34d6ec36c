/*
 * Shows a board settings page, binding the left control to one stored key with BOARD1 and the
 * right control to another key with BOARD2.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenroRa;

namespace CyroLix
{

    public partial class LittleBoardSetPage : ContentPage
    {
        public LittleBoardSetPage()
        {
            InitializeComponent();
            leftBoard.setBoardSetKey("LITTLE_BORAD_SET_KEY_LEFT", LittleBoardSet.BOARD1);
            rightBoard.setBoardSetKey("LITTLE_BORAD_SET_KEY_RIGHT", LittleBoardSet.BOARD2);
        }
    }
}
