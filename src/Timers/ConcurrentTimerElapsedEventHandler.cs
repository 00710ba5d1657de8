/*
 * Delegate signature receiving an object state and ConcurrentTimerElapsedEventArgs.
 */
using System;

namespace Moonlit.Timers
{
    public delegate void ConcurrentTimerElapsedEventHandler(Object state, ConcurrentTimerElapsedEventArgs elapsedEventArgs);
}
