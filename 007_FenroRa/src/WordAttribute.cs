/*
 * Re-exports WordStructure constants under other names: WordAttribute.sentence is SENTENCE and
 * IWordLayerType.PHRASE is AUTO_CREATE.
 */
namespace FenroRa
{
    /// <summary>
    /// 词条属性（attr列）的别名，值同WordStructure.ORIGIN..CUT_WORD
    /// </summary>
    public static class WordAttribute
    {
        public const int sentence = WordStructure.SENTENCE;
    }

    /// <summary>
    /// 词库层中词条的来源
    /// </summary>
    public static class IWordLayerType
    {
        //由用户连续选词自动组成的词组
        public const int PHRASE = WordStructure.AUTO_CREATE;
    }
}
