using System.Globalization;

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
        // The invariant culture keeps that point a '.' whatever the current culture.
        var text = value.ToString(CultureInfo.InvariantCulture);
        return text.IndexOf(".") < 0 ? value : Convert.ToDecimal(text.TrimEnd('0'), CultureInfo.InvariantCulture);
    }
}
