/*
 * String extensions that compare or parse, each parse returning the caller's default instead of
 * throwing when the text does not parse.
 */
using System.Globalization;

namespace Moonlit.Utility;

public static class StringUtility
{
    public static bool StartsWithIgnoreCase(this string text, string value)
    {
        return text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
    }

    public static int ToInt32(this string text, int defaultValue)
    {
        return int.TryParse(text, out var result) ? result : defaultValue;
    }

    public static bool ToBoolean(this string text, bool defaultValue)
    {
        return bool.TryParse(text, out var result) ? result : defaultValue;
    }

    /// <summary>
    /// OnlyChar reads the digits-only layout yyyyMMddHHmmss; Normal reads the usual date and time
    /// text.
    /// </summary>
    public static DateTime ToDateTime(this string text, DateTime defaultValue, DateTimeFormat format)
    {
        DateTime result;
        // OnlyChar demands an exact match under the invariant culture, so text with separators
        // fails and gives the default; any other format uses TryParse with the current culture.
        var parsed = format == DateTimeFormat.OnlyChar
            ? DateTime.TryParseExact(text, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result)
            : DateTime.TryParse(text, out result);
        return parsed ? result : defaultValue;
    }
}
