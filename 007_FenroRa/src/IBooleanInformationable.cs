namespace FenroRa
{
    public interface IBooleanInformationable
    {
        /// <summary>
        /// 当前的东西是否具有对应的键盘编码，
        /// 在笔画键盘里，所有的东西都有对应的笔画键盘编码
        /// 但是在拼音键盘中，对于拼音键盘没有对应的编码
        /// 或者是在拼音筛选中仅仅有声母或仅有韵母时也没有对应的拼音编码
        /// 所以如果没有对应的编码，那么禁止拼音筛选
        /// </summary>
        /// <returns></returns>
        bool isHasInputCode();
    }
}
