/*
 * Sentence candidate tagged with the sentence attribute; choosing it types its text and clears
 * pending input, while delete and move-to-head do nothing.
 */
namespace FenroRa {
    public class SentenceStructure : WordStructure {

        public SentenceStructure(string content) {
            setWord(content);
            setAttr(WordAttribute.sentence);
        }

        public override void inputBy(CrossIMECoreHandler dealer) {

            dealer.inputText(getShowWord());
            dealer.clearInputContent();
        }
        public override void deleteBy(CrossIMECoreHandler operater) {

        }

        public override void upToHeadBy(CrossIMECoreHandler operater) {

        }

        public override bool isCanBeOperate() {
            return false;
        }
    }
}
