/*
 * Contract that maps one input string to a converted output string.
 */
namespace FenroRa
{
    public interface IChineseConverter
    {
        string convert(string str);
    }
}
