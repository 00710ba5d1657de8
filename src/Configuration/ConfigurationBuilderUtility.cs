using System.IO;
using Microsoft.Extensions.Configuration;

namespace Moonlit.Configuration
{
    public static class ConfigurationBuilderUtility
    {
        /// <summary>
        /// Adds .yaml and .yml files as YAML sources and other files, such as .json, as JSON
        /// sources.
        /// </summary>
        public static IConfigurationBuilder AddConfigurationFile(this IConfigurationBuilder builder, string path, bool optional, bool reloadOnChange)
        {
            var extension = Path.GetExtension(path);
            return extension == ".yaml" || extension == ".yml"
                ? builder.AddYamlFile(path, optional, reloadOnChange)
                : builder.AddJsonFile(path, optional, reloadOnChange);
        }
    }
}
