/*
 * Contract for a word record with text, Sheng, Yun, Frequency and Special fields.
 */
namespace FenroRa
{
    public interface IBaseWordInfomation
    {
        string Str { get; set; }

        string Sheng { get; set; }

        string Yun { get; set; }

        int Frequency { get; set; }

        string Special { get; set; }
    }
}
