/*
 * Singly linked list node holding a value and a settable Next link; the parameterless constructor
 * leaves Data at its default.
 */
using System.Diagnostics;

namespace Moonlit.Algorithm;

[DebuggerDisplay("{Data}")]
public class LinkNode<T>
{
    public LinkNode(T data)
    {
        Data = data;
    }

    public LinkNode()
    {
    }

    public T Data { get; set; }
    public LinkNode<T> Next { get; set; }
}
