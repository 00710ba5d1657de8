using System.Collections.Generic;

namespace Moonlit.Arithmetic;

/// <summary>
/// Finds runs of at least two consecutive positive integers that add up to a value.
/// </summary>
public class ConsecutiveAnalyzer
{
    /// <summary>
    /// 1+2+3+4=10
    /// </summary>
    public IEnumerable<int[]> Analyze(int value)
    {
        var analyzed = new List<int[]>();
        // result = n*a1 + (n*(n - 1)/2)*d

//n = 4, a1 = 1, d = 1
// result = 4 * 1 + (4 * (4 - 1) / 2) * 1
// 10 = 4*1 + 6*1;
// 10 = n(a1 + (n-1)d/2)

// value - (n*(n-1))/2 >= n;
// value - ((n-1)n)/2 div n   
        for (var n = 2; n < value; n++)
        {
            // delta is value minus 1+..+n; a run of n terms starting at k+1 exists exactly when
            // delta is k·n with k ≥ 0. For 15 and n=2: delta 12, k 6, run 7,8.
            var delta = value - ((n + 1) * n) / 2;

            // delta only shrinks as n grows, so no longer run is possible once it is negative.
            if (delta < 0)
            {
                break;
            }

            if (delta % n == 0)
            {
                var list = new List<int>();
                var first = delta / n;
                for (int i = 0; i < n; i++)
                {
                    list.Add(first + i + 1);
                }

                analyzed.Add(list.ToArray());
            }
        }

        return analyzed;
    }
}
