/*
 * Starts the host through MoonlitBoot.Run, with a startup whose only step maps the
 * attribute-routed controllers.
 */
using Microsoft.AspNetCore.Builder;
using Moonlit.Boot;

namespace Moonlit.Example;

public static class Program
{
    public static void Main(string[] args)
    {
        MoonlitBoot.Run(args, new Startup());
    }
}

public class Startup : IStartup
{
    public void Use(WebApplication webApplication)
    {
        webApplication.MapControllers();
    }
}
