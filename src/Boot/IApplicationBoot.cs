/*
 * Hook that receives the application builder during UseMoonlitBoot, before the startup's own
 * pipeline setup.
 */
using Microsoft.AspNetCore.Builder;

namespace Moonlit.Boot;

public interface IApplicationBoot
{
    void Use(IApplicationBuilder app);
}
