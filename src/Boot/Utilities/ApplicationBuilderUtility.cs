/*
 * Resolves the registered IMoonlitApplication and runs every application boot against the
 * pipeline. The cast to the concrete MoonlitApplication means the registration made in
 * ConfigureServices must not be replaced by another implementation.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Moonlit.Boot.Utilities;

public static class ApplicationBuilderUtility
{
    public static void UseMoonlitBoot(this IApplicationBuilder applicationBuilder)
    {
        var moonlitApplication = (MoonlitApplication)applicationBuilder.ApplicationServices
            .GetRequiredService<IMoonlitApplication>();
        moonlitApplication.Boot(applicationBuilder);
    }
}
