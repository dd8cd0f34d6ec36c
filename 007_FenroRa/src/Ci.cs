/*
 * Maps rows of the phrase table ci to and from WordStructure. The properties carry the six
 * columns, read fills them by position from a raw data source, and getInsertSql renders a literal
 * insert statement. ToWordStructure is virtual, so a subclass such as AssociateCi can return a
 * different structure type built from the same fields.
 */
using FenroRa.sql;
using SQLite;

namespace FenroRa
{
    /// <summary>
    /// 这里是词库表的映射
    /// </summary>
    [Table("ci")]
    public class Ci : IWordStructureExchangeble, IBaseWordInfomation, ICanReadSqlite3DataSource, ICanInsertIntoSqlite3
    {
        public Ci()
        {

        }

        [Column("str")]
        public string Str { get; set; }

        [Column("sheng")]
        public string Sheng { get; set; }

        [Column("yun")]
        public string Yun { get; set; }

        [Column("fre")]
        public int Frequency { get; set; }

        [Column("spe")]
        public string Special { get; set; }

        [Column("attr")]
        public int Attr { get; set; }


        public override string ToString()
        {
            return $"[Ci: Str={Str}, Sheng={Sheng}, Yun={Yun}, Frequency={Frequency}, Special={Special}, Attr={Attr}]";
        }

        public virtual WordStructure ToWordStructure()
        {
            return WordStructure.Obtain().setInfo(Str, Sheng, Yun, Frequency, Special, 0, Attr);
        }

        public object fromWordStructure(WordStructure word)
        {
            Str = word.getWord();
            Sheng = word.getShengmu();
            Yun = word.getYunmu();
            Frequency = word.getFrequency();
            Special = word.getSpecial();
            Attr = word.getAttr();
            return this;
        }

        /// <summary>
        /// Positions 0 to 5 must stay in the order str, sheng, yun, fre, spe, attr, the same order
        /// as the insert's column list.
        /// </summary>
        public void read(ISqlite3DataSource s)
        {
            Str = s.getString(0);
            Sheng = s.getString(1);
            Yun = s.getString(2);
            Frequency = s.getInt(3);
            Special = s.getString(4);
            Attr = s.getInt(5);
        }

        public string getInsertSql()
        {
            // Text values are escaped and wrapped in double quotes, while fre and attr go in as
            // bare integers.
            return $"insert into ci(str,sheng,yun,fre,spe,attr)values(\"{SQLCommanderBase.escapeString(Str)}\",\"{SQLCommanderBase.escapeString(Sheng)}\",\"{SQLCommanderBase.escapeString(Yun)}\",{Frequency},\"{SQLCommanderBase.escapeString(Special)}\",{Attr})";
        }
    }
}
