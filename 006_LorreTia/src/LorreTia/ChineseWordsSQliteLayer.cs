/*
 * Collects candidate words for a query from SQLite tables: single characters from the zi table in
 * the main database, and multi-character words from the ci table of every connection factory. It
 * can also add a sentence from a two-gram model among them. Each instance carries a task ID taken
 * from the shared ParameterPool.TaskId counter, and every new or pooled instance bumps that
 * counter, so searches still running on older instances see the mismatch and stop or return null.
 * Writes go two ways: update and insert add to static queues that checkTransaction later flushes
 * in one transaction, while delete runs at once.
 */
using BraraNo2Gram;
using FenroRa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace LorreTia {
    public class ChineseWordsSQliteLayer : BiHuaFilterList<WordStructure>, IWordsProvider, IWordOperate, ISHTaskIDHolder

	{

        private int taskID;
        /// <summary>
        /// Attribute value marking a generated sentence; update ignores words carrying it, so such
        /// sentences never reach the queues.
        /// </summary>
        private const int SENTENCE = 4;
        /// <summary>
        /// Takes an instance from the pool and clears its filters, words and seen-set. The
        /// increment gives it a fresh task ID and makes every earlier instance's ID stale, which
        /// cancels their pending searches.
        /// </summary>
        public static ChineseWordsSQliteLayer Instance
        {
            get
            {
                var instance = instances.obtain();
                instance.setFirstZiFilter(null);
                instance.setLastZiFilter(null);
                instance.Clear();
                instance.noRepeatSet.Clear();
                instance.taskID = System.Threading.Interlocked.Increment(ref ParameterPool.TaskId);
                return instance;
            }
        }
        private const int ALLOW = 1250;
        public ChineseWordsSQliteLayer() : this(8)
        {

        }
        TaskFactory factory = SHTaskFactory.Factory;
        /// <summary>
        /// Every construction also advances the shared task counter, so searches on older instances
        /// become stale here too.
        /// </summary>
        public ChineseWordsSQliteLayer(int capacity) : base(capacity)
        {
            taskID = System.Threading.Interlocked.Increment(ref ParameterPool.TaskId);
        }
        /// <summary>
        /// Runs queued updates before queued inserts inside one transaction and empties each queue
        /// after writing it; with both queues empty no transaction is opened.
        /// </summary>
        public void checkTransaction()
        {
            try
            {
                if (waitToUpdata.Count == 0 && waitToInsert.Count == 0)
                    return;
                BraraNoConnetionFactory.BeginTransaction();
                foreach (var item in waitToUpdata)
                    updateWordImmediately(item);
                waitToUpdata.Clear();
                foreach (var item in waitToInsert)
                    insertWordImmediately(item);
                waitToInsert.Clear();
                BraraNoConnetionFactory.Commit();
            }
            catch (Exception e)
            {
                // The word that failed is dropped with the rest of the queues, and the transaction
                // is ended, so later writes are not left inside it.
                waitToUpdata.Clear();
                waitToInsert.Clear();
                BraraNoConnetionFactory.Commit();
                ErrorReporter.Report(e);
            }
        }
        private static void DEBUG(object content)
        {
        }
        public async Task<List<WordStructure>> getAllWords(SQLCommanderBase icommander, Action<List<WordStructure>> action)
        {
            var commander = icommander as SQLCommander;
            var funcs = commander.getBuildCommandList();
            bool isAdd = false;

            // A filter narrows the results, so each command asks for up to 1024 rows instead of
            // 200.
            int sql_limit = isHasFilter() ? 1024 : 200;
            foreach (var func in funcs)
            {
                var command = commander.generateSQLCommond(func, sql_limit);
                // Character commands go only to the main database; word commands run against each
                // connection factory in turn.
                if (command != null)
                    if (SQLCommander.isForZiCommand(func))
                        Query<Zi>(BraraNoConnetionFactory.MainDataBase, command);
                    else foreach (var factory in BraraNoConnetionFactory.Factorys)
                            Query<Ci>(factory, command);


            }
            // isAdd stays false, so the sentence step always runs here, and addSentence returns
            // early when a filter is set.
            if (!isAdd)
                addSentence(commander);
            return this;
        }
        /// <summary>
        /// Builds the sentence first, then fetches the word rows, then inserts the sentence,
        /// comparing the task ID with the shared counter between stages so a superseded search
        /// stops early. Null means a newer instance has been taken. After an exception is reported,
        /// the partly filled list is still returned if the task is current.
        /// </summary>
        async public Task<List<WordStructure>> getSomeWordsAsync(SQLCommanderBase icommander)
        {
            {
                var me = this;
                try
                {
                    if (me.taskID != ParameterPool.TaskId)
                        return null;

                    {
                        var commander = icommander as SQLCommander;

                        {

                            string sentence = me.getSentence(commander);


                            if (me.taskID != ParameterPool.TaskId)
                                return null;
                            me.getWords(commander);


                            if (me.taskID != ParameterPool.TaskId)
                                return null;
                            me.addSentence(sentence);
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorReporter.Report(e);
                }
                if (me.taskID != ParameterPool.TaskId)
                {

                    DEBUG("Task skip!!!! id :" + me.taskID + " != ParameterPool.TaskId: " + ParameterPool.TaskId);
                    return null;
                }
                return this;
            }
        }
        private void getWords(SQLCommander commander)
        {
            try
            {
                if (taskID != ParameterPool.TaskId)
                    return;

                var funcs = commander.getBuildCommandList();
                // The row limit is 10 without a filter and 1024 with one, and in both cases the
                // loops stop once a query leaves the list at 10 or more entries.
                int sql_limit = isHasFilter() ? 1024 : 10;
                foreach (var func in funcs)
                {
                    var command = commander.generateSQLCommond(func, sql_limit);
                    if (command != null)
                    {

                        DEBUG(command);
                        if (SQLCommander.isForZiCommand(func))
                        {
                            Query<Zi>(BraraNoConnetionFactory.MainDataBase, command);
                            // A stale task ends the command loop after a character query; inside
                            // the per-factory loop the method returns instead.
                            if (taskID != ParameterPool.TaskId)
                                break;
                        }
                        else
                            foreach (var factory in BraraNoConnetionFactory.Factorys)
                            {
                                Query<Ci>(factory, command);
                                if (taskID != ParameterPool.TaskId)
                                    return;
                                if (Count >= 10)
                                    return;
                            }

                        if ((Count >= 10))
                            break;

                    }
                }
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
                // The rethrow sends the error to getSomeWordsAsync, whose handler reports it again
                // and skips adding the sentence.
                throw e;
            }

        }
        private string getSentence(SQLCommander commander)
        {
            // The query's sheng and yun info, turned into strings, seed a two-gram model, which is
            // asked for a sentence under this instance's task ID.
            QueryInfoStructure info = commander.Info.generateToNewByIndex();
            string sheng = info.getShengInfo().ToString();
            string yun = info.getYunInfo().ToString();
            BraraNo2GramModel model = new BraraNo2GramModel(sheng, yun);
            var s = model.getSentence(taskID);
            return s;
        }

        private void addSentence(SQLCommander commander)
        {
            if (isHasFilter())
                return;

            string sentence = getSentence(commander);
            addSentence(sentence);
        }
        private void addSentence(string sentence)
        {
            try
            {
                // When a converter instance is available, the sentence is converted before it is
                // compared with existing words.
                var convert = ChineseConverter.getInstance();
                if (convert != null)
                    sentence = convert.convert(sentence);
                if (isHasFilter())
                    return;
                // A sentence is added only if it has two or more characters, some words were
                // already found, and no word shows the same text.
                if (
                    sentence != null && sentence.Length > 1
                    && Count > 0
                    && !this.Exists(obj => obj.getShowWord().Equals(sentence)))
                {
                    // A sentence as long as the first candidate goes second, otherwise first; with
                    // a 2-character first word, a 2-character sentence lands at index 1 and a
                    // 4-character one at index 0.
                    int index = this[0].getShowWord().Length == sentence.Length ? 1 : 0;
                    var word = new WordStructure
                    {
                        Word = sentence
                    };
                    word.setAttr(SENTENCE);
                    this.Insert(index, word);

                }
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }
        #region -IWordOperate
        /// <summary>
        /// Static, so writes queued by every instance share one pair of queues until
        /// checkTransaction drains them.
        /// </summary>
        private static List<WordStructure> waitToUpdata = new List<WordStructure>();
        private static List<WordStructure> waitToInsert = new List<WordStructure>();
        public void update(WordStructure word)
        {
            if (word.getAttr() == SENTENCE)
                return;
            waitToUpdata.Add(word.clone());
        }
        public void updateWordImmediately(WordStructure word)
        {
            IBaseWordInfomation info;
            string tableName;
            drawInfo(word, out tableName, out info);

            try
            {
                DEBUG(info);
                // The row is matched on sheng, yun and str; text values pass through escape while
                // the frequency is written unquoted as a number.
                BraraNoConnetionFactory.MainDataBase.Execute
                    (string.Format("update {0} set spe = \"{1}\",fre = {2} where (sheng = \"{3}\" and yun = \"{4}\"  and str =\"{5}\")",
                    tableName, escape(info.Special), info.Frequency, escape(info.Sheng), escape(info.Yun), escape(info.Str)));

            }
            catch (Exception e)
            {
                DEBUG(info);
                ErrorReporter.Report(e);
            }
        }
        /// <summary>
        /// One-character words become a Zi row for the zi table, and longer ones become a Ci row
        /// for the ci table.
        /// </summary>
        private void drawInfo(WordStructure word, out string tableName, out IBaseWordInfomation temp)
        {
            if (word.getWord().Length == 1)
            {
                temp = (IBaseWordInfomation)new Zi().fromWordStructure(word);
                tableName = "zi";
            }
            else
            {
                temp = (IBaseWordInfomation)new Ci().fromWordStructure(word);
                tableName = "ci";
            }
        }
        public void delete(WordStructure word)
        {
            try
            {
                // Single characters are never deleted; only ci rows matching sheng, yun, word and
                // attr are removed, right away rather than through the queues.
                if (word.getWord().Length == 1)
                    return;
                BraraNoConnetionFactory.MainDataBase.Execute
                    (string.Format("delete from ci where sheng =\"{0}\" and yun =\"{1}\" and str =\"{2}\" and attr = {3}",
                    escape(word.getShengmu()), escape(word.getYunmu()), escape(word.getWord()), word.getAttr()));
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }
        public void insert(WordStructure word)
        {
            waitToInsert.Add(word.clone());
        }
        /// <summary>
        /// It has no handler of its own, so a failure propagates to checkTransaction, whose catch
        /// drops both queues.
        /// </summary>
        void insertWordImmediately(WordStructure word)
        {
            IBaseWordInfomation info;
            string tableName;
            drawInfo(word, out tableName, out info);

            BraraNoConnetionFactory.MainDataBase.Insert(info);
        }
        #endregion
        /// <summary>
        /// Doubles each double quote so a value fits inside a double-quoted SQL literal, e.g. say
        /// "hi" becomes say ""hi""; null stays null.
        /// </summary>
        private static string escape(object value)
        {
            return value == null ? null : value.ToString().Replace("\"", "\"\"");
        }
        private void Query<T>(BraraNoConnetion conn, string sql) where T : IWordStructureExchangeble, new()
        {
            try
            {
                foreach (var i in conn.Query<T>(sql))
                {
                    // Adding stops once the list exceeds 200 entries, so this path never grows it
                    // past 201.
                    if (Count > 200)
                        return;
                    var w = i.ToWordStructure();
                    // A word that add rejects leads to a WordStructure.Recycle call.
                    if (!this.add(w))
                        WordStructure.Recycle();

                }
            }
            catch (Exception e)
            {
                // Query errors are reported and swallowed, so the caller goes on with the next
                // command or factory.
                ErrorReporter.Report(e);
            }
        }

        /// <summary>
        /// Rejects a word whose getWord text is already in the list, whatever its sheng or yun,
        /// before calling the base add.
        /// </summary>
        public override bool add(WordStructure e)
        {
            if (this.Exists(i => i.getWord().Equals(e.getWord())))
                return false;
            return base.add(e);
        }

        /// <summary>
        /// Looks only in the ci table of the main database, matching show word, sheng and yun; the
        /// result is true when a row is found.
        /// </summary>
        public async Task<bool> isHas(WordStructure word)
        {

            var temp = await BraraNoConnetionFactory.MainDataBase.FindWithQuery<Ci>
                ((string.Format("select * from ci where str =\"{0}\" and sheng =\"{1}\" and yun =\"{2}\"",
                escape(word.getShowWord()), escape(word.getShengmu()), escape(word.getYunmu()))));
            return temp != null;
        }
        /// <summary>
        /// Pool created with capacity 8 and read by the Instance property.
        /// </summary>
        private static ObjectBuffer<ChineseWordsSQliteLayer> instances = new ObjectBuffer<ChineseWordsSQliteLayer>(8);

        /// <summary>
        /// Emptied each time Instance hands this object out.
        /// </summary>
        Set<string> noRepeatSet = new Set<string>();

        public int getTaskID() {return taskID;}
        
    }
}
