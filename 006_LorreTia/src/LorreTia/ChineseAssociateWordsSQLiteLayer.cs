/*
 * Runs association queries against every database in BraraNoConnetionFactory.Factorys. Each
 * statement from the commander is built with a row limit, bound to its own suffix parameters, and
 * each returned row is turned into a word structure. The two public methods differ only in the
 * limit they pass.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using FenroRa;

namespace LorreTia
{
    /// <summary>
    /// 联想词：按AssociateSQLCommander的语句在各词库中查询，结果为不可删除、置顶的AssociateStructure
    /// </summary>
    public class ChineseAssociateWordsSQLiteLayer
    {
        public async Task<List<WordStructure>> getSomeWordsAsync(SQLCommanderBase commander)
        {
            return search(commander as AssociateSQLCommander, 12);
        }

        public async Task<List<WordStructure>> getAllWords(SQLCommanderBase commander)
        {
            return search(commander as AssociateSQLCommander, 256);
        }

        private static List<WordStructure> search(AssociateSQLCommander commander, int limit)
        {
            var result = new List<WordStructure>();
            var commands = commander.getCommandList();
            for (var i = 0; i < commands.Count; i++)
            {
                // The command is built once per statement and then run on every database.
                var command = commander.generateSQLCommond(commands[i], limit);
                foreach (var factory in BraraNoConnetionFactory.Factorys)
                {
                    foreach (var ci in factory.Query<AssociateCi>(command, commander.getParameters(i)))
                    {
                        // Rows are appended in statement order (longest suffix first), then in
                        // database order; no duplicates are removed here.
                        result.Add(ci.ToWordStructure());
                    }
                }
            }
            return result;
        }
    }
}
