/*
 * Wraps a System.Timers.Timer so that a tick raises Elapsed only when no earlier tick's handler is
 * still running; overlapping ticks are dropped, not queued. OnTimer claims a busy flag atomically,
 * checks the stop flag, raises the event with the signal time and logs any exception instead of
 * letting it escape, then clears the flag. Start and Stop set the stop flag and the inner timer
 * together.
 */
using Microsoft.Extensions.Logging;
using System.Threading;

namespace Moonlit.Timers;

/// <summary>
/// 线程安全的定时器，当前的定时未执行完成，下一个定时会跳过
/// </summary>
public class ConcurrentTimer
{
    private readonly ILogger _logger;
    private System.Timers.Timer _timer;
    private bool _isStoped;
    /// <summary>
    /// 0 means free and 1 means a handler is running; it is an int so Interlocked can swap it.
    /// </summary>
    private int _isInWork;

    /// <summary>
    /// Starts with an empty handler, so raising it needs no null check.
    /// </summary>
    public event ConcurrentTimerElapsedEventHandler Elapsed = (a, b) => { };

    public ConcurrentTimer(ILogger logger, double interval)
    {
        _logger = logger;
        _timer = new System.Timers.Timer();
        _timer.Elapsed += OnTimer;
        _timer.Interval = interval;
    }

    public double Interval
    {
        get => _timer.Interval;
        set => _timer.Interval = value;
    }

    public void Start()
    {
        _isStoped = false;
        _timer.Enabled = true;
    }

    void OnTimer(object? state, System.Timers.ElapsedEventArgs elapsedEventArgs)
    {
        // Exchange returns the old value, so only the tick that sees 0 runs, and a tick arriving
        // while the flag is 1 returns at once.
        if (Interlocked.Exchange(ref _isInWork, 1) == 0)
        {
            try
            {
                _logger.LogDebug($"locked");
                // A tick already dispatched by the timer can still arrive after Stop; this check
                // keeps it from raising Elapsed.
                if (_isStoped)
                {
                    _logger.LogDebug($"OnTimer return");
                    return;
                }
                _logger.LogDebug($"OnTimer executing");

                Elapsed(state, new ConcurrentTimerElapsedEventArgs(elapsedEventArgs.SignalTime));
                _logger.LogDebug($"OnTimer return");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Exception in onTimer");
            }
            finally
            {
                Interlocked.Exchange(ref _isInWork, 0);
                _logger.LogDebug($"unlocked");
            }
        }
    }

    public void Stop()
    {
        _isStoped = true;
        _timer.Enabled = false;
    }
}

public class ConcurrentTimerElapsedEventArgs
{
    public DateTime SignalTime { get; }

    public ConcurrentTimerElapsedEventArgs(DateTime signalTime)
    {
        this.SignalTime = signalTime;
    }
}
