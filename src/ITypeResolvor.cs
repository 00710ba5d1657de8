/*
 * Looks up types by name or by predicate, and accepts extra name aliases for later lookups.
 */
using System;
using System.Collections.Generic;

namespace Moonlit
{
    public interface ITypeResolvor
    {
        Type ResolveType(string typeName);
        IEnumerable<Type> ResolveTypes(Predicate<Type> predicate);

        void AddTypeAlias(string name, Type type);
    }
}
