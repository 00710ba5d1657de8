namespace Moonlit.Utility;

public static class DateTimeUtility
{
    public static bool IsBirthday(this DateTime birthDate, DateTime today)
    {
        return birthDate.Month == today.Month && birthDate.Day == today.Day;
    }

    public static long ToTimestamp(this DateTime now)
    {
        // Seconds since the Unix epoch, rounded by Convert to the nearest whole second. A local
        // time is converted to UTC first; a UTC or unspecified time is taken as UTC.
        var utc = now.Kind == DateTimeKind.Local ? now.ToUniversalTime() : now;
        return Convert.ToInt64((utc - DateTime.UnixEpoch).TotalSeconds);
    }
}
