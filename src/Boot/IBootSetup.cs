/*
 * Contracts for boot setup: IBootSetup.Setup receives a context that extends IAssemblyContext with
 * the service collection, a settable configuration, AddBoot registration and logging.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Moonlit.Boot
{
    public interface IBootSetup
    {
        void Setup(IBootSetupContext context);
    }

    public interface IBootSetupContext : IAssemblyContext
    {
        IServiceCollection Services { get; }
        IConfiguration Configuration { get; set; }
        void AddBoot(IApplicationBoot applicationBoot);
        void Log(string message);
    }
}
