/*
 * Parses text into the enum type T, ignoring case unless the two-argument overload says otherwise.
 */
namespace Moonlit.Reflection
{
    public static class EnumDescriptor
    {
        public static T Parse<T>(string value) => Parse<T>(value, true);
        public static T Parse<T>(string value, bool ignoreCase) => (T)Enum.Parse(typeof(T), value, ignoreCase);
    }
}
