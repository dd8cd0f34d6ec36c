using System.Threading.Tasks;

namespace FenroRa
{
    public interface ILongPressOperation
    {
        /// <summary>
        /// 将候选词送到首位
        /// 如果返回true表示输入法正确输入了候选词，那么就退回到对应的界面
        /// 譬如当前是依靠“更快打”筛选的候选词，那么就退回到更快打所处的界面
        /// 因此是异步的，响应的时候需要有一定的时间差
        /// </summary>
        /// <param name="word"></param>
        Task wordUpToHead(WordStructure word);

        /// <summary>
        /// 从词库中删除对应的候选词
        /// </summary>
        /// <param name="word"></param>
        void deleteWord(WordStructure word);
    }
}
