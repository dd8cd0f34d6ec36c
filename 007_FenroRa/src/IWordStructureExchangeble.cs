namespace FenroRa
{
    public interface IWordStructureExchangeble
    {
        /// <summary>
        /// 将当前的类型转换成WordStructure类型
        /// </summary>
        /// <returns></returns>
        WordStructure ToWordStructure();
        /// <summary>
        /// 从WordStructure类型转换成对应的类型
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        object fromWordStructure(WordStructure word);
    }
}
