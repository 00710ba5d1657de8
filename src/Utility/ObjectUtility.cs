/*
 * Runs a function on the object only when it is non-null; otherwise returns null.
 */
namespace Moonlit.Utility;

public static class ObjectUtility
{
    public static TResult? IfNotNull<TResult>(this object? obj, Func<object, TResult> func) where TResult : class
    {
        return obj switch
        {
            not null => func(obj),
            _ => default(TResult)
        };
    }
}
