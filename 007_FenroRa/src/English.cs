/*
 * Maps rows of table en, with columns str and fre, for English word lookup; read expects str at
 * position 0 and fre at position 1.
 */
using FenroRa.sql;
using SQLite;

namespace FenroRa
{
    [Table("en")]
    public class English : IWordStructureExchangeble, ICanReadSqlite3DataSource, ICanInsertIntoSqlite3
    {


        public English()
        {
        }

        [Column("str")]
        public string Str { get; set; }

        [Column("fre")]
        public int Frequency { get; set; }

        public object fromWordStructure(WordStructure word)
        {
            Str = word.getWord();
            Frequency = word.getFrequency();
            return this;
        }

        public string getInsertSql()
        {
            return $"insert into en(str,fre)values(\"{SQLCommanderBase.escapeString(Str)}\",{Frequency})";
        }

        public void read(ISqlite3DataSource s)
        {
            Str = s.getString(0);
            Frequency = s.getInt(1);
        }

        public WordStructure ToWordStructure()
        {
            // Only Str reaches the EnglishStructrue; Frequency is not passed on.
            return new EnglishStructrue(Str);
        }
    }
}
