/*
 * Keeps the notices as a list ordered by level, highest first, and shows the top one in the main
 * window. CmdProcess takes semicolon-separated lines: CLR empties the list,
 * ADD;key;level;header;text adds a notice unless its key is already there, and OUT;key removes
 * one. Any other command is ignored. infos is the list that is read, and Infos holds the same
 * items in the same order; each change edits or rebuilds both before ShowLastInfo redraws.
 * ShowNextInfo drops the top notice so the next one shows.
 */
using System.Collections.Generic;
using System.Linq;

namespace HomeComp.GUI
{
    public class RequestInfo
    {
        public class InfoItem
        {
            public string Key = string.Empty;
            public int Level = 0;
            public string Header = string.Empty;
            public string Text = string.Empty;

            public override string ToString()
            {
                return "Key: " + Key + " / Level: " + Level + " / Test: " + Header + " + " + Text;
            }
        }

        static RequestInfo()
        {
            infos = new List<InfoItem>();
            Infos = new System.Collections.ObjectModel.ObservableCollection<InfoItem>();
        }

        public static List<InfoItem> infos;
        public static System.Collections.ObjectModel.ObservableCollection<InfoItem> Infos;


        public static void CmdProcess(string param)
        {

            string[] prms = param.Split(';');

            switch (prms[0].Trim())
            {
                case "CLR":
                    infos.Clear();
                    Infos.Clear();
                    ShowLastInfo();
                    return;
                case "ADD":
                    break;
                case "OUT":
                    // A key that is not found removes nothing, but the display is still redrawn.
                    InfoItem findInfo = infos.Find(item => item.Key == prms[1].Trim());
                    if (findInfo != null)
                    {
                        infos.Remove(findInfo);
                        Infos.Remove(findInfo);
                    }

                    ShowLastInfo();
                    return;
                default:
                    return;
            }


            InfoItem actInfo = infos.Find(item => item.Key == prms[1].Trim());
            if (actInfo == null)
            {
                // A repeated key keeps its first level and texts, so the new line only re-sorts
                // and redraws. Example: ADD;Teplota>30;2;Horko;Otvor okno gives Key Teplota>30,
                // Level 2, Header Horko.
                infos.Add(new InfoItem { Key = prms[1].Trim(), Level = int.Parse(prms[2].Trim()), Header = prms[3].Trim(), Text = prms[4].Trim() });
            }

            // OrderByDescending is stable, so notices of equal level keep the order they arrived
            // in; infos becomes a new list each time.
            infos = infos.OrderByDescending(item => item.Level).ToList();

            Infos.Clear();
            // The lambda always returns true, so All walks every item and Infos ends up in the
            // same order as infos.
            infos.All(item => { Infos.Add(item); return true; });

            ShowLastInfo();

        }

        public static void ShowLastInfo()
        {
            if (Infos.Count == 0) Zobrazeni.ToNormal();
            else
            {
                Zobrazeni.SetZobrazeni(Zobrazeni.EnZobrazeniType.Info);

                InfoItem first = infos.First();

                Zobrazeni.mainWindow.tbInfoCount.Text = "Pocet:" + Infos.Count.ToString();
                Zobrazeni.mainWindow.tbInfoHeader.Text = first.Header + " [" + first.Level + "]";
                Zobrazeni.mainWindow.tbInfoText.Text = first.Text.Replace("|", "\n");

                // The thresholds are tried from red down to green, and the first one the level
                // reaches sets the colour; a level below all of them gives white.
                if (first.Level >= Zobrazeni.numColorRed)
                    Zobrazeni.mainWindow.recInfoImageBack.Fill = System.Windows.Media.Brushes.Red;
                else if (first.Level >= Zobrazeni.numColorBlue)
                    Zobrazeni.mainWindow.recInfoImageBack.Fill = System.Windows.Media.Brushes.Blue;
                else if (first.Level >= Zobrazeni.numColorGreen)
                    Zobrazeni.mainWindow.recInfoImageBack.Fill = System.Windows.Media.Brushes.Green;
                else
                    Zobrazeni.mainWindow.recInfoImageBack.Fill = System.Windows.Media.Brushes.White;

            }
        }

        public static void ShowNextInfo()
        {
            if (infos.Count > 0)
            {
                Infos.RemoveAt(0);
                infos.RemoveAt(0);
            }

            if (infos.Count > 0)
                ShowLastInfo();
            else
            {
                Zobrazeni.SetZobrazeni(Zobrazeni.EnZobrazeniType.Intro);
            }

        }
    }
}
