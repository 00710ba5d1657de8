/*
 * Binary search over a list that must already be sorted ascending, returning the index of a match
 * or -1. The generic version compares through IComparable, and the int version compares values
 * directly.
 */
using System;
using System.Collections.Generic;

namespace Moonlit.Arithmetic;

public static class BSearchUtility
{
    /// <summary>
    /// Middle is index plus half the span, so index + right cannot overflow. For [1,3,5,7]
    /// searching 5: middle 1 holds 3, so index becomes 2; middle 2 holds 5, so 2 is returned. With
    /// duplicates, any matching index may come back. An empty list gives right = -1 and returns -1
    /// at once.
    /// </summary>
    public static int BSearch<T>(this IList<T> items, T find) where T : IComparable<T>
    {
        var index = 0;
        var right = items.Count - 1;
        while (index <= right)
        {
            var middle = index + ((right - index) >> 1);
            var compared = items[middle].CompareTo(find);
            if (compared == 0)
            {
                return middle;
            }

            if (compared < 0)
            {
                index = middle + 1;
            }

            if (compared > 0)
            {
                right = middle - 1;
            }
        }

        return -1;
    }


    /// <summary>
    /// Same search for int lists without the interface call; a call on IList&lt;int&gt; binds to
    /// this overload rather than the generic one.
    /// </summary>
    public static int BSearch(this IList<int> items, int find)
    {
        var index = 0;
        var right = items.Count - 1;
        while (index <= right)
        {
            var middle = index + ((right - index) >> 1);
            var compared = items[middle];
            if (compared == find)
            {
                return middle;
            }

            if (compared < find)
            {
                index = middle + 1;
            }

            if (compared > find)
            {
                right = middle - 1;
            }
        }

        return -1;
    }
}
