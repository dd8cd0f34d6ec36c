/*
 * Maps one row of the SQLite table hashtable: a 64-bit phrase hash key and its probability.
 */
using FenroRa.sql;
using System;

namespace BraraNo2Gram
{
    [SQLite.TableAttribute("hashtable")]
    public class HashTable : ICanReadSqlite3DataSource
    {
        [SQLite.ColumnAttribute("hashcode")]
        public long HashCode { set; get; }





        [SQLite.ColumnAttribute("probability")]
        public double Probability { set; get; }
        /// <summary>
        /// Reads by position, so column 0 must be hashcode and column 1 probability.
        /// </summary>
        public void read(ISqlite3DataSource s)
            {
            HashCode = s.getLong(0);
            Probability = s.getDouble(1);
            }
    }
}
