/*
 * Creates the Moonlit application builder from a web application builder and stores it in a static
 * slot, so later code can reach it through the service collection. The names are lowercased, so an
 * environment named "Development" becomes "development" in EnvironmentName.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;


namespace Moonlit.Boot;

public static class ServicesDependencyExtensions
{
    /// <summary>
    /// Returns the last builder AddMoonlit created, whichever service collection is passed; before
    /// any AddMoonlit call this is null.
    /// </summary>
    public static IMoonlitApplicationBuilder GetMoonlit(this IServiceCollection services)
    {
        return MoonlitApplicationBuilder.Instance;
    }

    public static IMoonlitApplicationBuilder AddMoonlit(this IServiceCollection services, WebApplicationBuilder webApplicationBuilder)
    {
        MoonlitApplicationBuilder.Instance = new MoonlitApplicationBuilder(
            webApplicationBuilder.Environment.EnvironmentName.ToLowerInvariant(),
            webApplicationBuilder.Environment.ApplicationName.ToLowerInvariant(),
            webApplicationBuilder.Configuration,
            services,
            webApplicationBuilder.Host
        );
        return MoonlitApplicationBuilder.Instance;
    }
}
