/*
 * English candidate built from raw text: its width is half a unit per character, delete and
 * move-to-head do nothing, and choosing it passes the item to the handler.
 */
namespace FenroRa
{
    public class EnglishStructrue : WordStructure
    {
        public EnglishStructrue(string content)
        {
            setWord(content);
        }

        public async override void inputBy(CrossIMECoreHandler dealer)
        {
            await dealer.inputWord(this);
            // Pending input is cleared only after inputWord completes.
            dealer.clearInputContent();
        }

        public override void deleteBy(CrossIMECoreHandler operater)
        {
            
        }

        public override void upToHeadBy(CrossIMECoreHandler operater)
        {
           
        }

        public override float getLengthForShow()
        {
            return getWord().Length * 0.5f;
        }

        public override bool isCanBeOperate()
        {
            return false;
        }
    }
}
