using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Moonlit.Utility;

public static class TaskUtility
{
    /// <summary>
    /// 任务开始，如果异常不做处理
    /// </summary>
    public static void TryStart(this Task task)
    {
        // Start throws InvalidOperationException for tasks that are already started or completed,
        // or that came from Task.Run; that exception is ignored here.
        try
        {
            task.Start();
        }
        catch (InvalidOperationException)
        {
        }
    }

    /// <summary>
    /// Configures the task so that its continuation does not capture the original context.
    /// </summary>
    [DebuggerStepThrough]
    public static ConfiguredTaskAwaitable<TResult> AnyContext<TResult>(this Task<TResult> task)
    {
        // After the await, code resumes on a pool thread instead of the captured context.
        return task.ConfigureAwait(false);
    }

    /// <summary>
    /// Configures the task so that its continuation does not capture the original context.
    /// </summary>
    [DebuggerStepThrough]
    public static ConfiguredTaskAwaitable AnyContext(this Task task)
    {
        return task.ConfigureAwait(false);
    }
}
