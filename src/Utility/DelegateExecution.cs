using System.Collections.Concurrent;

namespace Moonlit.Utility;

public class DelegateExecution : IDelegateExecution
{
    private readonly ConcurrentDictionary<string, Task> _actions = new();

    public void Delay(TimeSpan ts, Action fn)
    {
        var id = Guid.NewGuid().ToString("N");

        // The last continuation removes the entry once fn has run, even if fn threw. It is attached
        // after the entry is added, so a short delay cannot remove it before it is there.
        var task = Task.Delay(ts)
            .ContinueWith(t => fn());
        _actions.TryAdd(id, task);
        task.ContinueWith(t => _actions.TryRemove(id, out _));
    }

    public void DelayAsync(TimeSpan ts, Func<Task> fn)
    {
        var id = Guid.NewGuid().ToString("N");

        // Unwrap waits for the task fn returns, so the entry is removed only once fn completes.
        var task = Task.Delay(ts).ContinueWith(t => fn()).Unwrap();
        _actions.TryAdd(id, task);
        task.ContinueWith(t => _actions.TryRemove(id, out _));
    }

    public void Dispose()
    {
    }
}
