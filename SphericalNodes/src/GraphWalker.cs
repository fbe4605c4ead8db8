using System;
using System.Collections.Generic;

namespace Spherical.Nodes
{
    /// <summary>
    /// walks the given graph and returns sets of nodes
    /// that are mutually connected or "clusters"
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class GraphWalker<T>
    {
        public GraphWalker(Graph<T> g)
        {
            graph = g;
            todo = new Dictionary<Node<T>, bool>(g.Count);
            foreach (Node<T> node in graph)
                todo.Add(node, true);
        }

        private Graph<T> graph;
        private Dictionary<Node<T>, bool> todo; // keys are nodes yet to walk, value not meaningful

        /// <summary>
        /// walks the given Graph and returns clusters
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IEnumerable<Node<T>>> GetClusters()
        {
            while (todo.Count > 0)
            {
                // grab any node in our "todo" list
                Node<T> n = null;
                foreach (Node<T> _n in todo.Keys)
                {
                    n = _n;
                    break;
                }

                yield return new List<Node<T>>(GetConnected(n));
            }
        }

        /// <summary>
        /// returns all nodes connected via the given node, recursively
        /// </summary>
        /// <returns></returns>
        private IEnumerable<Node<T>> GetConnected(Node<T> node)
        {
            if (!todo.ContainsKey(node))
                yield break;

            // CAVEAT: modifying a dictionary while enumerating it is
            // not recommended, but ok, since we are not enumerating
            // the TODO dictionary, just making sure it's consistent
            // from run to run
            yield return node;
            // This runs only when the caller asks for the next item after this node. It comes
            // before following the links, so a cycle back to this node stops at the check above.
            todo.Remove(node);

            // Recursion depth grows with the length of the link chain.
            foreach (Node<T> connected in node.Links)
                foreach (Node<T> c in GetConnected(connected))
                    yield return c;
        }
    }
}
