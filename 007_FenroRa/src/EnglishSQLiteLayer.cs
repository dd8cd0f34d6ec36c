/*
 * Read-only word provider over table en. Both getters run each query from the commander against
 * the main connection, capped at 256 or 12 rows, and convert the rows to word structures. delete,
 * insert, isHas and update throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenroRa
{

    public class EnglishSQLiteLayer : IWordsProvider, IWordOperate
    {
        public EnglishSQLiteLayer()
        {
        }

        public void delete(WordStructure word)
        {
            throw new NotSupportedException();
        }

        public async Task<List<WordStructure>> getAllWords(SQLCommanderBase commander = null, Action<List<WordStructure>> action = null)
        {
            return await search(commander, 256);
        }

        public async Task<List<WordStructure>> getSomeWordsAsync(SQLCommanderBase commander)
        {
            return await search(commander, 12);
        }

        private static async Task<List<WordStructure>> search(SQLCommanderBase commander, int limit)
        {
            List<WordStructure> result = new List<WordStructure>();
            // Results are appended in command order, and the limit applies to each command
            // separately, so two commands at limit 12 can give up to 24 words.
            foreach (var command in commander.getCommandList())
            {
                var command2 = commander.generateSQLCommond(command, limit);
                var ss = BraraNoConnetionFactory.MainDataBase.Query<English>(command2);
                foreach (English c in ss)
                {
                    result.Add(c.ToWordStructure());
                }
            }
            return result;
        }

        public void insert(WordStructure word)
        {
            throw new NotSupportedException();
        }

        public Task<bool> isHas(WordStructure word)
        {
            throw new NotSupportedException();
        }

        public void update(WordStructure word)
        {
            throw new NotSupportedException();
        }
    }
}
