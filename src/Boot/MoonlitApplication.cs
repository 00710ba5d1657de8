/*
 * Running application object registered as a singleton. It carries the application and environment
 * names, the service provider and a cancellation token, and it runs the collected application
 * boots against the pipeline builder. The token comes from the source passed in, which the builder
 * sets to the process-wide GlobalCancellationTokenSource, so every holder observes the same
 * cancellation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.AspNetCore.Builder;

namespace Moonlit.Boot;

internal class MoonlitApplication : IMoonlitApplication
{
    /// <summary>
    /// One source shared by the whole process; cancelling it signals every token that the builder
    /// and the application hand out.
    /// </summary>
    public static CancellationTokenSource GlobalCancellationTokenSource { get; } = new();
    CancellationTokenSource _cancellationTokenSource;
    private readonly List<IApplicationBoot> _applicationBoots;

    public MoonlitApplication(
        string applicationName,
        string environmentName,
        IServiceProvider serviceProvider,
        CancellationTokenSource cancellationTokenSource,
        List<IApplicationBoot> applicationBoots
    )
    {
        ApplicationName = applicationName;
        EnvironmentName = environmentName;
        _cancellationTokenSource = cancellationTokenSource;
        _applicationBoots = applicationBoots;
        ServiceProvider = serviceProvider;
    }

    public string ApplicationName { get; }
    public string EnvironmentName { get; }
    public IServiceProvider ServiceProvider { get; internal set; }

    public CancellationToken CancellationToken => _cancellationTokenSource.Token;


    /// <summary>
    /// Runs each boot's Use in list order, which is the order in which the setups added them.
    /// </summary>
    public void Boot(IApplicationBuilder applicationBuilder)
    {
        foreach (var applicationBoot in _applicationBoots)
        {
            applicationBoot.Use(applicationBuilder);
        }
    }
}
