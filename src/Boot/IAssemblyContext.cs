/*
 * Exposes the assemblies chosen for scanning together with the host builder, for code that
 * inspects types during setup.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.AspNetCore.Builder;

namespace Moonlit.Boot;

public interface IAssemblyContext
{
    IReadOnlyCollection<Assembly> Assemblies { get; }

    ConfigureHostBuilder Host { get; }
}
