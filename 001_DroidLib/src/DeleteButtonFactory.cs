/*
 * Builds the themed delete key. A tap deletes through the core handler, a long press runs
 * beginAutoDelete, and releasing the press stops the automatic deletion. Each press plays sound
 * 1155. The null-conditional calls do nothing when no handler instance exists.
 */
using Android.Views;
using FenroRa;

namespace DroidLib
{
    internal partial class DeleteButtonFactory
    {
        public OperateButton get(Android.Content.Context context)
        {
            OperateButton result = new OperateButton(context)
            {
                IconItem = ThemePictureItem.DELETE_BUTTON,
                BackgroundItem = ThemePictureItem.DELETE_BUTTON_BACKGROUND,
            };
            result.playSound = () =>
            {
                SHBehavior.Instance.playSound(1155u);
            };
            result.clickInside = (sender) =>
            {
                CrossIMECoreHandler.Instance?.inputDelete();
            };
            result.longPressBegain = beginAutoDelete;
            result.longPressEnd = (sender) =>
            {
                CrossIMECoreHandler.Instance?.stopAuto();
            };
            return result;
        }
    }
}
