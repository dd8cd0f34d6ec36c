namespace FenroRa
{
    public interface IKeyboardSizeInfo
    {
        /// <summary>
        /// 获取键盘高度
        /// 在Android端，要加上VIEW前的TOP_
        /// 在WINDOWS桌面端，要加上标题栏的高度
        /// 总之是指iKeyBoard对象的高度
        /// 这个对象的名字起得不好，它是一个广义的
        /// 键盘概念的View，包含了拼音区，因此
        /// 实际上它是包含了状态栏，功能栏，拼音区的
        /// 因此是一个十分广义的键盘，实例化为键区是
        /// 不包含候选区和拼音区的
        /// </summary>
        /// <returns></returns>
        int getKeyboardHeight();

        /// <summary>
        /// 获取干净的宽度
        /// 如果说getKeyboardHeight能够获取
        /// 的高度是用于画按键，那么它是用于
        /// 初始化软键盘的尺寸的
        /// </summary>
        /// <returns></returns>
        int getKeyboardOriginHeight();

        /// <summary>
        /// Width of the whole keyboard view.
        /// </summary>
        int getKeyboardWidth();
    }
}
