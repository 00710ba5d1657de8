/*
 * Calls func once for every type in every assembly of the context, including non-public types,
 * since GetTypes is used rather than GetExportedTypes.
 */
using System;

namespace Moonlit.Boot;

public static class ModuleContextExtensions
{
    public static void EachType(this IAssemblyContext context, Action<Type> func)
    {
        foreach(var assembly in context.Assemblies)
        {
            foreach(var type in assembly.GetTypes())
            {
                func(type);
            }
        }
    }
}
