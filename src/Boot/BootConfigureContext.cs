using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace Moonlit.Boot;

/// <summary>
/// Built once while the configuration files load and handed to every IBootConfigure.
/// </summary>
internal class BootConfigureContext : IBootConfigureContext
{
    public IConfigurationBuilder ConfigurationBuilder { get; set; }

    public IConfiguration Configuration { get; set; }

    public HostBuilderContext HostBuilderContext { get; set; }
}
