using System.Globalization;

namespace DataAccess.Utilities;

public static class DateUtility
{
    /// <summary>
    /// Throws FormatException unless the text matches the pattern exactly, e.g. "2024-03-05
    /// 14:07:09".
    /// </summary>
    public static DateTime GetDate(this string date)
    {
        return DateTime.ParseExact(date, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Writes the same pattern GetDate reads, with the same invariant culture.
    /// </summary>
    public static string GetString(DateTime date)
    {
        return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
}
