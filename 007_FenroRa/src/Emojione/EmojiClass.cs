/*
 * A named emoji category whose Emojis factory is called on every getEmojis. Entries are grouped by
 * value, so a value listed under several keys yields a single EmojiStructure, built from
 * Emojione.ToUnicode of that value in first-seen order.
 */
using FenroRa;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Emojione
{
    public class EmojiClass 
    {

        public string Name { get; set; }

        public Func<Dictionary<string, string>> Emojis { get; set; }

        public List<WordStructure> getEmojis()
        {
            var groups = Emojis().GroupBy(emoji => emoji.Value).ToArray();
            List<WordStructure> list = new List<WordStructure>(groups.Length);
            foreach(var group in groups)
            {
                string word= Emojione.ToUnicode(group.First().Value);
         
                list.Add(new EmojiStructure().setWord(word));
            }
            return list;
        }



    }
}
