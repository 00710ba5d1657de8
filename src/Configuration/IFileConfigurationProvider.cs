/*
 * Contract for adding a named file, optional or required, to a configuration builder.
 */
using Microsoft.Extensions.Configuration;

namespace Moonlit.Configuration
{
    public interface IFileConfigurationProvider
    {
        void AddFile(IConfigurationBuilder configurationBuilder, string fileName, bool optionalFile);
    }
}
