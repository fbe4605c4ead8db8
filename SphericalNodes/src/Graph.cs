using System.Collections.Generic;

namespace Spherical.Nodes
{
    /// <summary>
    /// a node holding a value and its links to other nodes
    /// </summary>
    public class Node<T>
    {
        public Node(T value)
        {
            Value = value;
        }

        public T Value { get; }
        public List<Node<T>> Links { get; } = new List<Node<T>>();
    }

    /// <summary>
    /// a graph: the list of its nodes
    /// </summary>
    public class Graph<T> : List<Node<T>>
    {
    }
}
