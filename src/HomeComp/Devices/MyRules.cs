using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using HomeComp.GUI;
using WpfApp1;

namespace HomeComp.Devices
{
    /// <summary>
    /// Rules that raise a notice while a device's value meets a comparison.
    /// </summary>
    public class MyRules
    {
        private class Pravidlo
        {
            public string kluc;
            public string zariadenie;
            public char op;
            public double cislo;
            public string oznam;
            public bool plati = false;
        }

        private static List<Pravidlo> pravidla = new List<Pravidlo>();

        /// <summary>
        /// Reads pravidla/pravidla.txt under Globals.ADDRESS: lines of "pravidlo: &lt;device&gt;
        /// &lt;, &gt; or = &lt;number&gt; - &lt;level&gt;;&lt;header&gt;;&lt;text&gt;". The comparison is the
        /// notice's key.
        /// </summary>
        public static void LoadAllRules()
        {
            pravidla.Clear();
            foreach (string line in File.ReadAllLines(Globals.ADDRESS + "pravidla/pravidla.txt"))
            {
                if (line.Split(':')[0].Trim() != "pravidlo")
                    continue;
                string rest = line.Substring(line.IndexOf(':') + 1);
                string podmienka = rest.Substring(0, rest.IndexOf(" - ")).Trim();
                int op = podmienka.IndexOfAny(new[] { '<', '>', '=' });
                pravidla.Add(new Pravidlo
                {
                    kluc = podmienka.Replace(" ", string.Empty),
                    zariadenie = podmienka.Substring(0, op).Trim(),
                    op = podmienka[op],
                    cislo = double.Parse(podmienka.Substring(op + 1).Trim(), CultureInfo.InvariantCulture),
                    oznam = rest.Substring(rest.IndexOf(" - ") + 3).Trim()
                });
            }
        }

        /// <summary>
        /// A rule that becomes true raises its notice (ADD), one that becomes false takes it away
        /// (OUT); nothing is sent while a rule stays as it was. A device with no value meets no
        /// comparison.
        /// </summary>
        public static void Process()
        {
            foreach (Pravidlo p in pravidla)
            {
                long? hodnota = MyData.devicesOC.FirstOrDefault(d => d.Name == p.zariadenie)?.Value;
                bool plati = p.op == '<' ? hodnota < p.cislo : p.op == '>' ? hodnota > p.cislo : hodnota == p.cislo;
                if (plati == p.plati)
                    continue;
                p.plati = plati;
                RequestInfo.CmdProcess(plati ? "ADD;" + p.kluc + ";" + p.oznam : "OUT;" + p.kluc);
            }
        }
    }
}
