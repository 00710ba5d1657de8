/*
 * Contract for sorting the inclusive index range nLower..nUpper of a list and returning the result
 * as a list.
 */
using System;
using System.Collections.Generic;

namespace Moonlit.Arithmetic.Sort;

public interface ISort
{
    public List<T> Sort<T>(List<T> szArray, int nLower, int nUpper) where T : IComparable<T>;
}
