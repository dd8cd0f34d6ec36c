/*
 * Base class for the content tables, which all share the columns id, string and fre. It converts a
 * row to a new T and back, fills the row from a raw data source by column position, and builds an
 * insert statement against TableName.
 */
using FenroRa.sql;

namespace FenroRa
{
    /// <summary>
    /// 这类内容 ，既可以 是 输出任务 引起的  ，也可以 说是 常用语
    /// </summary>
    public abstract class Content<T> : IContentInfomarion, ICanInsertIntoSqlite3, ICanReadSqlite3DataSource, IWordStructureExchangeble where T : ContentStructure, new()
    {
        public abstract int Fre { get; set; }
        public abstract int Id { get; set; }
        public abstract string Str { get; set; }
        public abstract string TableName { get; }

        public WordStructure ToWordStructure()
        {
            T t = new T();
            // A null Str becomes an empty word in the structure.
            t.setWord(Str == null ? "" : Str);
            t.Id = Id;
            t.setFrequency(Fre);
            return t;
        }

        public object fromWordStructure(WordStructure word)
        {
            // Expects word to be a T; the string, Id and frequency are copied back from it.
            var temp = word as T;
            Str = temp.getWord();
            Id = temp.Id;
            Fre = temp.getFrequency();
            return this;
        }

        public void read(ISqlite3DataSource s)
        {
            // Column positions are id 0, string 1 and fre 2, the order in which InitTable creates
            // these tables.
            Str = s.getString(1);
            Id = s.getInt(0);
            Fre = s.getInt(2);
        }

        public string getInsertSql()
        {
            return $"insert into {TableName}(string,id,fre)values(\"{SQLCommanderBase.escapeString(Str)}\",{Id},{Fre})";
        }
    }
}
