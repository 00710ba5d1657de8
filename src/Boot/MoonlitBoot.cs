/*
 * Starts the web host. Run applies an optional culture, prints the time zone, gathers the
 * scannable assemblies sorted by full name, and hooks configuration loading into the host. It then
 * binds to the configured port, registers controllers and the Moonlit services, builds the app,
 * runs the collected application boots, hands the app to the startup object and blocks while
 * serving. Configuration loading first runs every IBootInitializer, then lets every IBootConfigure
 * see the bootstrap files, and then adds the bootstrap and app files from CONFIG_PATH. App files
 * come last, so their values take precedence.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Humanizer.Localisation;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.FileProviders.Embedded;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Moonlit.Boot;
using Moonlit.Boot.Config;
using Moonlit.Boot.Utilities;
using Moonlit.Configuration;
using Moonlit.Modular;

namespace Moonlit.Boot;

/// <summary>
/// Holds the listening port; Run registers one instance as a singleton so services can read the
/// port that was bound.
/// </summary>
public class Server
{
    public int Port { get; set; }
}

public class MoonlitBoot
{
    /// <summary>
    /// The order matters. ConfigureBuilder runs before the port is read, so server:port can come
    /// from the bootstrap and app files. ConfigureServices must run before Build so that
    /// IMoonlitApplication exists when UseMoonlitBoot resolves it.
    /// </summary>
    public static void Run(string[] args, IStartup startup)
    {
        Console.WriteLine("Starting from assembly " + Assembly.GetEntryAssembly()!.FullName);
        UpdateCulture();


        ShowTimeZone();
        // Sorting by full name fixes the assembly order in which ConfigureBuilder runs the
        // initializers and configure hooks.
        var assemblyCollection = BootUtils.GetDefaultAssemblies().OrderBy(x => x.FullName).ToList();
        var builder = WebApplication.CreateBuilder(args);

        ConfigureBuilder(builder, assemblyCollection);


        int port = ServerConfig.GetServer(builder.Configuration).Port;

        // Binds every interface over plain HTTP on the configured port, which is 80 when
        // server:port is absent.
        builder.WebHost.UseUrls("http://*:" + port);
        builder.Services.AddSingleton(new Server()
        {
            Port = port
        });


        builder.Services.AddControllers();

        // Creates the application builder, which scans the assemblies again without sorting, and
        // runs every installer's Setup before Build freezes the service collection.
        builder.Services.AddMoonlit(builder).ConfigureServices();
        var app = builder.Build();
        // Application boots run before the startup's Use, so their middleware is registered
        // earlier in the pipeline.
        app.UseMoonlitBoot();
        startup.Use(app);

        // Blocks until the host shuts down.
        app.Run();
    }

    /// <summary>
    /// Prints the local time zone name and its current offset from UTC in hours, for example 8 for
    /// UTC+8.
    /// </summary>
    private static void ShowTimeZone()
    {
        Console.WriteLine(
            $"current Timezone is {TimeZoneInfo.Local.DisplayName}, offset is {(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now)).TotalHours}H");
    }

    /// <summary>
    /// When DOTNET_LANGUAGE holds a culture name, that culture becomes the default culture and UI
    /// culture for threads that have not set their own.
    /// </summary>
    private static void UpdateCulture()
    {
        if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DOTNET_LANGUAGE")))
        {
            var culture = new CultureInfo(Environment.GetEnvironmentVariable("DOTNET_LANGUAGE")!);
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }

    internal static void ConfigureBuilder(WebApplicationBuilder builder, IList<Assembly> assemblies)
    {
        builder.Host.ConfigureAppConfiguration((ctx, b) =>
        {
            // Each public, concrete IBootInitializer is created through its parameterless
            // constructor and run before any configuration file is added.
            foreach (var assembly in assemblies)
            {
                foreach (var type in assembly.GetExportedTypes())
                {
                    if (type.IsClass && !type.IsAbstract)
                    {
                        if (typeof(IBootInitializer).IsAssignableFrom(type))
                        {
                            ((IBootInitializer)Activator.CreateInstance(type)!).Init();
                        }
                    }
                }
            }

            var bootConfigureContext = new BootConfigureContext();
            // Files are looked up in CONFIG_PATH, or in the working directory when it is unset. A
            // trailing slash is trimmed so paths join with a single slash: the default "./"
            // becomes ".", giving "./bootstrap.yaml".
            var configDir = Environment.GetEnvironmentVariable("CONFIG_PATH") ?? "./";
            configDir = configDir.TrimEnd('/');


            // This first set of bootstrap files is added so that the configure hooks can read
            // their values through the built configuration.
            b.AddConfigurationFile(configDir + "/bootstrap.yaml", true, true);
            b.AddConfigurationFile(configDir + "/bootstrap-" + builder.Environment.EnvironmentName.ToLowerInvariant() + ".yaml", true, true);
            


            b.AddConfigurationFile(configDir + "/bootstrap.json", true, true);
            b.AddConfigurationFile(configDir + "/bootstrap-" + builder.Environment.EnvironmentName.ToLowerInvariant() + ".json", true, true);


            // Build produces a configuration from every source added so far, which is what the
            // hooks read.
            bootConfigureContext.Configuration = b.Build();
            bootConfigureContext.ConfigurationBuilder = b;

            bootConfigureContext.HostBuilderContext = ctx;

            // Configure hooks are created the same way and may add their own sources to b before
            // the remaining files.
            foreach (var assembly in assemblies)
            {
                foreach (var type in assembly.GetExportedTypes())
                {
                    if (type.IsClass && !type.IsAbstract)
                    {
                        if (typeof(IBootConfigure).IsAssignableFrom(type))
                        {
                            ((IBootConfigure)Activator.CreateInstance(type)!).Configure(bootConfigureContext);
                        }
                    }
                }
            }


            // Bootstrap files are added again after whatever the hooks contributed, so their
            // values take precedence over the hooks' sources; the .yml variants appear only in
            // this second pass.
            b.AddConfigurationFile(configDir + "/bootstrap.yaml", true, true);
            b.AddConfigurationFile(configDir + "/bootstrap.yml", true, true);
            b.AddConfigurationFile(configDir + "/bootstrap-" + builder.Environment.EnvironmentName.ToLowerInvariant() + ".yml", true, true);
            b.AddConfigurationFile(configDir + "/bootstrap-" + builder.Environment.EnvironmentName.ToLowerInvariant() + ".yaml", true, true);

            // AddJsonFile is called with optional set to true, so a missing file is skipped.
            b.AddJsonFile(configDir + "/bootstrap.json", true);
            b.AddJsonFile(configDir + "/bootstrap-" + builder.Environment.EnvironmentName.ToLowerInvariant() + ".json",
                true);


            // App files come after all bootstrap files, and the app-{environment} files follow the
            // general app files, so the environment-specific app values win.
            b.AddConfigurationFile(configDir + "/app.yaml", true, true);
            
            b.AddConfigurationFile(configDir + "/app.yml", true, true);
            b.AddConfigurationFile(configDir + "/app.json", true, true);

            

            b.AddConfigurationFile(configDir + "/app-" + builder.Environment.EnvironmentName.ToLowerInvariant() + ".yaml", true, true);
            b.AddConfigurationFile(configDir + "/app-" + builder.Environment.EnvironmentName.ToLowerInvariant() + ".yml", true, true);
            
            
            b.AddJsonFile(configDir + "/app-" + builder.Environment.EnvironmentName.ToLowerInvariant() + ".json", true);
        }
        );
    }
}
