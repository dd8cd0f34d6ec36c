/*
 * Turns a LexiconGraph into a word lattice for AcyclicSP. Each lexicon edge (one candidate phrase)
 * becomes a vertex with the same id; vertex 0 is the (S) start and the last vertex is the (T) end.
 * Edges join the start to phrases at position 0, phrases ending at the last position to the end,
 * and each phrase ending at a position to each phrase starting there, weighted by ProbabilityLib.
 * Call deal after construction and before any weight is read, because BiWeight caches its value on
 * first read.
 */
using FenroRa;
using System;
using System.Linq;

namespace BraraNo2Gram
{
    public class SLMGraph : Graph
    {
        /// <summary>
        /// Each graph creates its own ProbabilityLib, so its pending placeholders belong to this
        /// graph alone.
        /// </summary>
        ProbabilityLib probabilityLib = new ProbabilityLib();

        public class EdgeData
        {
            public Weight weight;
        }
        class VertexData
        {
            public string phrase;

            public override string ToString()
            {
                return this.phrase;
            }
        }
        public SLMGraph(LexiconGraph lexicon_graph)
        {
            // Any exception is reported and leaves a partly built graph instead of failing.
            try
            {
                // Lexicon edge ids run from 1 to EdgeCount, which leaves ids 0 and EdgeCount + 1
                // free for (S) and (T).
                vertex_count = lexicon_graph.EdgeCount + 2;
                InitializeVertex();
                for (int i = 0; i < vertex_count; i++)
                {
                    vertex[i].data = new VertexData();
                }

                foreach (var edge in lexicon_graph.Edges)
                {
                    var vertexId = (edge.data as LexiconGraph.EdgeData).id;
                    (vertex[vertexId].data as VertexData).phrase = (edge.data as LexiconGraph.EdgeData).phrase;
                }
                (vertex[0].data as VertexData).phrase = "(S)";
                (vertex[vertex_count - 1].data as VertexData).phrase = "(T)";


                foreach (var edge in lexicon_graph.Vertexes[0].to)
                {
                    var vertId = (edge.data as LexiconGraph.EdgeData).id;

                    AddEdge(0, vertId, GetUnigram((edge.data as LexiconGraph.EdgeData).phrase));
                }
                foreach (var edge in lexicon_graph.Vertexes[lexicon_graph.VertexCount - 1].from)
                {
                    var vertId = (edge.data as LexiconGraph.EdgeData).id;
                    // Weight 1 has log 0, so reaching (T) adds no cost.
                    AddEdge(vertId, vertex_count - 1, new Weight().setValue(1));
                }

                // Example: with phrases a over 0-1 (id 1), b over 1-2 (id 2) and c over 0-2 (id
                // 3), the edges are S→a, S→c, b→T, c→T and a→b, giving the paths S-a-b-T and
                // S-c-T. Positions only move forward, so the graph is acyclic.
                for (int i = 0; i < lexicon_graph.VertexCount; i++)
                {
                    foreach (var edge in lexicon_graph.Vertexes[i].from)
                    {
                        var vertId = (edge.data as LexiconGraph.EdgeData).id;
                        var phrase = (edge.data as LexiconGraph.EdgeData).phrase;
                        foreach (var edge2 in lexicon_graph.Vertexes[i].to)
                        {
                            var toId = (edge2.data as LexiconGraph.EdgeData).id;
                            var toPhrase = (edge2.data as LexiconGraph.EdgeData).phrase;
                            AddEdge(vertId, toId, GetBigram(phrase, toPhrase));
                        }
                    }
                }
            }
            catch(Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        public void deal()
        {
            probabilityLib.dealUnknownWeights();
        }

        private Weight GetBigram(string prev_phrase, string succ_phrase)
        {
            return probabilityLib.GetBigram(prev_phrase, succ_phrase);
        }

        private Weight GetUnigram(string phrase)
        {
            return probabilityLib.GetUnigram(phrase);
        }


        /// <summary>
        /// Adds a weighted edge between two vertex indices; this overload sits beside the base
        /// AddEdge rather than replacing it.
        /// </summary>
        protected Edge AddEdge(int from, int to, Weight weight)
        {
            Edge edge = base.AddEdge(vertex[from], vertex[to]);
            edge.data = new EdgeData();
            (edge.data as EdgeData).weight = weight;
            return edge;
        }
    }
}
