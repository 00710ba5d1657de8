/*
 * Collects the assemblies to scan and drives the setup phase. On construction it adds every
 * default assembly; then ConfigureServices and ConfigureContainer run each discovered IBootSetup
 * against a context built from those assemblies. Installers are found once, by creating every
 * public, concrete class with a parameterless constructor that implements IBootSetup, and they are
 * cached together with any added by hand. So AddAssembly and AddInstaller must be called before
 * the first ConfigureServices or ConfigureContainer call for their installers to take part.
 * ConfigureServices also registers IMoonlitApplication as a singleton that receives the
 * application boots the setups collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Humanizer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using MediatR;
using MediatR.NotificationPublishers;
using Microsoft.Extensions.Logging;

namespace Moonlit.Boot;

internal class MoonlitApplicationBuilder : IMoonlitApplicationBuilder
{
    /// <summary>
    /// Set by AddMoonlit and read back by GetMoonlit; it holds the most recently created builder.
    /// </summary>
    public static MoonlitApplicationBuilder Instance { get; set; }

    public string EnvironmentName { get; }
    public string ApplicationName { get; }

    public IConfiguration Configuration { get; }

    /// <summary>
    /// Kept in insertion order without duplicates, where a duplicate means the same assembly
    /// reference.
    /// </summary>
    private readonly IList<Assembly> _assemblies = new List<Assembly>();
    /// <summary>
    /// Installers registered through AddInstaller, placed after the scanned ones.
    /// </summary>
    private readonly IList<IBootSetup> _installedInstallers = new List<IBootSetup>();
    private readonly ConfigureHostBuilder _configureHostBuilder;
    private CancellationTokenSource _cancellationTokenSource;
    private List<IBootSetup> _installers;

    internal MoonlitApplicationBuilder(
        string envName,
        string name,
        IConfiguration configuration,
        IServiceCollection services,
        ConfigureHostBuilder configureHostBuilder

    )
    {
        _configureHostBuilder = configureHostBuilder;
        EnvironmentName = envName;
        ApplicationName = name;
        Configuration = configuration;
        Services = services;
        // Uses the process-wide token source, so this builder's token is cancelled together with
        // everything else that shares it.
        _cancellationTokenSource = MoonlitApplication.GlobalCancellationTokenSource;
        // Default assemblies are added during construction, so the builder can scan before any
        // caller adds more.
        foreach (var defaultAssembly in BootUtils.GetDefaultAssemblies())
        {
            AddAssembly(defaultAssembly);
        }
    }


    public IServiceCollection Services { get; }
    public CancellationToken CancellationToken => _cancellationTokenSource.Token;

    public IMoonlitApplicationBuilder AddAssembly(Assembly assembly)
    {
        // Skips an assembly that is already present, since scanning it twice would create its
        // installers twice.
        if (_assemblies.Any(x => ReferenceEquals(assembly, x)))
        {
            return this;
        }

        _assemblies.Add(assembly);
        Console.WriteLine($"add assembly {assembly.GetName()}");
        return this;
    }


    /// <summary>
    /// Passes a snapshot of the assemblies and the given container builder to each installer that
    /// implements IBootContainerSetup for this TContainerBuilder; OfType skips installers written
    /// for other builder types.
    /// </summary>
    public IMoonlitApplicationBuilder ConfigureContainer<TContainerBuilder>(TContainerBuilder containerBuilder)
    {
        var configureContainerContext = new ConfigureContainerContext<TContainerBuilder>();

        configureContainerContext.Assemblies = _assemblies.ToArray();
        configureContainerContext.ContainerBuilder = containerBuilder;
        configureContainerContext.Host = _configureHostBuilder;

        IEnumerable<IBootContainerSetup<TContainerBuilder>> setups =  GetAllModuleInstallers().OfType<IBootContainerSetup<TContainerBuilder>>();

        foreach (IBootContainerSetup<TContainerBuilder> setup in setups)
        {
            
            setup.ConfigureContainerBuilder(configureContainerContext);
        }


        return this;
    }

    public void ConfigureServices()
    {
        // Every installer's Setup runs with the same context, scanned installers first and then
        // manual ones, so later installers see the services and boots that earlier ones added.
        var context = new BootSetupContext();
        context.Assemblies = _assemblies.ToArray();
        context.Services = Services;
        context.Configuration = Configuration;
        context.Host = _configureHostBuilder;
        var installers = GetAllModuleInstallers();
        foreach (var installer in installers)
        {
            installer.Setup(context);
        }


        // The factory runs when IMoonlitApplication is first resolved, handing the application the
        // provider that resolved it and context.ApplicationBoots as the setups left it.
        Services.AddSingleton<IMoonlitApplication>(s =>
            new MoonlitApplication(
                ApplicationName,
                EnvironmentName,
                s,
                _cancellationTokenSource,
                context.ApplicationBoots
            )
        );
    }


    /// <summary>
    /// Builds the installer list on the first call and caches it. Only exported types count, so
    /// internal installers are ignored. One instance per type is created and shared by
    /// ConfigureServices and ConfigureContainer.
    /// </summary>
    List<IBootSetup> GetAllModuleInstallers()
    {
        if (_installers == null)
        {
            var list = _assemblies.SelectMany(assembly => assembly.GetExportedTypes())
                .Where(x => { return !x.IsAbstract && x.IsClass && typeof(IBootSetup).IsAssignableFrom(x); })
                .Where(x => x.GetConstructor(Type.EmptyTypes) != null).Select(x =>
                    (IBootSetup)Activator.CreateInstance(x)).ToList();

            list = list.Concat(_installedInstallers).ToList();
            _installers = list;
        }

        return _installers;
    }


    /// <summary>
    /// Takes effect only if called before the installer list is first built.
    /// </summary>
    public void AddInstaller(IBootSetup bootSetup)
    {
        _installedInstallers.Add(bootSetup);
    }
}
