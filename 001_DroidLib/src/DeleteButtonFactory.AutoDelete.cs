using FenroRa;

namespace DroidLib
{
    internal partial class DeleteButtonFactory
    {
        /// <summary>
        /// Long press on the delete key: deletes at once and then every 100 ms until the core's
        /// stopAuto, which the key's longPressEnd calls on release.
        /// </summary>
        private void beginAutoDelete(SHButton sender)
        {
            CrossIMECoreHandler.Instance?.beginAuto(() => CrossIMECoreHandler.Instance?.inputDelete(), 0, 100);
        }
    }
}
