/*
 * Static helpers for display: shortening text for a cell, clamping a date to the start or end of
 * its day, turning epoch seconds into local time, and formatting byte counts. The size methods
 * share the KB to TB constants, each a power of 1024, and test them from largest down so the first
 * match wins. Unit names and fonts come from a resource manager supplied by SummaryResources, and
 * any lookup throws when that manager cannot be obtained.
 */
using System;
using System.Resources;
using System.Text;

namespace NetHelpers {
  public class Helpers {
    #region fields and constants
    /// <summary>
    /// Binary multiples: KB is 1024, so TB is 1024^4, or 1,099,511,627,776 bytes.
    /// </summary>
    public static readonly ulong KB = 1024;
    public static readonly ulong MB = KB * 1024;
    public static readonly ulong GB = MB * 1024;
    public static readonly ulong TB = GB * 1024;
    #endregion
    #region main methods
    public static string FitStringToCell(string s) {
      if (String.IsNullOrEmpty(s))
        return String.Empty;

      // Strings over 65 characters are cut to 62 plus "...", so a 70-character string comes back
      // as exactly 65.
      if (s.Length > 65) {
        string s1 = s.Remove(62, s.Length - 62);
        s1 += "...";
        return s1;
      }
      return s;
    }
    public static DateTime MinimizeDate(DateTime date) {
      // Subtracting the current hour, minute and second gives midnight of the same day.
      DateTime dt = date.AddHours(-date.Hour);
      dt = dt.AddMinutes(-dt.Minute);
      dt = dt.AddSeconds(-dt.Second);
      return dt;
    }
    public static DateTime MaximizeDate(DateTime date) {
      // Adds what is left up to 23:59:59; each step reads the updated value, so the result stays
      // on the same day.
      DateTime dt = date.AddHours(23 - date.Hour);
      dt = dt.AddMinutes(59 - dt.Minute);
      dt = dt.AddSeconds(59 - dt.Second);
      return dt;
    }
    public static DateTime CTimeToDate(long CTime) {
      // CTime counts seconds from the Unix epoch, so 86400 gives one day after it; that time is
      // then shifted from UTC to the local zone.
      TimeSpan t = TimeSpan.FromTicks(CTime * TimeSpan.TicksPerSecond);
      DateTime d = new DateTime(1970, 1, 1).Add(t);
      return TimeZone.CurrentTimeZone.ToLocalTime(d);
    }
    /// <summary>
    /// 1536 returns KB (1024); values under 1024, including 0, return 1.
    /// </summary>
    public static ulong GetBytesTickFactor(ulong valueInBytes) {
      if (valueInBytes >= TB)
        return TB;
      if (valueInBytes >= GB)
        return GB;
      if (valueInBytes >= MB)
        return MB;
      if (valueInBytes >= KB)
        return KB;

      return 1;
    }
    public static string GetBytesTickFactorString(ulong valueInBytes) {
      if (valueInBytes >= TB)
        return NetHelpers.Helpers.GetResourceString("TERA_BYTE");
      if (valueInBytes >= GB)
        return NetHelpers.Helpers.GetResourceString("GIGA_BYTE");
      if (valueInBytes >= MB)
        return NetHelpers.Helpers.GetResourceString("MEGA_BYTE");
      if (valueInBytes >= KB)
        return NetHelpers.Helpers.GetResourceString("KILO_BYTE");

      return NetHelpers.Helpers.GetResourceString("BYTE");
    }
    public static string GetResourceString(string sStringName, bool rebrand = true) {
      ResourceManager rm = null;

      // The manager comes back through the ref argument; a false result throws instead of
      // returning null.
      if (!SummaryResources.GetResInstance(ref rm))
        throw new Exception("Failed to load resource file");

      string sString = rm.GetString(sStringName);
      return sString;
    }
    public static object GetResourceObject(string sObjectName) {
      ResourceManager rm = null;

      if (!SummaryResources.GetResInstance(ref rm))
        throw new Exception("Failed to load resource file");

      return rm.GetObject(sObjectName);
    }
    public static string GetFont() {
      try {
        // Major version 6 and above picks SEVEN_FONT; if that lookup throws, XP_FONT is tried, and
        // a failure there propagates.
        return GetResourceString(Environment.OSVersion.Version.Major >= 6 ? "SEVEN_FONT" : "XP_FONT");
      }
      catch {
        return GetResourceString("XP_FONT");
      }
    }
    public static string SizeFormat(ulong FileSize) {
      string strFileSize = "";

      ulong peta = (ulong)Math.Pow(1024, 6);

      // Only ulong.MaxValue is shown in exa units: MaxValue / 1024^6 is about 16, printed as "16".
      // Every other size of a terabyte or more stays in TB.
      if (FileSize == ulong.MaxValue)
        strFileSize = ((double)FileSize / peta).ToString("0.##") + " " + GetResourceString("EXA_BYTE");
      else if (FileSize >= TB)
        strFileSize = ((double)FileSize / TB).ToString("0.##") + " " + GetResourceString("TERA_BYTE");
      else if (FileSize >= GB)
        strFileSize = ((double)FileSize / GB).ToString("0.##") + " " + GetResourceString("GIGA_BYTE");
      else if (FileSize >= MB)
        strFileSize = ((double)FileSize / MB).ToString("0.##") + " " + GetResourceString("MEGA_BYTE");
      else if (FileSize >= KB) {
        // 1536 bytes gives "1.5" plus the KILO_BYTE text; "0.##" drops trailing zeros, so 2048
        // gives "2".
        strFileSize = ((double)FileSize / KB).ToString("0.##") + " " + GetResourceString("KILO_BYTE");
      } else
        strFileSize = String.Format("{0:0.##}", FileSize) + " " + GetResourceString("BYTE");

      return strFileSize;
    }
    #endregion
  }
}
