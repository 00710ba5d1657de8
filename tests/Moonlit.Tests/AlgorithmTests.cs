/*
 * Tests for the algorithm helpers: tree walks, a doubly linked list, binary search, runs of
 * consecutive numbers summing to a target, Fibonacci numbers, a quicksort that leaves its input
 * alone, and a near-zero check.
 */
using Moonlit.Algorithm;
using Moonlit.Arithmetic;
using Moonlit.Arithmetic.Sort;
using Xunit;

namespace Moonlit.Tests;

public class AlgorithmTests
{
    [Fact]
    public void BinaryTree_WalksInEachOrder()
    {
        //       1
        //     2   3
        //    4 5
        var root = new BinaryTreeNode<int>(1, new BinaryTreeNode<int>(2, new(4), new(5)), new(3));
        // Walk joins node data in visit order, so each order is checked as one string; every datum
        // is one digit, which keeps the string unambiguous.
        string Walk(Action<BinaryTreeNode<int>, Action<BinaryTreeNode<int>>> iterate)
        {
            var seen = "";
            iterate(root, n => seen += n.Data);
            return seen;
        }

        Assert.Equal("12453", Walk(BinaryTreeNodeUtility.IteratePre));
        Assert.Equal("42513", Walk(BinaryTreeNodeUtility.IterateMiddle));
        Assert.Equal("45231", Walk(BinaryTreeNodeUtility.IteratePost));
        Assert.Equal("12345", Walk(BinaryTreeNodeUtility.IterateB));
    }

    [Fact]
    public void DLinkNode_AppendsDeletesAndFinds()
    {
        var head = new DLinkNode<string>();
        var c = new DLinkNode<string>("c");
        // These three appends leave head, a, b, c: appending at head puts a before c, and
        // appending at head.Next puts b after a.
        head.Append(c);
        head.Append(new DLinkNode<string>("a"));
        head.Next.Append(new DLinkNode<string>("b"));

        Assert.True(head.TryFind(x => x == "b", out var b));
        Assert.Same(c, b.Next);
        Assert.Same(b, c.Prev);
        Assert.True(b.Delete());
        Assert.Same(c, head.Next.Next);
        Assert.Same(head.Next, c.Prev);
        Assert.False(head.TryFind(x => x == "b", out var missing));
        Assert.Null(missing);
        Assert.False(head.Delete());
    }

    [Fact]
    public void BSearch_FindsTheIndexOrMinusOne()
    {
        var words = new List<string> { "a", "c", "e", "g" };
        var numbers = new List<int> { 1, 3, 5, 7, 9 };

        Assert.Equal(2, words.BSearch("e"));
        Assert.Equal(-1, words.BSearch("d"));
        Assert.Equal(4, numbers.BSearch(9));
        Assert.Equal(0, numbers.BSearch(1));
        Assert.Equal(-1, numbers.BSearch(4));
    }

    [Fact]
    public void ConsecutiveAnalyzer_FindsEveryRun()
    {
        var analyzer = new ConsecutiveAnalyzer();

        // 15 gives three runs, 7+8, 4+5+6 and 1+2+3+4+5, expected shortest first; 8 has no run at
        // all.
        Assert.Equal(new[] { new[] { 7, 8 }, new[] { 4, 5, 6 }, new[] { 1, 2, 3, 4, 5 } }, analyzer.Analyze(15));
        Assert.Empty(analyzer.Analyze(8));
    }

    [Fact]
    public void Fib_GivesTheSequence()
    {
        var fibonacci = new Fibonacci();

        Assert.Equal(new long[] { 0, 1, 1, 2, 3, 5, 55 }, new long[] { 0, 1, 2, 3, 4, 5, 10 }.Select(fibonacci.Fib));
    }

    [Fact]
    public void QuickSort_SortsACopy_WholeOrRange()
    {
        var items = new List<int> { 5, 3, 8, 3, 1, 4 };
        var sort = new QuickSort();

        Assert.Equal(new[] { 1, 3, 3, 4, 5, 8 }, sort.Sort(items));
        // Only indices 1 through 4 are sorted (3, 8, 3, 1 become 1, 3, 3, 8), keeping 5 and 4 at
        // the ends.
        Assert.Equal(new[] { 5, 1, 3, 3, 8, 4 }, sort.Sort(items, 1, 4));
        Assert.Equal(new[] { 5, 3, 8, 3, 1, 4 }, items);
        Assert.Empty(sort.Sort(new List<int>()));
    }

    [Fact]
    public void IsZero_BelowOneTenThousandth()
    {
        // Magnitudes below 0.0001, of either sign, count as zero; 0.0001 itself does not.
        Assert.True(0.00009m.IsZero());
        Assert.True((-0.00009m).IsZero());
        Assert.False(0.0001m.IsZero());
    }
}
