/*
 * Scanned for and created during app configuration so it can add or inspect configuration sources.
 */
using Microsoft.AspNetCore.Builder;

namespace Moonlit.Boot;

public interface IBootConfigure
{
    void Configure(IBootConfigureContext context);
}
