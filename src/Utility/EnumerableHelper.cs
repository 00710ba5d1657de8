/*
 * Treats a null sequence like an empty one; Any stops at the first element.
 */
namespace Moonlit.Utility;

public static class EnumerableHelper
{
    public static bool IsNullOrEmpty<T>(this IEnumerable<T>? collection)
    {
        return collection == null || !collection.Any();
    }
}
