namespace Moonlit.Utility;

public static class DecimalUtility
{
    public static decimal? Trim(this decimal? value)
    {
        return value switch
        {
            not null => value.Value.Trim(),
            _ => null
        };
    }

    public static decimal Trim(this decimal value)
    {
        // Trailing zeros are dropped only when the text has a decimal point, so 1.500 becomes 1.5.
        return value.ToString().IndexOf(".") < 0 ? value : Convert.ToDecimal(value.ToString().TrimEnd('0'));
    }
}
