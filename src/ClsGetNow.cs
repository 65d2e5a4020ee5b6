using System;
using System.Globalization;

/// <summary>
/// The time now in the site's zone.
/// </summary>
public class ClsGetNow
{
    /// <summary>
    /// timeZone is in hours from UTC, for example "8".
    /// </summary>
    public static DateTime GetNowTimeZone(string timeZone)
    {
        return DateTime.UtcNow.AddHours(double.Parse(timeZone, CultureInfo.InvariantCulture));
    }
}
