/*
 * Holds the current IPinyinOrBiHua entries with an Index. ToString joins the entries' own strings
 * with an apostrophe, so entries printing as "ni" and "hao" give "ni'hao".
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FenroRa
{
   public class CurrentPinYinInfo
    {
        private List<IPinyinOrBiHua> pinyins;

        private int index;
        public List<IPinyinOrBiHua> Pinyins { get => pinyins; set => pinyins = value; }
        public int Index { get => index; set => index = value; }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            foreach(var p in  pinyins)
            {
                if (s.Length > 0)
                {
                    s.Append("'");
                }
                s.Append(p.ToString());
            }
            return s.ToString();
        }
    }
}
