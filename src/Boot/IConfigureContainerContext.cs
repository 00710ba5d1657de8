/*
 * Context giving assembly information plus a typed container builder for configuration.
 */
namespace Moonlit.Boot
{
    public interface IConfigureContainerContext<TContainerBuilder> : IAssemblyContext
    {
        TContainerBuilder ContainerBuilder { get; }
    }
}
