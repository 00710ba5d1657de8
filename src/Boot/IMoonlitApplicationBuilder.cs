/*
 * Application builder contract exposing names, services and a cancellation token; AddAssembly and
 * ConfigureContainer return the builder for chaining, while AddInstaller and ConfigureServices
 * return void.
 */
using Microsoft.Extensions.DependencyInjection;

using System.Reflection;

namespace Moonlit.Boot
{
    public interface IMoonlitApplicationBuilder
    {
        string EnvironmentName { get; }
        string ApplicationName { get; }
        IServiceCollection Services { get; }
        CancellationToken CancellationToken { get; }
        void AddInstaller(IBootSetup optionsBootSetup);
        IMoonlitApplicationBuilder AddAssembly(Assembly assembly);
        IMoonlitApplicationBuilder ConfigureContainer<TContainerBuilder>(TContainerBuilder containerBuilder);
        void ConfigureServices();
    }
}
