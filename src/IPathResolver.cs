/*
 * Contract that maps a given path string to a resolved path.
 */
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Options;

namespace Moonlit
{
    public interface IPathResolver
    {
        string Resolve(string path);
    }
}
