/*
 * Two-way mapping between a name and a Type.
 */
using System;

namespace Moonlit;

public interface ITypeAlias
{
    Type GetType(string name);
    string GetTypeName(Type type);
}
