/*
 * Enum helpers built on conversion and reflection: OR-ing int flags into an enum, splitting a
 * value into its defined flag members, parsing, integer text, and display names read from
 * DisplayAttribute.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Moonlit.Utility;

public static class EnumUtility
{
    public static T Combine<T>(IEnumerable<int>? values, T defaultValue = default(T))
    {
        // Values are OR-ed, so a repeated flag counts once: 2 and 2 give 2.
        return values is null ? defaultValue : (T)(object)values.Aggregate(0, (x, y) => x | y);
    }

    /// <summary>
    /// 分解枚举每一项，如2|4=>[2,4]
    /// </summary>
    public static T[] Deconstruction<T>(T value)
    {
        List<T> list = new List<T>();
        // Every non-zero defined member whose bits are all set in the value is returned.
        long longValue = Convert.ToInt64(value);

        // Composite members are included too: with A=1, B=2 and AB=3, the value 3 gives A, B and
        // AB.
        foreach (T item in Enum.GetValues(typeof(T)))
        {
            var itemValue = Convert.ToInt64(item);
            if (itemValue != 0 && (itemValue & longValue) == itemValue)
            {
                list.Add(item);
            }
        }

        return list.ToArray();
    }

    public static T Parse<T>(string value, bool ignoreCase = false)
    {
        return (T)Enum.Parse(typeof(T), value, ignoreCase);
    }

    public static string? ToIntString<T>(this T? value) where T : struct
    {
        // A null input gives null rather than text.
        if (value == null) return null;
        return Convert.ToInt32(value).ToString();
    }

    public static string? GetEnumDescription(Enum value)
    {
        // A combined or undefined value formats to text that names no field, so field is null and
        // the plain ToString text is returned.
        FieldInfo? field = value.GetType().GetField(value.ToString());
        var attribute = field?.GetCustomAttribute<DisplayAttribute>(false);
        // Without a DisplayAttribute, the member name is the fallback.
        return attribute != null ? attribute.GetName() : value.ToString();
    }
}
