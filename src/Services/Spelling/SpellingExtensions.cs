/*
 * Pluralizes a type's name, but uses a type argument's name instead when the generic type is
 * enumerable of that argument.
 */
namespace Moonlit.Services.Spelling
{
    /// <summary>
    /// <see cref="ISpelling"/>扩展方法
    /// </summary>
    public static class SpellingExtensions
    {
        public static string ToPlural(this ISpelling spelling, Type type)
        {
            if (type.IsGenericType)
            {
                var arguments = type.GetGenericArguments();
                foreach (var argument in arguments)
                {
                    // List<Order> gives ToPlural("Order"); Dictionary<K,V> matches neither
                    // argument and pluralizes its own name.
                    var t = typeof(IEnumerable<>).MakeGenericType(argument);
                    if (t.IsAssignableFrom(type))
                        return spelling.ToPlural(argument.Name);
                }
            }
            return spelling.ToPlural(type.Name);
        }
    }
}
