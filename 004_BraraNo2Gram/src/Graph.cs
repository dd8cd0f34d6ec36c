/*
 * Directed graph used as the base for LexiconGraph and SLMGraph. A subclass sets vertex_count and
 * then calls InitializeVertex, which creates vertices whose id equals their array index. AddEdge
 * links each edge into its source's outgoing list, its target's incoming list and the edges list,
 * and counts it.
 */
using System.Collections.Generic;
using System.Linq;

namespace BraraNo2Gram
{
    public class Graph
    {
        public class Vertex
        {
            /// <summary>
            /// Despite the names, from holds the edges entering this vertex and to holds the edges
            /// leaving it.
            /// </summary>
            public List<Edge> from;
            public List<Edge> to;
            public object data;
            public int id;
            public Vertex(int id)
            {
                from = new List<Edge>();
                to = new List<Edge>();
                data = null;
                this.id = id;
            }

            /// <summary>
            /// Uses the text of data, so data must be set before this is called.
            /// </summary>
            public override string ToString()
            {
                return data.ToString();
            }
        }

        public class Edge
        {
            public Vertex from;
            public Vertex to;
            public object data;

            public Edge(Vertex from, Vertex to)
            {
                this.from = from;
                this.to = to;
                data = null;
            }

        }

        protected Vertex[] vertex;
        protected int vertex_count = 0;
        protected int edge_count = 0;

        public int VertexCount
        {
            get
            {
                return vertex_count;
            }
        }

        public int EdgeCount
        {
            get
            {
                return edge_count;
            }
        }

        protected void InitializeVertex()
        {
            // The array size is set here from vertex_count, which must be assigned first.
            vertex = new Vertex[vertex_count];
            for (int i = 0; i < vertex_count; i++)
            {
                vertex[i] = new Vertex(i);
            }
        }

        protected virtual Edge AddEdge(Vertex from, Vertex to)
        {
            Edge e = new Edge(from, to);
            from.to.Add(e);
            to.from.Add(e);
            edge_count++;
            edges.AddLast(e);
            return e;
        }

        public List<Edge> adjEdge(int v)
        {
            return Vertexes[v].to;
        }

        /// <summary>
        /// Builds a new list of target indices on each call, whereas adjEdge returns the vertex's
        /// live outgoing list.
        /// </summary>
        public List<int> adj(int v)
        {
            List<int> lst = new List<int>();
            foreach (var e in (vertex[v]).to)
            {
                lst.Add(getIndex(e.to));
            }
            return lst;
        }

        /// <summary>
        /// Relies on id matching the vertex's position in the array, as InitializeVertex sets it.
        /// </summary>
        public int getIndex(Vertex i)
        {
            return i.id;
        }

        public Vertex[] Vertexes
        {
            get
            {
                return vertex;
            }
        }

        protected LinkedList<Edge> edges = new LinkedList<Edge>();

        public LinkedList<Edge> Edges
        {
            get
            {
                return edges;
            }
        }
    }
}
