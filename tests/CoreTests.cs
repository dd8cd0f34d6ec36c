/*
 * Covers the core libraries without the UI: the content table, input statistics, key-layout
 * parsing, pinyin rules, the sentence path search and the lexicon cache. TempDataBase gives each
 * use a database path in a new temporary folder and, through AsMain, registers itself with
 * BraraNoConnetionFactory and ErrorReporter. Error reports go to its Errors list instead of a
 * file, so a test can assert that none were written. Run executes setup SQL on its own connection,
 * outside the code under test. PhraseGraph builds a small hand-made graph for AcyclicSP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BraraNo2Gram;
using FenroRa;
using Xunit;

namespace Tests
{
    /// <summary>A database file in a fresh temporary folder, as the platform's IDataBasePath gives it.</summary>
    public class TempDataBase : IDataBasePath, IErrorReportFile
    {
        /// <summary>
        /// Full path of the database file; the constructor creates only its folder, not the file.
        /// </summary>
        public readonly string Path;
        /// <summary>
        /// Receives every write to the error report; readToEnd joins the entries with newlines.
        /// </summary>
        public readonly List<string> Errors = new List<string>();

        public TempDataBase(string name = "test.db")
        {
            // The GUID in "N" format (32 hex digits, no hyphens) gives every instance its own
            // folder, so tests never share a database file.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ime-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Path = System.IO.Path.Combine(dir, name);
        }

        /// <summary>Runs statements with parameters on the file, outside the code under test.</summary>
        public TempDataBase Run(string sql, params object[] args)
        {
            // A connection opened and disposed per call; returning this lets setup chain
            // Run(...).Run(...).AsMain().
            using (var conn = new SQLite.SQLiteConnection(Path))
            {
                conn.Execute(sql, args);
            }
            return this;
        }

        /// <summary>Makes this file the main database and the error log, as the app's start does.</summary>
        public TempDataBase AsMain()
        {
            // Both singletons now point at this object until a later AsMain replaces it.
            BraraNoConnetionFactory.Init(this);
            ErrorReporter.Init(this);
            return this;
        }

        public string getPath() => Path;
        /// <summary>
        /// Returns the path without creating anything; the file appears when the first SQLite
        /// connection opens it.
        /// </summary>
        public string getPathAndCreateIfNoExist() => Path;
        public bool IsExist() => File.Exists(Path);
        public string readToEnd() => string.Join("\n", Errors);
        public void write(string content) => Errors.Add(content);
    }

    public class CoreTests
    {
        [Fact]
        public async Task ContentTableInsertsGroupsDeletesAndMovesToTop()
        {
            var db = new TempDataBase().AsMain();
            var layer = new ContentSQLiteLayer<CommonContent>();
            // "class=>word" files an entry under a class; a plain line lands in the 未分类 group. The
            // second "再见" must not add a row, since that group holds a single entry.
            layer.insert("问候=>你好");
            layer.insert("问候=>早上好");
            layer.insert("再见");
            layer.insert("再见");

            var groups = await layer.getContentsGroupByClass();
            var greetings = groups.Single(g => g.getClassName() == "问候");
            // Within a group the later insert comes first: 早上好 before 你好.
            Assert.Equal(new[] { "早上好", "你好" }, (await greetings.GetContents()).Select(w => w.getWord()));
            Assert.Single(await groups.Single(g => g.getClassName() == "未分类").GetContents());

            var all = await layer.getAllWords();
            var last = all.Last();
            // Raising the last entry's frequency above the first one's must bring it to the front
            // of getAllWords, whose words keep the "class=>" prefix.
            last.setFrequency(all[0].getFrequency() + 1);
            layer.update(last);
            Assert.Equal("问候=>你好", (await layer.getAllWords())[0].getWord());

            layer.delete("再见");
            Assert.DoesNotContain("再见", (await layer.getAllWords()).Select(w => w.getWord()));
            // None of the calls above may have written an error report.
            Assert.Empty(db.Errors);
        }

        [Fact]
        public async Task InputStatisticsAreReadBackPerMinute()
        {
            // Init with its own statistic.db, then clearing Instance makes the next access build a
            // new statistician on that file.
            InputStatistician.Init(new TempDataBase("statistic.db"));
            InputStatistician.Instance = null;
            var statistician = InputStatistician.Instance;
            // Two steps away from now in the direction Device.StatisticStep picks, so the minute
            // stays in today, the day read(0) returns.
            long minute = statistician.Time + 2 * Device.StatisticStep(statistician.Time);
            statistician.Time = minute;
            // Pretends five inputs were already counted in that minute.
            statistician.Number = 5;

            // Three inputs arrive: the pending 5 must be stored against the earlier minute and the
            // counter must restart at 3.
            statistician.statistic(3);

            List<InputStatisticData> day = null;
            // The write happens in the background, so this polls up to 50 times at 20 ms until
            // some minute reads non-zero.
            for (int i = 0; i < 50 && (day == null || day.All(d => d.Number == 0)); i++)
            {
                await Task.Delay(20);
                day = await statistician.read(0);
            }
            Assert.Equal(5, day.Single(d => d.Time == minute).Number);
            // 其余各分钟为 0（一分钟落在整点上时序列到它为止，所以不看它后面的那一分钟）
            Assert.All(day.Where(d => d.Time != minute), d => Assert.Equal(0, d.Number));
            Assert.Equal(3, statistician.Number);
            InputStatistician.Release();
        }

        [Fact]
        public void KeyLayoutTextBecomesAMatrixAndBack()
        {
            // Layout text: rows split by newline, keys by "、", "[]" an empty slot; four rows of
            // seven keys.
            string text = "w、z、u、i、v、c、s\nq、y、a、o、e、r、p\nj、f、g、h、d、k、l\n[]、t、x、b、n、m、[]";

            var factory = new CostumKeyFactory(text);
            var matrix = factory.KeyMatrix;

            // Indexes are [row][column] from 0, so matrix[1][1] is y and matrix[3][0] is the
            // leading empty slot, whose info is "".
            Assert.Equal(IKeyInfo.声母_主滑动触发为u_被声母滑动触发为h, matrix[1][1].getKeyType());
            Assert.Equal("", matrix[3][0].getKeyInfo());
            // KeyMatrixRight row 0 holds the last four keys of the first row.
            Assert.Equal(new[] { "i", "v", "c", "s" }, factory.KeyMatrixRight[0].Select(k => k.getKeyInfo()));
            // Round trip: the serialized matrix begins with the input text followed by a newline.
            Assert.StartsWith(text + "\n", CostumKeyFactory.MatrixToString(matrix));
            // Windows 换行的布局文件同样能读
            Assert.Equal("", new CostumKeyFactory(text.Replace("\n", "\r\n")).KeyMatrix[3][6].getKeyInfo());

            // Moving z into the second row and q into the first must trip the rule for z, c and s.
            var bad = Assert.Throws<KeyGenerateException>(() => new CostumKeyFactory(text.Replace("w、z", "w、q").Replace("q、y", "z、y")));
            Assert.Equal("不可将z、c、s键放置在第一行之下的位置", bad.Message);
        }

        [Fact]
        public void KeyLayoutRejectsBadShapesAndKeys()
        {
            string text = "w、z、u、i、v、c、s\nq、y、a、o、e、r、p\nj、f、g、h、d、k、l\n[]、t、x、b、n、m、[]";
            // Each malformed variant must fail with this exact message; row and column numbers in
            // the messages count from 1.
            Assert.Equal("第2行的键位数量过多。", Assert.Throws<KeyGenerateException>(() => CostumKeyFactory.StringToMatrix(text.Replace("、p", ""))).Message);
            Assert.Equal("第3行第2列键位与前面的键位重复。", Assert.Throws<KeyGenerateException>(() => CostumKeyFactory.StringToMatrix(text.Replace("j、f", "j、w"))).Message);
            Assert.Equal("第2行第1列键位值不为小写的英文字母。", Assert.Throws<KeyGenerateException>(() => CostumKeyFactory.StringToMatrix(text.Replace("q、y", "Q、y"))).Message);
            Assert.Equal("不可将声母放置在韵母区", Assert.Throws<KeyGenerateException>(() => CostumKeyFactory.StringToMatrix(text.Replace("、h、", "、a、").Replace("、a、o", "、h、o"))).Message);
            // Swaps r and d through a "_" placeholder, putting r in d's slot.
            Assert.Equal("i混合键仅可与r混合", Assert.Throws<KeyGenerateException>(() => CostumKeyFactory.StringToMatrix(text.Replace("r", "_").Replace("d", "r").Replace("_", "d"))).Message);
        }

        [Fact]
        public void PinyinRulesJoinOnlyRealSyllables()
        {
            Assert.True(PYInformation.isYunSuitSheng(PYInformation.zh, PYInformation.uang));
            Assert.False(PYInformation.isYunSuitSheng(PYInformation.j, PYInformation.ang));
            // A consonant with the empty final counts as a valid pairing.
            Assert.True(PYInformation.isYunSuitSheng(PYInformation.j, PYInformation.empty));
            Assert.True(PYInformation.isInDependenceYun(PYInformation.er.store));
            Assert.False(PYInformation.isInDependenceYun(PYInformation.i.store));
            // An exact final returns the shared static instance (Assert.Same); letters matching no
            // final give null.
            Assert.Same(PYInformation.iong, PYInformation.findMaybeYunMu("iong".ToCharArray()));
            Assert.Null(PYInformation.findMaybeYunMu("iog".ToCharArray()));
        }

        /// <summary>A graph whose vertex numbers are not in path order, as SLMGraph numbers phrases by length.</summary>
        private class PhraseGraph : Graph
        {
            public PhraseGraph(int count, params (int from, int to, double p)[] edges)
            {
                vertex_count = count;
                // Must run after vertex_count is set, because the edges below index vertex.
                InitializeVertex();
                foreach (var (from, to, p) in edges)
                {
                    // Each edge weight is set to the given probability p.
                    AddEdge(vertex[from], vertex[to]).data = new SLMGraph.EdgeData { weight = new Weight().setValue(p) };
                }
            }
        }

        [Fact]
        public void SentenceSearchTakesTheMostProbablePath()
        {
            // 0 (S) -> 2 甲乙 -> 1 丙 -> 4 (T) scores 0.45; 0 -> 2 -> 3 丁 -> 4 scores 0.05.
            var graph = new PhraseGraph(5, (0, 2, 0.5), (2, 1, 0.9), (2, 3, 0.1), (1, 4, 1), (3, 4, 1));

            // Searches from vertex 0 to 4; the returned edges end at 2 and 1, without the edge
            // into the target.
            var path = new AcyclicSP(graph, 0).pathTo(graph, 4);

            Assert.Equal(new[] { 2, 1 }, path.Select(e => e.to.id));

            // 单音节的字也随 clear 重新从库中读
            var db = new TempDataBase().Run("create table zi(str text, sheng text, yun text, fre integer, spe text)")
                .Run("insert into zi values ('甲', 'b', 'a', 1, 'b')").AsMain();
            // clear drops what the lexicon holds, so the next lookup reads the zi table.
            LexiconLib.Instance.clear();
            Assert.Equal(new[] { "甲" }, LexiconLib.Instance.getPhrases("b", "a"));
            // The row is changed through a separate connection; after another clear the lookup
            // must return the new character.
            db.Run("update zi set str = '乙'");
            LexiconLib.Instance.clear();
            Assert.Equal(new[] { "乙" }, LexiconLib.Instance.getPhrases("b", "a"));
        }
    }
}
