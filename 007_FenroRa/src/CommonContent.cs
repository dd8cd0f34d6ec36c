/*
 * Maps rows of table commoncontent onto Content; TableName must match the Table attribute, because
 * hand-built SQL uses it.
 */
using SQLite;

namespace FenroRa
{
    [Table("commoncontent")]
    public class CommonContent : Content<CommonContentStructure>
    {
        [Column("id")]
        public override int Id { get; set; }

        [Column("string")]
        public override string Str { get; set; }

        [Column("fre")]
        public override int Fre { get; set; }

        public override string TableName => "commoncontent";
    }
}
