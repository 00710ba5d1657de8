/*
 * Maps a value to the requested Type, returning object.
 */
using System;

namespace Moonlit.Reflection
{
    public interface ITypeMapper
    {
        object Map(object value, Type type);
    }
}
