/*
 * Caches property get and set accessors by type and property name, so repeated lookups hand back
 * an accessor that was already built. A lookup first reads the nested dictionaries without a lock.
 * On a miss it takes the shared lock, creates the type's inner dictionary if needed, then builds
 * and stores the accessor. Getters and setters are kept apart but use one lock.
 */
using System;
using System.Collections.Concurrent;

namespace Moonlit.Linq.Expressions;

public class DynamicPropertyAccessorCache
{
    public DynamicPropertyGetAccessor GetAccessor(Type type, string propertyName)
    {
        DynamicPropertyGetAccessor accessor;
        // A hit returns the stored accessor without taking the lock; concurrent dictionaries keep
        // that read safe while another thread adds under the lock.
        if (_getterCache.TryGetValue(type, out var dic) && dic.TryGetValue(propertyName, out accessor))
            return accessor;

        lock (_mutex)
        {
            // The inner dictionary for a type is created only once under the lock, so misses on
            // different properties of the same type all add to that same dictionary.
            if (!_getterCache.ContainsKey(type))
                _getterCache[type] = new ConcurrentDictionary<string, DynamicPropertyGetAccessor>();

            accessor = new DynamicPropertyGetAccessor(type, propertyName);
            _getterCache[type][propertyName] = accessor;
            return accessor;
        }
    }

    public DynamicPropertySetAccessor SetAccessor(Type type, string propertyName)
    {
        DynamicPropertySetAccessor accessor;
        if (_setterCache.TryGetValue(type, out var dic) && dic.TryGetValue(propertyName, out accessor))
            return accessor;

        // This is the same lock object as the getter path, so a setter miss waits while a getter
        // miss is in progress.
        lock (_mutex)
        {
            if (!_setterCache.ContainsKey(type))
                _setterCache[type] = new ConcurrentDictionary<string, DynamicPropertySetAccessor>();

            accessor = new DynamicPropertySetAccessor(type, propertyName);
            _setterCache[type][propertyName] = accessor;
            return accessor;
        }
    }
    private readonly object _mutex = new object();
    private readonly ConcurrentDictionary<Type, ConcurrentDictionary<string, DynamicPropertyGetAccessor>> _getterCache = new();
    private readonly ConcurrentDictionary<Type, ConcurrentDictionary<string, DynamicPropertySetAccessor>> _setterCache = new();
}
