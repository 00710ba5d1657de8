/*
 * Reads server settings from the "server" configuration section.
 */
using Microsoft.Extensions.Configuration;

namespace Moonlit.Boot.Config;

public class ServerConfig
{
    private readonly IConfigurationSection _configurationSection;
    public static ServerConfig GetServer(IConfiguration configuration)
    {
        return new ServerConfig(configuration.GetSection("server"));
    }
    public ServerConfig(IConfigurationSection configurationSection)
    {
        _configurationSection = configurationSection;
    }
    public int Port
    {
        get
        {
            // The port comes from server:port and falls back to 80 when the key is absent; the
            // value is read again on each access.
            return _configurationSection.GetValue<int>("port", 80);
        }
    }
   

}
