using System;
using System.Globalization;
using System.IO;

namespace WpfApp1
{
    public class Alarm
    {
        /// <summary>
        /// pondeli … nedele, or none.
        /// </summary>
        public string day;

        /// <summary>
        /// The short time string of the culture the program runs in, as DateTime.ToShortTimeString
        /// gives it.
        /// </summary>
        public string time;

        public bool done = false;
        public string note;
    }

    public static class Alarms
    {
        /// <summary>
        /// Fills Globals.AlarmsList from alarm/alarm.txt: a first line, then one line per alarm,
        /// "&lt;day&gt; &lt;H.mm&gt; &lt;note&gt;: &lt;what to show&gt;". The time has no ':', since the
        /// alarm timer reads what follows the line's first ':'.
        /// </summary>
        public static void Load()
        {
            string[] lines = File.ReadAllLines(Globals.ADDRESS + "alarm/alarm.txt");
            for (int i = 1; i < lines.Length; i++)
            {
                string[] casti = lines[i].Split(':')[0].Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                Globals.AlarmsList.Add(new Alarm
                {
                    day = casti[0],
                    time = DateTime.ParseExact(casti[1], "H.mm", CultureInfo.InvariantCulture).ToShortTimeString(),
                    note = casti.Length > 2 ? casti[2] : string.Empty
                });
            }
        }
    }
}
