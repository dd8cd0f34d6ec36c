/*
 * Maps rows of the single-character table zi, with columns str, sheng, yun, fre and spe, to and
 * from WordStructure. It fills a row by position from a raw data source and builds a literal
 * insert statement. Unlike Ci, it has no attr column, so the structure always gets 0 in that
 * place.
 */
using FenroRa.sql;
using SQLite;

namespace FenroRa
{

    /// <summary>
    /// 这里是单字词库的映射
    /// </summary>
    [Table("zi")]
    public class Zi : IWordStructureExchangeble, IBaseWordInfomation, ICanReadSqlite3DataSource, ICanInsertIntoSqlite3
    {
        public Zi()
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

        public override string ToString()
        {
            return $"[Zi: Str={Str}, Sheng={Sheng}, Yun={Yun}, Frequency={Frequency}, Special={Special}]";
        }
        public WordStructure ToWordStructure()
        {
            return WordStructure.Obtain().setInfo(Str, Sheng, Yun, Frequency, Special, 0, 0);
        }

        public object fromWordStructure(WordStructure word)
        {
            Str = word.getWord();
            Sheng = word.getShengmu();
            Yun = word.getYunmu();
            Frequency = word.getFrequency();
            Special = word.getSpecial();
            return this;
        }

        /// <summary>
        /// Positions 0 to 4 follow the same order as the insert's column list.
        /// </summary>
        public void read(ISqlite3DataSource s)
        {
            Str = s.getString(0);
            Sheng = s.getString(1);
            Yun = s.getString(2);
            Frequency = s.getInt(3);
            Special = s.getString(4);
        }

        public string getInsertSql()
        {
            // Text values are double-quoted after escapeString doubles any embedded quotes, and
            // fre goes in as a bare integer.
            return $"insert into zi(str,sheng,yun,fre,spe)values(\"{SQLCommanderBase.escapeString(Str)}\",\"{SQLCommanderBase.escapeString(Sheng)}\",\"{SQLCommanderBase.escapeString(Yun)}\",{Frequency},\"{SQLCommanderBase.escapeString(Special)}\")";
        }
    }
}
