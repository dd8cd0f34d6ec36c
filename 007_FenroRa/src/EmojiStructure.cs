/*
 * Emoji items whose display width comes from a table of string lengths, counted in UTF-16 code
 * units.
 */
namespace FenroRa {
    public class EmojiStructure : SymbolStructure {
        public override bool isCanBeOperate() {
            return false;
        }

        public override float getLengthForShow()
        {
            int liengthForShow = getShowWord().Length;

            // Lengths 1 or 2 give about 1.33, while 4, 6 and 8 have fixed widths; other lengths
            // give half the length, so 3 gives 1.5.
            if (liengthForShow <= 2)
            {
                return 4.0f / 3.0f;
            }
            else if (liengthForShow == 4)
            {
                return 1.6f;
            }
            else if (liengthForShow == 6)
            {
                return 8.0f / 3.0f;
            }
            else if (liengthForShow == 8)
            {
                return 4.0f;
            }
            else
            {
                return liengthForShow * 0.5f;
            }
        }
    }
}
