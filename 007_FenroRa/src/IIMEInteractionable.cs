namespace FenroRa
{
    /// <summary>
    /// Edits the host text field and reacts to keyboard lifecycle events.
    /// </summary>
    public interface IIMEInteractionable
    {
        void inputText(string content);
        void inputDelete();
        void inputEnter();
        void inputSpace();

        /// <summary>
        /// 切换键盘
        /// </summary>
        void nextKeyBoard();

        /// <summary>
        /// 隐藏键盘
        /// </summary>
        void dismissKeyboard();

        /// <summary>
        /// 显示键盘
        /// </summary>
        void onShowKeyboard();

        /// <summary>
        /// 消失键盘
        /// </summary>
        void onDismissKeyboard();

        /// <summary>
        /// Called when the screen orientation changes.
        /// </summary>
        void OnRotate();
    }
}
