using System.Collections.Concurrent;

namespace Moonlit.Utility;

public class DelegateExecution : IDelegateExecution
{
    private readonly ConcurrentDictionary<string, Task> _actions = new();

    public void Delay(TimeSpan ts, Action fn)
    {
        var id = Guid.NewGuid().ToString("N");

        // The last continuation removes the entry once fn has run, even if fn threw.
        var task = Task.Delay(ts)
            .ContinueWith(t => fn())
            .ContinueWith(t => _actions.TryRemove(id, out _));
        _actions.TryAdd(id, task);
    }

    public void DelayAsync(TimeSpan ts, Func<Task> fn)
    {
        var id = Guid.NewGuid().ToString("N");

        // The async lambda's continuation ends at fn's first await, so removal can come before fn
        // completes.
        var task = Task.Delay(ts).ContinueWith(async t => await fn()).ContinueWith(t => _actions.TryRemove(id, out _));
        _actions.TryAdd(id, task);
    }

    public void Dispose()
    {
    }
}
