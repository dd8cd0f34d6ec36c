/*
 * Defines the symbol categories, each with a display name and a space-separated string of symbols.
 * There is also a RECENT category whose items come from a SQLite-backed store instead of a string.
 * getSymbolStructures, also reached through GetContents, splits the content into SymbolStructure
 * items or, for RECENT, queries the store. IsSymmetrySymbol checks a two-character string against
 * a table of paired brackets and quotes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenroRa
{
    public class SymbolsInfo : IContentWithClass
    {
        /// <summary>
        /// The pairs are separated by spaces, and the whole string is searched as one text, so "()"
        /// is found.
        /// </summary>
        private static string SYMMETRY_SYMBOL = "() （） [] '' \"\" <> {} 《》 “”  〝〞（） ［］〔〕 【】〈〉 ｛｝ 「」 ≪≫ <> <>『』";
        /**
         * Recent symbols should be got from database
         */
        public static SymbolsInfo RECENT = new SymbolsInfo("最近", "");

        /**
         * 所有的符号
         */
        public static List<SymbolsInfo> SYMBOLS = new List<SymbolsInfo>(){
                new SymbolsInfo("中文", "！ ＇ ， ． ／ ： ； ？ ＾ ＿ ｀ ｜ ￣ 、 。 · ‥ …… ¨ 〃 —— ＼ ∼ ´ ～ ˇ ˘ ˝ 〝 〞 〝〞 ˚ ˙ ¸ ˛ ¡ ¿ ː ＂ （ ） （） ［ ］ ［］ ｛ ｝ ｛｝ ‘ ' “ ” “” 〔 〕 〔〕 〈 〉 〈〉 《 》 《》 「 」 「」 『 』 『』 【 】 【】 ≪ ≫ ≪≫ < > <> ︵ ︶ ︹ ︺ ︻ ︼ ︽ ︾"),
                        new SymbolsInfo("英文", "! \" \"\" # $ % & ' '' ( ) () * + , - . / : ; = < > <> ? @ \\ [ ] [] ^ _ ` | { } {} ~"),
                        new SymbolsInfo("数学", "＋ － ＜ ＝ ＞ ± × ÷ ≠ ≤ ≥ ∞ ∴ ∠ ⊥ ⌒ ∂ ∇ ≡ ≒ ≌ ≦ ≧ ∽ √ ∝ ∵ ∫ ∬ ∈ ∋ ⊆ ⊇ ⊂ ⊃ ∪ ∩ ∧ ∨ ￢ ⇒ ⇔ ∀ ∃ ∮ ∑ ∏"),
                        new SymbolsInfo("单位", "＄ ％ ￦ Ｆ ′ ″ ° ˚ º ℃ Å ￠ ￡ ￥ ¤ ℉ ‰ ‱ ㎕ ㎖ ㎗ ℓ ㎘ ㏄ ㎣ ㎤ ㎥ ㎦ ㎙ ㎚ ㎛ ㎜ ㎝ ㎞ ㎟ ㎠ ㎡ ㎢ ㏊ ㎍ ㎎ ㎏ ㏏ ㎈ ㎉ ㏈ ㎧ ㎨ ㎰ ㎱ ㎲ ㎳ ㎴ ㎵ ㎶ ㎷ ㎸ ㎹ ㎀ ㎁ ㎂ ㎃ ㎄ ㎺ ㎻ ㎼ ㎽ ㎾ ㎿ ㎐ ㎑ ㎒ ㎓ ㎔ Ω ㏀ ㏁ ㎊ ㎋ ㎌ ㏖ ㏅ ㎭ ㎮ ㎯ ㏛ ㎩ ㎪ ㎫ ㎬ ㏝ ㏐ ㏓ ㏃ ㏉ ㏜ ㏆"),
                        new SymbolsInfo("序号", "ⓐ ⓑ ⓒ ⓓ ⓔ ⓕ ⓖ ⓗ ⓘ ⓙ ⓚ ⓛ ⓜ ⓝ ⓞ ⓟ ⓠ ⓡ ⓢ ⓣ ⓤ ⓥ ⓦ ⓧ ⓨ ⓩ ❶ ❷ ❸ ❹ ❺ ❻ ❼ ❽ ❾ ❿ ⓪ ① ② ③ ④ ⑤ ⑥ ⑦ ⑧ ⑨ ⑩ ⑪ ⑫ ⑬ ⑭ ⑮ ⑯ ⑰ ⑱ ⑲ ⑳ ⒜ ⒝ ⒞ ⒟ ⒠ ⒡ ⒢ ⒣ ⒤ ⒥ ⒦ ⒧ ⒨ ⒩ ⒪ ⒫ ⒬ ⒭ ⒮ ⒯ ⒰ ⒱ ⒲ ⒳ ⒴ ⒵ ⑴ ⑵ ⑶ ⑷ ⑸ ⑹ ⑺ ⑻ ⑼ ⑽ ⑾ ⑿ ⒀ ⒁ ⒂"),
                        new SymbolsInfo("罗马", "ⅰ ⅱ ⅲ ⅳ ⅴ ⅵ ⅶ ⅷ ⅸ ⅹ Ⅰ Ⅱ Ⅲ Ⅳ Ⅴ Ⅵ Ⅶ Ⅷ Ⅸ Ⅹ"),
                        new SymbolsInfo("拼音", "ā á ǎ à ō ó ǒ ò ê ē é ě è ī í ǐ ì ū ú ǔ ù ǖ ǘ ǚ ǜ ü"),
                        new SymbolsInfo("希文", "α β γ δ ε ζ η θ ι κ λ μ ν ξ ο π ρ σ τ υ φ χ ψ ω Α Β Γ Δ Ε Ζ Η Θ Ι Κ Λ Μ Ν Ξ Ο Π Ρ Σ Τ Υ Φ Χ Ω"),
                        new SymbolsInfo("俄文", "А Б В Г Д Е Ё Ж З И Й К Л М Н О П Р С Т У Ф Х Ц Ч Ш Щ Ъ Ы Ь Э Ю Я а б в г д е ё ж з и й к л м н о п р с т у ф х ц ч ш щ ъ ы ь э ю я"),
                        new SymbolsInfo("日文", "ぁ あ ぃ い ぅ う ぇ え ぉ お か が き ぎ く ぐ け げ こ ご さ ざ し じ す ず せ ぜ そ ぞ た だ ち ぢ っ つ づ て で と ど な に ぬ ね の は ば ぱ ひ び ぴ ふ ぶ ぷ へ べ ぺ ほ ぼ ぽ ま み む め も ゃ や ゅ ゆ ょ よ ら り る れ ろ ゎ わ ゐ ゑ を ん ゔ ゕ ゖ ゙ ゚ ゛ ゜ ゝ ゞ ゟ ゠ ァ ア ィ イ ゥ ウ ェ エ ォ オ カ ガ キ ギ ク グ ケ ゲ コ ゴ サ ザ シ ジ ス ズ セ ゼ ソ ゾ タ ダ チ ヂ ッ ツ ヅ テ デ ト ド ナ ニ ヌ ネ ノ ハ バ パ ヒ ビ ピ フ ブ プ ヘ ベ ペ ホ ボ ポ マ ミ ム メ モ ャ ヤ ュ ユ ョ ヨ ラ リ ル レ ロ ヮ ワ ヰ ヱ ヲ ン ヴ ヵ ヶ ヷ ヸ ヹ ヺ ・ ー ヽ ヾ ヿ ㄅ ㄆ ㄇ ㄈ ㄉ ㄊ ㄋ ㄌ ㄍ ㄎ ㄏ ㄐ ㄑ ㄒ ㄓ ㄔ ㄕ ㄖ ㄗ ㄘ ㄙ ㄚ ㄛ ㄜ ㄝ ㄞ ㄟ ㄠ ㄡ ㄢ ㄣ ㄤ ㄥ ㄦ ㄧ ㄨ ㄩ"),
                        new SymbolsInfo("特殊", "＃ ＆ ＊ ＠ § ♂ ♀ ※ ☆ ★ ● ◎ ◇ ◆ □ ■ △ ▲ ▽ ▼ → ← 〓 ◁ ◀ ▷ ▶ ♤ ♠ ♡ ♧ ♣ ⊙ ◈ ▣ ◐ ◑ ▒ ▤ ▥ ▨ ▧ ▦ ▩ ☉ ● 〇 ◎ ♨ ☜ ☞ ¶ † ‡ ↕ ↗ ↙ ↖ ↘ ↑ ↓ ↔ ↕ ↑ ↓ → ← ㉿ ㈜ № ㏇ ™ ㏂ ㏘ ℡ ® ª º ξ ζ ω ℑ □ ∮ 〓 ╳ 々 ∞ ㄨ ╭ ╮ ╰ ╯ ╱ ╲   ▁ ▂ ▃ ▄ ▅ ▆ ▇ █ ▇ ▆ ▅ ▄ ▃ ▂ ▁ ﹉ ﹊ ﹍ ﹎ ‖ ︴ ﹏ ﹋ ﹌ 〒 ¤ ★ ☆ ▓ ⊕ Θ ⊙ ¤ ★ ☆ ◣ ◢ ◥ ◤ ⊿ 回 □ ┇ ┅ ≈ ~ - $ * & # 々 ∞ 卐 の ℡ ㊣ § ∮ ミ 灬 № ω ＊   ㄨ ≮ ≯ ∥ ﹤ ﹥ じ ☆ □ ∮ 〓 ぷ ¤ 々 ㄨ ☆ ≠ ๑ ۩ ۞ ๑ ｡ ◕ 8 y 1 2 3 4 5 6 7 8 9 与 0 - = 、 ` ☀ ☁ ☂ ☃ ☄ ❉ ❊ ❋ ❄ ❅ ❇ ✱ ✲ ✳ ✾ ✺ ✹ ✸ ✶ ✵ ✷ ❖ ❥ ❦ ❧ ☇ ☈ ☉ ☊ ☋ ☌ ☍ ☑ ☒ ☢ ☸ ☹ ☺ ☻ ☼ ☽ ☾ ♠ ♡ ♢ ♣ ♤ ♦ ♧ ♩ ✙ ✈ ✉ ✌ ✁ ✰ ❁ ♥   ➽ 〠 〄 ㍿ ♝ ♞ ➴ ➵ ㊚ ㊛ ㊙ ℗ ♯ ♩ ♪ ♫ ♬ ♭ ♮ ☪ ♈ º ₪ ¤ 큐 « » ™ © ® ⁂ ℡ ↂ ☯ ♋ ♛ ♞ ♕ ✈ ✎ ✏ ┇ ┅ ✐ ✌ ✍ ✡ ✓ ✔ ✕ ✖ ✗ ✘ ✚ ☎ ☏ ► ◄ ☼ ♦ ◊ ◘ ◙ ✪ ✣ ✤ ✥ ✦ ✧ ✩ ✫ ✬ ✭ ✮ ✯ ✰ ♪ ♫ ๑ • ิ . • ั ﻬ ஐ ₪ ¡ Þ ௫ Ω ж ф ю Ю ✙ ✉ ✌ ✁ ❦ ❧ ❤ ❃ ❂ ❁ ❀ ✿ ﾟ ･ ➳ ｡ ε ї з ♧ . ● • * . ♋ ✈"),
                        new SymbolsInfo("制表", "─ │ ┌ ┐ ┘ └ ├ ┬ ┤ ┴ ┼ ━ ┃ ┏ ┓ ┛ ┗ ┣ ┳ ┫ ┻ ╋ ┠ ┯ ┨ ┷ ┿ ┝ ┰ ┥ ┸ ╂ ┒ ┑ ┚ ┙ ┖ ┕ ┎ ┍ ┞ ┟ ┡ ┢ ┦ ┧ ┩ ┪ ┭ ┮ ┱ ┲ ┵ ┶ ┹ ┺ ┽ ┾ ╀ ╁ ╃ ╄ ╅ ╆ ╇ ╈ ╉ ╊ ╝ ╚ ╔ ╬ ╗ ═ ╓ ╩"),
        };
        private string name;
        private string content;

        /// <summary>
        /// Private, so the only instances are the static ones. This is what lets the reference
        /// check against RECENT in getSymbolStructures work.
        /// </summary>
        private SymbolsInfo(string name, string content)
        {
            this.name = name;
            this.content = content;
        }

        public String getName()
        {
            return name;
        }

        public async Task<List<WordStructure>> getSymbolStructures()
        {
            /**
             * 如果是最近字典，则说明是读取最近记录，从数据库取出
             */
            if (this == RECENT)
            {
                // RECENT has empty content, so its items are read through
                // ContentSQLiteLayer<RecentSymbol>.getAllWords with both arguments null.
                ContentSQLiteLayer<RecentSymbol> f = new ContentSQLiteLayer<RecentSymbol>();
                return await f.getAllWords(null, null);
            }

            // Splits on single spaces only, so a run of two spaces yields an empty entry. A listed
            // pair such as "（）" becomes one item.
            string[] sysArr = content.Split(' ');
            List<WordStructure> list = new List<WordStructure>(sysArr.Length);
            for (int i = 0; i < sysArr.Length; i++)
                list.Add(new SymbolStructure(sysArr[i]));
            return list;
        }


        /// <summary>
        /// Only two-character values can match, so a lone "(" gives false even though it occurs in
        /// the table.
        /// </summary>
        public static bool IsSymmetrySymbol(string content)
        {
            if (content.Length != 2)
                return false;
            return SYMMETRY_SYMBOL.Contains(content);
        }

        /// <summary>
        /// Returns the same display name as getName.
        /// </summary>
        public String getClassName()
        {
            return name;
        }

        public async Task<List<WordStructure>> GetContents()
        {
            return await getSymbolStructures();
        }
    }
}
