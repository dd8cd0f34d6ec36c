using System.Threading.Tasks;

namespace FenroRa
{
    public interface IDealInput
    {
        /// <summary>
        /// 输入文本
        /// </summary>
        /// <param name="content"></param>
        void inputText(string content);

        /// <summary>
        /// 输入文字
        /// </summary>
        /// <param name="word"></param>
        /// <returns>表示是否识别为输入拼音以提供功能循环的接口</returns>
        Task<bool> inputWord(WordStructure word);

        /// <summary>
        /// 输入符号
        /// </summary>
        /// <param name="content"></param>
        void inputSymbol(IHasContent content);

        /// <summary>
        /// Adds a stroke taken from the last pressed button.
        /// </summary>
        void inputBiHua(IHasContent lastButton);
    }
}
