/*
 * Wraps one fixed options value as an options monitor: every name and CurrentValue return that
 * same instance, and OnChange does not keep the listener.
 */
using Microsoft.Extensions.Options;

namespace Moonlit.Options
{
    /// <summary>
    /// 可空的<see cref="IOptionsMonitor{TOptions}"/>
    /// </summary>
    public class NullOptionsMonitor<T> : IOptionsMonitor<T>
    {
        private readonly T _options;

        public NullOptionsMonitor(T options)
        {
            _options = options;
        }

        public T Get(string name) => _options;

        public IDisposable OnChange(Action<T, string> listener) => new NullDisposable();

        public T CurrentValue => _options;
    }
}
