/*
 * Supplies unigram and bigram weights backed by the SQLite hashtable, keyed by a 64-bit hash of
 * one phrase or of two phrases joined by a space. Weights not yet known are handed out as
 * placeholder Weight objects kept in the per-instance unknownWeights. dealUnknownWeights then
 * fetches them in batches, sets the ones found, and moves them all into the static weights
 * dictionary shared by every instance. Init must set the static connection before any query, and
 * Refresh raises a stored pair probability.
 */
using FenroRa;
using FenroRa.sql;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using static System.Math;

namespace BraraNo2Gram
{
    public class ProbabilityLib
    {
        const double infinitesimal = 1e-100;
        private static bool isInit = false;


        /// <summary>
        /// Shared across instances until ClearKnowWeights is called, whereas unknownWeights belongs
        /// to one instance, such as the one each SLMGraph creates.
        /// </summary>
        private static Dictionary<long, Weight> weights = new Dictionary<long, Weight>();
        public const string unknown = "<unknown>";
        private Dictionary<long, Weight> unknownWeights = new Dictionary<long, Weight>();
        private object lockObject = new object();

        /// <summary>
        /// Built once at type initialization by createLookupTable, so hashCode gives the same key
        /// for the same string in every run.
        /// </summary>
        private static long[] byteTable = createLookupTable();

        private const long HSTART = 1349303770470715811L;
        private const long HMULT = 7664345821815920749L;


        private static BraraNoConnetion conn;
        private static BraraNoConnetion getConnetion()
        {
            return conn;
        }

        private static ProbabilityLib instance;


        public static ProbabilityLib Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProbabilityLib();
                }
                return instance;
            }
        }

        /// <summary>
        /// Drops only the shared Instance; the static weights and the connection stay.
        /// </summary>
        public static void Release()
        {
            instance = null;
        }

        public ProbabilityLib()
        {
        }

        public void Clear()
        {
            conn.reSet();
        }

        static public void Init(BraraNoConnetion conn)
        {
            ProbabilityLib.conn = conn;
            // The unique index on hashcode is created once per process, while setConfig(1) runs on
            // every call.
            if (!isInit)
            {
                conn.Execute($"create unique index if not exists hashcodeIndex on hashtable(hashcode);");
                isInit = true;
                conn.reSet();
            }
            conn.setConfig(1);
        }

        public void dealUnknownWeights()
        {
            var weights = unknownWeights.ToArray();
            if(weights.Length == 0)
            {
                return;
            }
            List<string> hashCodesSqls = new List<string>();
            StringBuilder strBuilder = new StringBuilder("select * from hashtable where hashcode in (");
            bool isFirst = false;
            int index = 0;
            foreach (var weight in weights)
            {
                if (isFirst)
                {
                    strBuilder.Append(",");
                }

                isFirst = true;
                strBuilder.Append(weight.Key);
                index++;
                // Each statement holds at most 998 keys as literals. Example: 2000 keys give
                // statements of 998, 998 and 4 keys. Exactly 998 keys give one statement, because
                // the trailing statement is added only when the count is not a multiple of 998.
                // Resetting Length to the prefix reuses the builder for the next batch.
                if (index % 998 == 0)
                {
                    strBuilder.Append(");");
                    isFirst = false;
                    hashCodesSqls.Add(strBuilder.ToString());
                    strBuilder.Length = "select * from hashtable where hashcode in (".Length;
                }
            }

            if(weights.Length % 998 != 0)
            {
                strBuilder.Append(");");
                hashCodesSqls.Add(strBuilder.ToString());
            }

            getProbability(hashCodesSqls);

        }

        private void getProbability(List<string> sqls)
        {

            try
            {
                foreach (var sql in sqls)
                {
                    foreach (HashTable ht in getConnetion().Query<HashTable>(sql))
                    {
                        // setValue updates the shared placeholder object itself, so every BiWeight
                        // or fallback link that already holds it sees the stored probability.
                        if (unknownWeights.ContainsKey(ht.HashCode))
                        {
                            unknownWeights[ht.HashCode].setValue(ht.Probability);
                        }
                    }
                }

                // Placeholders with no row are moved as well; they resolve later through their
                // fallback links or to the tiny default in Weight.
                foreach (var weight in unknownWeights)
                {
                    if (!ProbabilityLib.weights.ContainsKey(weight.Key))
                    {
                        ProbabilityLib.weights.Add(weight.Key, weight.Value);
                    }
                }

                // If a query throws, the error is reported and unknownWeights is kept, so those
                // keys stay pending.
                unknownWeights.Clear();
            }

            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        public Weight GetWeightInstance()
        {
            return new Weight();
        }

        // 更改字频
        public async static void Refresh(String recentWord, String v)
        {
            // Strings longer than 4 keep only their last 2 characters, so "abcdef" becomes "ef";
            // strings of 4 or fewer are kept whole.
            recentWord = recentWord.Length > 4 ? recentWord.Substring(recentWord.Length - 2, 2) : recentWord;
            v = v.Length > 4 ? v.Substring(v.Length - 2, 2) : v;
            try
            {

                // Uses the same space-joined key form as GetBigram, so the row updated is the one
                // bigram lookups read.
                var code = hashCode(recentWord + " " + v);
                HashTable spHash = await getConnetion().FindWithQuery<HashTable>($"select * from hashtable where hashcode = {code} ;");
                if (spHash == null)
                {
                    // A missing pair starts at 1e-5.
                    getConnetion().Insert(new HashTable() { HashCode = code, Probability = 1e-5 });
                    return;
                }
                // Pairs above 0.001 are left unchanged.
                if (spHash.Probability > 0.001)
                {
                    return;
                }
                // Adds a millionth of the remaining gap, so 1e-5 becomes about 1.1e-5.
                // InvariantCulture keeps a '.' decimal point in the SQL. The in-memory weights
                // dictionary is not updated here.
                double value = spHash.Probability + (1 - spHash.Probability) * 0.1 * 1e-5;


                getConnetion().Execute($"update hashtable set probability = {value.ToString(CultureInfo.InvariantCulture)} where hashcode = {code};");
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);

            }
        }

        // 删除权重
        public static void ClearKnowWeights()
        {
            weights.Clear();
        }

        internal Weight GetBigram(string prev_phrase, string succ_phrase)
        {
            // The pair key is looked up in known weights, then in pending placeholders, and
            // otherwise gets a new placeholder. A new placeholder links the "prev <unknown>"
            // weight as nextWeight1 and the "<unknown> succ" weight as nextWeight2, so a pair with
            // no row falls back to those, in that order.
            var hash = hashCode(prev_phrase + " " + succ_phrase);

            Weight w;
            if (!weights.ContainsKey(hash))
            {
                if (!unknownWeights.ContainsKey(hash))
                {
                    w = GetWeightInstance();
                    unknownWeights.Add(hash, w);

                    var h0 = hashCode(prev_phrase + " " + unknown);
                    if (!weights.ContainsKey(h0))
                    {
                        if (!unknownWeights.ContainsKey(h0))
                        {
                            var pw = GetWeightInstance();
                            w.nextWeight1 = pw;
                            unknownWeights.Add(h0, pw);
                        }
                        else
                        {
                            w.nextWeight1 = unknownWeights[h0];
                        }
                    }
                    else
                    {
                        w.nextWeight1 = weights[h0];
                    }


                    var h1 = hashCode(unknown + " " + succ_phrase);

                    if (!weights.ContainsKey(h1))
                    {
                        if (!unknownWeights.ContainsKey(h1))
                        {
                            var pw = GetWeightInstance();
                            w.nextWeight2 = pw;
                            unknownWeights.Add(h1, pw);
                        }
                        else
                        {
                            w.nextWeight2 = unknownWeights[h1];
                        }

                    }
                    else
                    {
                        w.nextWeight2 = weights[h1];
                    }
                }
                else
                {
                    w = unknownWeights[hash];
                }
            }
            else
            {
                w = weights[hash];
            }

            // Every call returns a new BiWeight that combines both unigram weights with the shared
            // pair weight w as delta.
            return new BiWeight(GetUnigram(prev_phrase), GetUnigram(succ_phrase), w);
        }

        internal Weight GetUnigram(string phrase)
        {
            var hash = hashCode(phrase);
            // Same lookup order as GetBigram (known, then pending, then a new placeholder), but
            // the new placeholder has no fallback.
            if (!weights.ContainsKey(hash))
            {
                if (!unknownWeights.ContainsKey(hash))
                {
                    var w = GetWeightInstance();
                    unknownWeights.Add(hash, w);
                    return w;
                }
                else
                {
                    return unknownWeights[hash];
                }
            
            }
            else
            {
                return weights[hash];

            }
        }

        private static long[] createLookupTable()
        {
            var byte_table = new long[256];
            long h = 0x544B2FBACAAF1684L;
            for (int i = 0; i < 256; i++)
            {
                // Each entry advances the shift-and-xor state 31 more times, giving a constant
                // table of 256 values.
                for (int j = 0; j < 31; j++)
                {
                    h = (h >> 7) ^ h;
                    h = (h << 11) ^ h;
                    h = (h >> 10) ^ h;
                }
                byte_table[i] = h;
            }
            return byte_table;
        }

        public static long hashCode(String cs)
        {
            long hash = HSTART;
            var hmult = HMULT;
            var ht = byteTable;
            int len = cs.Length;
            for (int i = 0; i < len; i++)
            {
                char ch = cs[i];
                // Each UTF-16 char feeds its low byte, then its high byte, and the 64-bit
                // multiplication wraps on overflow. Different strings can share a hash.
                hash = (hash * hmult) ^ ht[ch & 0xff];
                hash = (hash * hmult) ^ ht[(ch >> 8) & 0xff];
            }
            return hash;
        }



    }
}
