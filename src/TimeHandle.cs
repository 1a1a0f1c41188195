using System;

/// <summary>
/// 时间工具: unix timestamps in seconds and countdown text.
/// </summary>
public class TimeHandle
{
    private static TimeHandle instance;
    public static TimeHandle Instance { get { return instance ?? (instance = new TimeHandle()); } }

    public long GetTimeStamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public DateTime GetDateTimeByTimestamp(long timeStamp)
    {
        return DateTimeOffset.FromUnixTimeSeconds(timeStamp).LocalDateTime;
    }

    //秒数转 "hh:mm:ss", e.g. 300 -> "00:05:00"
    public string ParseSecond(int second)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second % 3600 / 60, second % 60);
    }
}
