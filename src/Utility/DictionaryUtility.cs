/*
 * Extension helpers for dictionaries: copying entries, merging two with the right side winning,
 * removing keys, typed lookup with a default, and Extend, a deep merge of many string-keyed
 * dictionaries into one case-insensitive dictionary. Extend recurses into nested dictionaries and
 * merges object arrays by index. IsPlainObject decides which values are simply overwritten.
 */
namespace Moonlit.Utility;

public static class DictionaryUtility
{
    /// <summary>
    /// 把copy赋值到source
    /// </summary>
    public static IDictionary<TKey, TValue> CopyFrom<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> copy)
    {
        // Add is used, so with a Dictionary a key already in source throws instead of being
        // overwritten; source itself is changed and returned.
        foreach (var kv in copy) source.Add(kv.Key, kv.Value);

        return source;
    }

    /// <summary>
    /// Later arguments win, but a null argument or null value is skipped and never clears an
    /// earlier value. Example: {a:1, b:{x:1}} then {A:2, b:{y:2}} gives a=2 and b={x:1, y:2}.
    /// </summary>
    public static IDictionary<string, object> Extend(params IDictionary<string, object?>?[] arguments)
    {
        var propertyDictionary = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);

        for (var i = 0; i < arguments.Length; i++)
        {
            var properties = arguments[i];
            if (properties == null)
                continue;

            // Copy the values
            foreach (var key in properties.Keys)
            {
                var value = propertyDictionary.GetValue<string, object?, object?>(key, null);
                var source = properties[key];
                if (source != null)
                {
                    if (!IsPlainObject(source))
                    {
                        // When the source item is an array, merge its values into the existing array by index
                        if (source is object[] copyArray)
                        {
                            // An earlier array at this key is grown if shorter, and slots past the
                            // new array keep earlier values: [1,2,3] then [9] gives [9,2,3].
                            var targetArray = value as object[] ?? new object[copyArray.Length];
                            if (targetArray.Length < copyArray.Length)
                                Array.Resize(ref targetArray, copyArray.Length);
                            // Dictionary elements are passed through a one-argument Extend, so
                            // they come out case-insensitive; other elements replace by position.
                            for (var j = 0; j < copyArray.Length; j++)
                                if (copyArray[j] is IDictionary<string, object>)
                                    targetArray[j] = Extend(copyArray[j] as IDictionary<string, object>);
                                else
                                    targetArray[j] = copyArray[j];
                            propertyDictionary[key] = targetArray;
                            continue;
                        }

                        // A nested dictionary is merged into the earlier one, later keys winning.
                        propertyDictionary[key] = Extend(value as IDictionary<string, object>, source as IDictionary<string, object>);
                        continue;
                    }

                    // When the source item is a plain object, merge won't work, and must simply overwrite
                    propertyDictionary[key] = source;
                }
            }
        }

        return propertyDictionary;
    }

    /// <summary>
    /// Only string-to-object dictionaries and object arrays are merged, so a
    /// Dictionary&lt;string,int&gt; or a List is overwritten whole.
    /// </summary>
    private static bool IsPlainObject(object? copy)
    {
        if (copy == null)
            return true;
        switch (copy)
        {
            case IDictionary<string, object>:
            case object[]:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// 把copy赋值到source
    /// </summary>
    public static IDictionary<TKey, TValue> CopyFrom<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> copy, IEnumerable<TKey> keys)
    {
        // Every listed key must exist in copy; with a Dictionary a missing key throws, as does one
        // already in source.
        foreach (var key in keys) source.Add(key, copy[key]);

        return source;
    }

    public static IDictionary<TKey, TValue> Merge<TKey, TValue>(this IDictionary<TKey, TValue> left, IDictionary<TKey, TValue> right, IEqualityComparer<TKey>? comparer = null)
    {
        // A null comparer means default equality, so the result does not take either input's
        // comparer.
        var result = new Dictionary<TKey, TValue>(comparer);

        foreach (var item in left.Keys) result[item] = left[item];

        foreach (var item in right.Keys) result[item] = right[item];

        return result;
    }

    public static IDictionary<TKey, TValue> RemoveKeys<TKey, TValue>(this IDictionary<TKey, TValue> source, IEnumerable<TKey> keys)
    {
        foreach (var key in keys) source.Remove(key);
        return source;
    }

    public static TResult GetValue<TKey, TKeyValue, TResult>(this IDictionary<TKey, TKeyValue> dict, TKey key, TResult defaultValue)
    {    
        // The value is cast through object, so TResult must match its runtime type by reference or
        // unboxing, or the cast throws.
        return dict.TryGetValue(key, out var value) ? (TResult)(object)value : defaultValue;
    }
}
