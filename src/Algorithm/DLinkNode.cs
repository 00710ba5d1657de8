/*
 * Doubly linked list node with Next and Prev links, plus extension methods that unlink a node,
 * insert a node after another, and search forward. Each helper rewrites the links on both sides
 * together, so Next and Prev stay mirror images of each other.
 */
using System;
using System.Diagnostics;

namespace Moonlit.Algorithm;

[DebuggerDisplay("{Data}")]
public class DLinkNode<T>
{
    public DLinkNode(T data)
    {
        Data = data;
    }

    public DLinkNode()
    {
    }

    public T Data { get; set; }
    public DLinkNode<T> Next { get; set; }
    public DLinkNode<T> Prev { get; set; }
}

public static class DLinkNodeUtility
{
    /// <summary>
    /// Unlinks the node by joining its neighbours. A node with no Prev, such as a list head, is
    /// left in place and false is returned. Otherwise its own links are cleared so it no longer
    /// points into the list.
    /// </summary>
    public static bool Delete<T>(this DLinkNode<T> node)
    {
        if (node.Prev != null)
        {
            node.Prev.Next = node.Next;
            if (node.Next != null)
            {
                node.Next.Prev = node.Prev;
            }

            node.Prev = null;
            node.Next = null;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Inserts newNode directly after node: for A&lt;-&gt;B, A.Append(X) gives
    /// A&lt;-&gt;X&lt;-&gt;B. The links newNode already had are overwritten without detaching it
    /// from where it was.
    /// </summary>
    public static void Append<T>(this DLinkNode<T> node, DLinkNode<T> newNode)
    {
        if (node.Next != null)
        {
            node.Next.Prev = newNode;
        }

        newNode.Next = node.Next;

        newNode.Prev = node;

        node.Next = newNode;
    }

    /// <summary>
    /// Searches from node.Next onward, so the starting node itself is never tested. A null start
    /// returns false and leaves findNode null.
    /// </summary>
    public static bool TryFind<T>(this DLinkNode<T> node, Func<T, bool> finder, out DLinkNode<T> findNode)
    {
        findNode = null;
        node = node?.Next;
        while (node != null)
        {
            if (finder(node.Data))
            {
                findNode = node;

                return true;
            }

            node = node?.Next;
        }

        return false;
    }
}
