/*
 * Exposes the running application's names, its shared cancellation token and its service provider
 * to other services.
 */
using System;
using System.Threading;

namespace Moonlit;

/// <summary>
/// 应用程序
/// </summary>
public interface IMoonlitApplication
{
    string ApplicationName { get; }
    string EnvironmentName { get; }

    CancellationToken CancellationToken { get; }
    IServiceProvider ServiceProvider { get; }

 
}
