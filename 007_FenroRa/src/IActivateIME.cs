namespace FenroRa
{
    /// <summary>
    /// Platform hooks for enabling the keyboard and for choosing the active input method.
    /// </summary>
    public interface IActivateIME
    {
        /// <summary>
        /// 因为前台进程无法切换，
        /// 譬如Android端，前台无法直接切换
        /// 只能切换后台，再手动切回来
        /// </summary>
        void goToActivateIME();

        /// <summary>
        /// 调出输入法选择界面
        /// </summary>
        void openIMEPicker();
    }
}
