/*
 * Treats a decimal as zero when its magnitude is below 0.0001, so 0.00009m counts as zero and
 * 0.0001m does not.
 */
using System;

namespace Moonlit.Arithmetic;
 

public static class DigitExtensions
{
    public static bool IsZero(this decimal value)
    {
        return Math.Abs(value) < 0.0001m;
    }
}
