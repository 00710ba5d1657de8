/*
 * Mutable carrier handed to each container setup: the container builder being configured, the
 * scanned assemblies and the host builder, all set by MoonlitApplicationBuilder.ConfigureContainer
 * before the setups run.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.AspNetCore.Builder;

namespace Moonlit.Boot;

internal class ConfigureContainerContext<TContainerBuilder> : IConfigureContainerContext<TContainerBuilder>
{
    public TContainerBuilder ContainerBuilder { get; set; }

    public IReadOnlyCollection<Assembly> Assemblies { get; set; }

    public ConfigureHostBuilder Host { get; set; }
}
