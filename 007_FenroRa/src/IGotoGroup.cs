/*
 * Contract with three methods, each opening an outside community destination.
 */
namespace FenroRa
{
    public interface IGotoGroup
    {
        void goToTelegram();
        void goToQQ();
        void goToForum();
    }
}
