/*
 * Finds the most probable phrase sequence by computing shortest paths from one source over a
 * directed acyclic graph. The edge costs come from SLMGraph edge weights. The constructor sets
 * every distance to infinity except the source's, then relaxes the vertices in the reverse
 * postorder that DepthFirstOrder gives. Afterwards, pathTo walks edgeTo back from a target.
 */
using System.Collections.Generic;
using System.Linq;

namespace BraraNo2Gram
{
    public class AcyclicSP
    {
        Graph.Edge[] edgeTo; // 从起点到达改顶点的最后一条边
        double[] distTo; // distTo[v]：从起点到达该顶点的路径权重

        public AcyclicSP(Graph g, int s)
        {
            edgeTo = new Graph.Edge[g.Vertexes.Length];
            distTo = new double[g.Vertexes.Length];
            for (int i = 0; i < g.Vertexes.Length; i++)
            {
                distTo[i] = double.PositiveInfinity;
            }
            distTo[s] = 0.0;
            // Each vertex is relaxed once, in topological order, so every edge into a vertex is
            // relaxed before the edges leaving it.
            foreach (int v in new DepthFirstOrder(g).ReversePost)
            {
                relax(g, v);
            }
        }

        // 松弛顶点v
        private void relax(Graph g, int v)
        {
            foreach (var e in g.adjEdge(v))
            {
                int w = g.getIndex(e.to);


                double weight =  (e.data as SLMGraph.EdgeData).weight.value();
                // Edge weights are natural logs of probabilities, so subtracting them adds up
                // negative logs, and the smallest distance marks the largest product of
                // probabilities. Unreached vertices stay at infinity, because infinity minus a
                // finite weight is still infinity.
                double weight_dis =  distTo[v] - weight;
                if (distTo[w] > weight_dis)
                {
                    distTo[w] = weight_dis;
                    edgeTo[w] = e;
                }
            }
        }

        // 返回s到顶点v的路径
        public Stack<Graph.Edge> pathTo(Graph g, int v)
        {
            Stack<Graph.Edge> path = new Stack<Graph.Edge>();
            bool isFirst = false;
            // Walks edgeTo back to the source, whose edgeTo is null; an unreached v yields an
            // empty stack. The first edge met, the one entering v, is skipped. Because edges are
            // pushed, enumerating the stack runs from the source side forward.
            for (var e = edgeTo[v]; e != null; e = edgeTo[g.getIndex(e.from)])
            {
                if (isFirst)
                {
                    path.Push(e);
                }
                isFirst = true;
            }
            return path;
        }
    }
}
