using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;

namespace Moonlit;

/// <summary>
/// 系统时钟
/// </summary>
public interface ISystemClock
{
    /// <summary>
    /// 获取本地当前的时间 DateTime
    /// </summary>
    DateTime Now();

    /// <summary>
    /// 获取 UTC 格式的当前时间 DateTime
    /// </summary>
    DateTime UtcNow();

    /// <summary>
    /// Current time as an offset value.
    /// </summary>
    DateTimeOffset OffsetNow();

    DateTimeOffset OffsetUtcNow();

    /// <summary>
    /// 暂停线程
    /// </summary>
    void Sleep(int milliseconds);

    /// <summary>
    /// 暂停线程
    /// </summary>
    Task SleepAsync(int milliseconds, CancellationToken ct);

    /// <summary>
    /// Offset between the local time zone and UTC.
    /// </summary>
    TimeSpan TimeZoneOffset();
}
