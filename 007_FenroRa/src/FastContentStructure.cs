/*
 * Two content item kinds, each bound to its own storage layer: common content types its text like
 * any content, while fast content also clears pending input and measures its width per character.
 */
using System.Text.RegularExpressions;

namespace FenroRa
{
    public class CommonContentStructure : ContentStructure
    {

        public CommonContentStructure()
        {

        }

        public CommonContentStructure(string content)
        {
            setWord(content);
        }
        public override void inputBy(CrossIMECoreHandler dealer)
        {

            base.inputBy(dealer);
        }

        public override bool isCanBeOperate()
        {
            return false;
        }

        protected override ISQLLayer getLayer()
        {
            return new ContentSQLiteLayer<CommonContent>();
        }
    }

    public class FastContentStructure : ContentStructure {

        public FastContentStructure() {

        }

        public FastContentStructure(string content) {
            setWord(content);
        }

        public override void inputBy(CrossIMECoreHandler dealer)
        {
            base.inputBy(dealer);
            // Clearing comes after typing, so pending input is dropped once the text is inserted.
            dealer.clearInputContent();

        }

        public override float getLengthForShow()
        {
            string showWord = getShowWord();
            // A single character keeps the base width, and longer words are summed per character.
            if (showWord.Length == 1)
            {
                return base.getLengthForShow();
            }
            else
            {
                // Each character is matched alone, so the pattern accepts one lowercase ASCII
                // letter, which adds 0.5; anything else, uppercase letters and digits included,
                // adds 0.8, so "ab1" gives 1.8.
                Regex regex = new Regex("^[a-z]+$");
                float curLength = 0;
                for (int i = 0; i < showWord.Length; i++)
                {
                    if (regex.Match(showWord.Substring(i,1)).Success)
                    {
                        curLength += 0.5f;
                    }
                    else
                    {
                        curLength += 0.8f;
                    }
                }
                return curLength;
                
            }
        }

        public override bool isCanBeOperate() {
            return false;
        }

        protected override ISQLLayer getLayer() {
            return new ContentSQLiteLayer<FastContent>();
        }
    }
}
