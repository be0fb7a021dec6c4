using System;
using System.Text;

namespace WpfApp1
{
    public static class fun
    {
        /// <summary>
        /// OpenWeatherMap's dt, Unix seconds in UTC, in local time.
        /// </summary>
        public static DateTime getDate(double dt)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(dt).ToLocalTime();
        }

        /// <summary>
        /// The forecast's text as read with the default encoding, read back as UTF-8.
        /// </summary>
        public static string decodeToUTF8(string text)
        {
            return Encoding.UTF8.GetString(Encoding.Default.GetBytes(text));
        }
    }
}
