/*
 * Generic store for one content table, whose name is taken from a fresh T. Reads gather rows from
 * every registered connection, and deletes run on every connection through
 * BraraNoConnetionFactory.Execute. Inserts, existence checks and frequency updates go to the main
 * connection only. getContentsGroupByClass treats text of the form "class=>content" as categorised
 * content and groups the words by that prefix.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace FenroRa
{
    public class ContentSQLiteLayer<T> : ISQLLayer, IWordsProvider, IWordOperate, IContentOperate where T : IWordStructureExchangeble, IContentInfomarion, new()
    {
        private string tableName;

        public ContentSQLiteLayer()
        {
            tableName = new T().TableName;
        }

        public async Task<System.Collections.Generic.List<IContentWithClass>> getContentsGroupByClass()
        {
            var tt = (await getAllWords()).GroupBy(i =>
            {
                // The key is the text before the first "=>", or 未分类 when there is none; for
                // example, "work=>hi" has key work, and "hi" has key 未分类.
                string[] temp = System.Text.RegularExpressions.Regex.Split(i.Word, "=>");
                if (temp.Length == 1)
                    return "未分类";
                return temp[0];
            });
            System.Collections.Generic.List<IContentWithClass> li = new System.Collections.Generic.List<IContentWithClass>();
            // GroupBy reads every key as soon as this loop starts, so rewriting the words below
            // does not change the grouping.
            foreach (IGrouping<string, WordStructure> temp in tt)
            {
                foreach (WordStructure s in temp)
                {
                    // Rejoins the parts after the first "=>" with "=>" between them, so
                    // "a=>b=>c" becomes "b=>c".
                    string[] sb = System.Text.RegularExpressions.Regex.Split(s.Word, "=>");
                    // Words without "=>" keep their text unchanged.
                    if (sb.Length > 1)
                    {
                        System.Text.StringBuilder build = new System.Text.StringBuilder();
                        for (int i = 1; i < sb.Length; i++)
                        {
                            if (i > 1) build.Append("=>");
                            build.Append(sb[i]);
                        }
                        s.setWord(build.ToString());
                    }

                }
                li.Add(new ContentWithClassImp(temp.Key, temp.ToList()));
            }
            return li;
        }

        public void delete(string text)
        {
            // Removes rows with this exact text from every connection; a failing connection does
            // not stop the others.
            BraraNoConnetionFactory.Execute((i) => { i.Execute(string.Format("delete from {0} where string = \"{1}\"", tableName, SQLCommanderBase.escapeString(text))); });
        }

        public void delete(WordStructure word)
        {
            ContentStructure temp = word as ContentStructure;
            BraraNoConnetionFactory.Execute((i) => { i.Execute(string.Format("delete from {0} where id = {1}", tableName, temp.Id)); });
        }

        public async Task<System.Collections.Generic.List<WordStructure>> getAllWords(SQLCommanderBase commander = null, Action<System.Collections.Generic.List<WordStructure>> action = null)
        {
            System.Collections.Generic.List<WordStructure> words = new System.Collections.Generic.List<WordStructure>();
            // Walks the connections from last to first, so rows from later connections come ahead
            // of the main connection's rows. Within each connection, rows are ordered by fre,
            // highest first. A failing connection is reported and skipped.
            for (int i = BraraNoConnetionFactory.Factorys.Count - 1; i >= 0; i--)
            {
                try
                {
                    var ss = BraraNoConnetionFactory.Factorys[i].Query<T>($"select * from {tableName} order by fre desc;");
                    foreach (T s in ss)
                    {
                        words.Add(s.ToWordStructure());
                    }
                }
                catch (Exception e)
                {
                    ErrorReporter.Report(e);
                }
            }
            return words;
        }

        public async Task<System.Collections.Generic.List<WordStructure>> getSomeWordsAsync(SQLCommanderBase commander)
        {
            return await getAllWords();
        }

        /// <summary>
        /// Adds content only if the main connection has no row with the same string. Because the
        /// method is async void, callers cannot await it, and its errors only reach ErrorReporter.
        /// </summary>
        public async void insert(string content)
        {
            try
            {
                T temp = new T();
                temp.Str = content;
                var ss = await isHas(temp.ToWordStructure());
                if (!ss)
                {
                    temp.Str = content;
                    // A new row takes the next id and a frequency one above the current highest,
                    // so sorting by fre desc puts it first; for example, max id 7 and max fre 30
                    // give id 8 and fre 31.
                    temp.Id = BraraNoConnetionFactory.MainDataBase.FindInt($"select max(id) from {tableName};") + 1;
                    temp.Fre = BraraNoConnetionFactory.MainDataBase.FindInt($"select max(fre) from {tableName} ;") + 1;
                    insert(temp);
                }
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }

        }

        private void insert(T word)
        {
            // The columns are listed explicitly as id, string, fre; only the string is quoted and
            // escaped.
            BraraNoConnetionFactory.MainDataBase.Execute($"insert into {word.TableName}(id,string,fre)values({word.Id.ToString()},\"{SQLCommanderBase.escapeString(word.Str)}\",{word.Fre.ToString()})");
        }

        public void insert(WordStructure word)
        {
            try
            {
                T temp = new T();
                temp = (T)temp.fromWordStructure(word);
                insert(temp);

            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        public async Task<bool> isHas(WordStructure word)
        {
            // Checks the main connection only, and matches the exact string.
            return (await BraraNoConnetionFactory.MainDataBase.FindWithQuery<T>($"select * from {tableName} where string = \"{SQLCommanderBase.escapeString(word.getWord())}\" limit 1;")) != null;
        }

        public void update(WordStructure word)
        {
            try
            {
                ContentStructure temp = word as ContentStructure;
                // Changes only fre, and finds the row by id on the main connection.
                BraraNoConnetionFactory.MainDataBase.Execute($"update {tableName} set fre = {temp.getFrequency()} where id = {temp.Id}");
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }
    }
}
