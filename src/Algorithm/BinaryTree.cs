/*
 * Defines a generic binary tree node with settable data and child links, plus extension methods
 * that pass every node reachable from a root to a callback. Each walk uses an explicit stack or
 * queue instead of recursion, so a deep tree does not deepen the call stack. The pre-order walk
 * pops a node, visits it, and then pushes right before left. The in-order and post-order walks
 * keep a per-node step counter in a private snapshot class on the stack. The breadth-first walk
 * uses a FIFO queue.
 */
using System;
using System.Collections.Generic;

namespace Moonlit.Algorithm;

/// <summary>
/// The links can be reassigned freely, and the walks follow them as they stand, so a node linked
/// from two parents is visited twice.
/// </summary>
public class BinaryTreeNode<T>
{
    public BinaryTreeNode(T data, BinaryTreeNode<T>? left = null, BinaryTreeNode<T>? right = null)
    {
        Data = data;
        Left = left;
        Right = right;
    }

    public T Data { get; set; }
    public BinaryTreeNode<T>? Left { get; set; }
    public BinaryTreeNode<T>? Right { get; set; }
}

public static class BinaryTreeNodeUtility
{
    /// <summary>
    /// Pre-order visits the root, then the left subtree, then the right subtree. Right is pushed
    /// before left because the stack is LIFO; for root 1 with children 2 and 3, the order is 1, 2,
    /// 3. The children are read after fn runs, so changes fn makes to Left or Right affect which
    /// nodes are visited.
    /// </summary>
    public static void IteratePre<T>(this BinaryTreeNode<T> root, Action<BinaryTreeNode<T>> fn)
    {
        var stack = new Stack<BinaryTreeNode<T>>();
        stack.Push(root);

        while (stack.Count > 0)
        {
            var node = stack.Pop();
            fn(node);
            if (node.Right != null)
            {
                stack.Push(node.Right);
            }

            if (node.Left != null)
            {
                stack.Push(node.Left);
            }
        }
    }

    /// <summary>
    /// In-order walk. The top snapshot is only peeked and advanced: step 0 pushes the left child,
    /// step 1 calls fn, step 2 pushes the right child, and step 3 pops. A pushed child sits above
    /// its parent, so the parent resumes only after the whole child subtree is popped. For 1 with
    /// children 2 and 3, the order is 2, 1, 3.
    /// </summary>
    public static void IterateMiddle<T>(this BinaryTreeNode<T> root, Action<BinaryTreeNode<T>> fn)
    {
        var stack = new Stack<MiddleIterateSnapshot<T>>();
        stack.Push(new MiddleIterateSnapshot<T>(root));

        while (stack.Count > 0)
        {
            var item = stack.Peek();

            switch (item.Step)
            {
                case 0:
                {
                    if (item.Node.Left != null)
                    {
                        stack.Push(new MiddleIterateSnapshot<T>(item.Node.Left));
                    }

                    item.Step = 1;
                    break;
                }
                case 1:
                {
                    fn(item.Node);
                    item.Step = 2;
                    break;
                }
                case 2:
                {
                    if (item.Node.Right != null)
                    {
                        stack.Push(new MiddleIterateSnapshot<T>(item.Node.Right));
                    }

                    item.Step = 3;
                    break;
                }

                default:
                {
                    stack.Pop();
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Post-order walk: step 0 pushes right and then left so the left subtree finishes first, step
    /// 1 calls fn after both subtrees are popped, and any later step pops. For 1 with children 2
    /// and 3, the order is 2, 3, 1. Setting Step after the pushes still updates the right frame
    /// because the snapshot is a class held by reference.
    /// </summary>
    public static void IteratePost<T>(this BinaryTreeNode<T> root, Action<BinaryTreeNode<T>> fn)
    {
        var stack = new Stack<MiddleIterateSnapshot<T>>();
        stack.Push(new MiddleIterateSnapshot<T>(root));

        while (stack.Count > 0)
        {
            var item = stack.Peek();

            switch (item.Step)
            {
                case 0:
                {
                    if (item.Node.Right != null)
                    {
                        stack.Push(new MiddleIterateSnapshot<T>(item.Node.Right));
                    }

                    if (item.Node.Left != null)
                    {
                        stack.Push(new MiddleIterateSnapshot<T>(item.Node.Left));
                    }

                    item.Step = 1;
                    break;
                }
                case 1:
                {
                    fn(item.Node);
                    item.Step = 2;
                    break;
                }

                default:
                {
                    stack.Pop();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Breadth-first walk, level by level and left to right. For 1 with children 2 and 3 and a
    /// child 4 under 2, the order is 1, 2, 3, 4.
    /// </summary>
    public static void IterateB<T>(this BinaryTreeNode<T> root, Action<BinaryTreeNode<T>> fn)
    {
        var queue = new Queue<BinaryTreeNode<T>>();
        queue.Enqueue(root);
        while (queue.Count > 0)
        {
            var item = queue.Dequeue();


            fn(item);
            if (item.Left != null)
            {
                queue.Enqueue(item.Left);
            }

            if (item.Right != null)
            {
                queue.Enqueue(item.Right);
            }
        }
    }

    /// <summary>
    /// Stack frame for the stack walks: a node plus how far its visit has got, starting at 0. It
    /// must stay a reference type, because the walks change Step on the instance returned by Peek,
    /// and a struct copy would not keep the change.
    /// </summary>
    class MiddleIterateSnapshot<T>
    {
        public MiddleIterateSnapshot(BinaryTreeNode<T> node)
        {
            Node = node;
        }

        public BinaryTreeNode<T> Node { get; set; }
        public int Step { get; set; }
    }
}
