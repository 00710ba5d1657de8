/*
 * Asks the serializer for typeof(T) and casts the returned object.
 */
namespace Moonlit.Utility;

public static class SerializerUtility
{
    public static T? Deserialize<T>(this IJsonSerializer jsonSerializer, string data) => (T?)jsonSerializer.Deserialize(data, typeof(T));
}
