using System.Collections.Generic;

namespace IXRARIX.Common
{
    /// <summary>
    /// A tree node: its data and the nodes under it (a tariff group and its tariffs).
    /// </summary>
    public class Node<T>
    {
        public Node(T data)
        {
            Data = data;
        }

        public T Data { get; }

        public List<Node<T>> Children { get; } = new List<Node<T>>();
    }
}
