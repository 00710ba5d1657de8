/*
 * Contract taking a TimeSpan with either an Action or a Task-returning function; both methods
 * return void.
 */
using System;
using System.Threading.Tasks;

namespace Moonlit.Utility
{
    public interface IDelegateExecution
    {
        void Delay(TimeSpan ts, Action fn);
        void DelayAsync(TimeSpan ts, Func<Task> fn);
    }
}
