/*
 * Computes a reverse postorder of all vertices by recursive depth-first search, starting a new
 * search from each vertex not yet reached. For an acyclic graph this order is topological.
 */
using System.Collections.Generic;

namespace BraraNo2Gram
{
    public class DepthFirstOrder
    {
        bool[] marked;
        Stack<int> reversePost;        // 所有顶点按照逆后序排列

        public DepthFirstOrder(Graph G)
        {
            reversePost = new Stack<int>();
            marked = new bool[G.Vertexes.Length];
            for (int i = 0; i < G.Vertexes.Length; i++)
            {
                if (!marked[i])
                {
                    dfs(G, i);
                }
            }
        }

        public Stack<int> ReversePost
        {
            get
            {
                return reversePost;
            }
        }

        private void dfs(Graph g, int v)
        {
            marked[v] = true;
            foreach (var w in g.adj(v))
            {
                if (!marked[w])
                {
                    dfs(g, w);
                }
            }
            // A vertex is pushed only after all its successors, so enumerating the stack yields it
            // before them.
            reversePost.Push(v);
        }
    }
}
