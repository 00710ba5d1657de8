/*
 * Setup step that also receives the container builder when ConfigureContainer is called with this
 * exact TContainerBuilder.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Moonlit.Boot;

public interface IBootContainerSetup<TContainerBuilder> : IBootSetup
{
    public void ConfigureContainerBuilder(IConfigureContainerContext<TContainerBuilder> context);
}
