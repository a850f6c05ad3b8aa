using System;
using System.Collections.Generic;

/// <summary>
/// Time spans and their display, enum parsing, random ranges from config text.
/// </summary>
public static class Utils
{
    private static readonly Random random = new Random();

    /// <summary>
    /// Whole seconds from one time to another; negative once "to" has passed.
    /// </summary>
    public static int GetTimeSpanByTotalSeconds(DateTime from, DateTime to)
    {
        double seconds = (to - from).TotalSeconds;
        return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, seconds));
    }

    /// <summary>
    /// As above with "to" as text; text that does not parse counts as long past.
    /// </summary>
    public static int GetTimeSpanByTotalSeconds(DateTime from, string to)
    {
        DateTime toTime;
        if (!DateTime.TryParse(to, out toTime))
            toTime = DateTime.MinValue;
        return GetTimeSpanByTotalSeconds(from, toTime);
    }

    /// <summary>
    /// "1d 02:03:04", "02:03:04" or "03:04"; shortFormat gives only the largest unit ("1d", "2h",
    /// "3m", "4s"). Negative counts as 0.
    /// </summary>
    public static string GetStringTimeByTotalSeconds(int totalSeconds, bool shortFormat = false)
    {
        TimeSpan span = TimeSpan.FromSeconds(Math.Max(0, totalSeconds));
        if (shortFormat)
        {
            if (span.Days > 0) return span.Days + "d";
            if (span.Hours > 0) return span.Hours + "h";
            if (span.Minutes > 0) return span.Minutes + "m";
            return span.Seconds + "s";
        }
        if (span.Days > 0)
            return string.Format("{0}d {1:00}:{2:00}:{3:00}", span.Days, span.Hours, span.Minutes, span.Seconds);
        if (span.Hours > 0)
            return string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
        return string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
    }

    public static string GetStringTimeByTimeSpan(DateTime from, DateTime to, bool shortFormat = false)
    {
        return GetStringTimeByTotalSeconds(GetTimeSpanByTotalSeconds(from, to), shortFormat);
    }

    public static string GetStringTimeByTimeSpan(DateTime from, string to, bool shortFormat = false)
    {
        return GetStringTimeByTotalSeconds(GetTimeSpanByTotalSeconds(from, to), shortFormat);
    }

    /// <summary>
    /// "min-max" (separator given) gives a random value from min to max, both included; a single
    /// value gives itself.
    /// </summary>
    public static T RandomMinMaxFromString<T>(string value, char separator)
    {
        string[] parts = value.Split(separator);
        double min = double.Parse(parts[0].Trim(), System.Globalization.CultureInfo.InvariantCulture);
        double max = parts.Length > 1 ? double.Parse(parts[1].Trim(), System.Globalization.CultureInfo.InvariantCulture) : min;
        if (max < min)
        {
            double t = min; min = max; max = t;
        }
        object result;
        if (typeof(T) == typeof(float) || typeof(T) == typeof(double))
            result = min + random.NextDouble() * (max - min);
        else
            result = (double)random.Next((int)min, (int)max + 1);
        return (T)Convert.ChangeType(result, typeof(T));
    }

    public static T EnumParse<T>(string value) where T : struct
    {
        return (T)Enum.Parse(typeof(T), value, true);
    }

    public static void Swap<T>(IList<T> list, int indexA, int indexB)
    {
        T tmp = list[indexA];
        list[indexA] = list[indexB];
        list[indexB] = tmp;
    }
}
