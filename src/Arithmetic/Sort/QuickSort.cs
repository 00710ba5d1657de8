/*
 * Quicksort that copies the input list and sorts the copy in place, so the caller's list is left
 * unchanged. InnerSort recurses on both sides of the split index that Partition returns, and
 * Partition uses the first element of the range as the pivot.
 */
using System;
using System.Collections.Generic;

namespace Moonlit.Arithmetic.Sort;

public class QuickSort : ISort
{
    /// <summary>
    /// Sorts the whole list. An empty list gives nUpper -1, so nothing is partitioned.
    /// </summary>
    public List<T> Sort<T>(List<T> szArray) where T : IComparable<T>
    {
        return Sort(szArray, 0, szArray.Count - 1);
    }

    public List<T> Sort<T>(List<T> szArray, int nLower, int nUpper) where T : IComparable<T>
    {
        // Only nLower..nUpper is sorted in the copy; elements outside that range keep their order.
        var innerList = new List<T>(szArray);
        InnerSort(innerList, nLower, nUpper);
        return innerList;
    }

    private void InnerSort<T>(List<T> szArray, int nLower, int nUpper) where T : IComparable<T>
    {
    
        if (nLower < nUpper)
        {
            var nSplit = Partition(szArray, nLower, nUpper);
            InnerSort(szArray, nLower, nSplit - 1);
            InnerSort(szArray, nSplit + 1, nUpper);
        }
    }

    /// <summary>
    /// Scans from both ends: i skips items &lt;= pivot, j skips items &gt; pivot, and each
    /// out-of-place pair is swapped. The pivot is then swapped into j, the last slot holding an
    /// item &lt;= pivot. For [3,5,1], i stops at 5 and j stops at 1, and the swap gives [3,1,5].
    /// Then i is 2 and j is 1, and the pivot swap yields [1,3,5] and returns 1.
    /// </summary>
    private int Partition<T>(List<T> szArray, int nLower, int nUpper) where T : IComparable<T>
    {
        int i = nLower + 1;
        int j = nUpper;
        var pivot = szArray[nLower];

        while (i <= j)
        {
            while (i <= j && szArray[i].CompareTo(pivot) <= 0)
            {
                i++;
            }

            while (i <= j && szArray[j].CompareTo(pivot) > 0)
            {
                j--;
            }

            if (i < j)
            {
                T temp = szArray[i];
                szArray[i] = szArray[j];
                szArray[j] = temp;

                i++;
                j--;
            }
        }

        var temp2 = szArray[nLower];
        szArray[nLower] = szArray[j];
        szArray[j] = temp2;
        return j;
    }
}
