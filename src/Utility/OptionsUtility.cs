/*
 * Wraps a fixed options value in an IOptionsMonitor through NullOptionsMonitor.
 */
using Microsoft.Extensions.Options;
using Moonlit.Options;

namespace Moonlit.Utility;

public static class OptionsUtility
{
    public static IOptionsMonitor<T> AsOptionsMonitor<T>(T target)
    {
        return new NullOptionsMonitor<T>(target);
    }
}
