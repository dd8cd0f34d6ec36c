/*
 * Turns a sheng string and a yun string into a sentence. It builds the candidate-phrase
 * LexiconGraph, scores it as an SLMGraph, resolves pending probabilities with deal, and takes the
 * cheapest path from the start vertex to the end vertex.
 */
using FenroRa;
using System;
using System.Linq;
using System.Text;

namespace BraraNo2Gram
{
    public class BraraNo2GramModel
    {
        private String sheng;
        private String yun;

        private String sentence;

        private static readonly object modelObject = new object();
        public BraraNo2GramModel(String sheng, String yun)
        {
            this.sheng = sheng;
            this.yun = yun;
        }

        public string getSentence(int id)
        {
            return Sentence(id);
        }

        private String Sentence(int id)
        {
            
            // The result is cached once built. If id does not equal ParameterPool.TaskId, no path
            // is computed, sentence stays null, and the next call rebuilds both graphs.
            if (sentence == null)
            {
                LexiconGraph lexiconGraph = new LexiconGraph(sheng, yun);
                lexiconGraph.getPhrases();
                SLMGraph slmGraph = new SLMGraph(lexiconGraph);

                slmGraph.deal();

                if (id == ParameterPool.TaskId)
                {

                    // Vertex 0 is the (S) start and the last vertex is the (T) end; pathTo leaves
                    // out the edge into (T), so only phrase text is appended.
                    var shortPath = new AcyclicSP(slmGraph, 0);
                    var sentenceIds = shortPath.pathTo(slmGraph, slmGraph.VertexCount - 1);
                    StringBuilder stringBuilder = new StringBuilder();
                    foreach (var edge in sentenceIds)
                    {
                        stringBuilder.Append((edge.to as Graph.Vertex).ToString());
                    }
                    sentence = stringBuilder.ToString();
                }

            }
            return sentence;
        }
    }
}
