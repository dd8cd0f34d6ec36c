/*
 * Builds a lattice of candidate phrases. Vertices 0 to sheng.Length mark positions between
 * syllables, and each edge j→j+i carries one phrase from LexiconLib covering syllables j to j+i−1.
 */
using System;

namespace BraraNo2Gram
{
    public class LexiconGraph : Graph
    {
        string sheng;
        string yun;

        public LexiconGraph()
        {

        }
        public LexiconGraph(String sheng, String yun)
        {
            vertex_count = sheng.Length + 1;
            InitializeVertex();
            this.sheng = sheng;
            this.yun = yun;
        }

        public class EdgeData
        {
            public int id;
            public string phrase;
        }

        internal void getPhrases()
        {
            // Phrase lengths run from 1 to 4; for example, a 3-syllable input adds spans 0-1, 1-2,
            // 2-3, 0-2, 1-3 and 0-3. yun must be at least as long as sheng.
            for (int i = 1; i < 5; i++)
            {
                for (int j = 0; j + i <= sheng.Length; j++)
                {
                    foreach (var str in LexiconLib.Instance.getPhrases(sheng.Substring(j, i), yun.Substring(j, i)))
                    {
                        var edge = AddEdge(vertex[j], vertex[i + j]);
                        EdgeData edgeData = new EdgeData();
                        edgeData.phrase = str;
                        // AddEdge has already incremented edge_count, so ids run from 1 to
                        // EdgeCount and match SLMGraph's phrase vertex ids.
                        edgeData.id = edge_count;
                        edge.data = edgeData;
                    }
                    
                }
            }
        }
    }
}
