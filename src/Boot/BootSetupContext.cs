using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Moonlit.Boot;

/// <summary>
/// Built once per ConfigureServices call and handed to every setup; it collects the boot steps
/// they add.
/// </summary>
internal class BootSetupContext : IBootSetupContext
{
    public IReadOnlyCollection<Assembly> Assemblies { get; set; }

    public ConfigureHostBuilder Host { get; set; }

    public IServiceCollection Services { get; set; }

    public IConfiguration Configuration { get; set; }

    public List<IApplicationBoot> ApplicationBoots { get; } = new();

    public void AddBoot(IApplicationBoot applicationBoot)
    {
        ApplicationBoots.Add(applicationBoot);
    }

    public void Log(string message)
    {
        Console.WriteLine(message);
    }
}
