/*
 * Gives configure hooks the configuration builder and a configuration built from the sources added
 * so far.
 */
using Microsoft.Extensions.Configuration;

namespace Moonlit.Boot;

public interface IBootConfigureContext
{
    IConfigurationBuilder ConfigurationBuilder { get; }
    IConfiguration Configuration { get; }
}
