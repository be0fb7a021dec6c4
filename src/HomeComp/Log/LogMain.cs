using System;
using System.IO;
using WpfApp1;

namespace HomeComp.Log
{
    /// <summary>
    /// Logs device values in the form the charts page reads: lines of "&lt;time&gt; &lt;value&gt;" in
    /// Log/Rok yyyy/Mesic MM/Den dd/&lt;name&gt;.txt.
    /// </summary>
    public class LogMain
    {
        private static string koren;

        /// <summary>
        /// Sets the log folder under Globals.ADDRESS.
        /// </summary>
        public static void Init()
        {
            koren = Globals.ADDRESS + "Log/";
        }

        /// <summary>
        /// The folder of the day's logs, which the charts page reads.
        /// </summary>
        public static string Folder(DateTime den)
        {
            return koren + den.ToString("'Rok 'yyyy'/Mesic 'MM'/Den 'dd");
        }

        /// <summary>
        /// Appends the value to today's file of the name.
        /// </summary>
        public static void Write(string name, string value)
        {
            DateTime now = DateTime.Now;
            string folder = Folder(now);
            Directory.CreateDirectory(folder);
            File.AppendAllText(folder + "/" + name + ".txt", now.ToString("HH:mm:ss") + " " + value + Environment.NewLine);
        }
    }
}
