using System;
using System.Collections.Generic;

namespace WpfApp1
{
    /// <summary>
    /// State shared by the window and the pages. Nothing here creates a WPF object.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// The data folder every page is read from, with a trailing separator: the program's own
        /// folder, where the build copies the Data folder.
        /// </summary>
        public static string ADDRESS = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Parsed page configs (Polozka), keyed by their path relative to ADDRESS.
        /// </summary>
        public static Dictionary<string, dynamic> dictConfigs = new Dictionary<string, dynamic>();

        /// <summary>
        /// Config of the page shown; the window starts on the home page.
        /// </summary>
        public static string ActualFile = "smile.txt";

        /// <summary>
        /// Pages moved through, the home page first, as the Home button leaves it.
        /// </summary>
        public static List<string> path = new List<string> { "smile" };

        public static List<string> array_of_areas = new List<string>();
        public static List<string> destinations_from_panel = new List<string>();
        public static bool PanelOpened = false;
        public static int COUNTER = 0;
        public static string mesto;
        public static Pomoc pomoc = new Pomoc();
        public static WMPLib.WindowsMediaPlayer wplayer = new WMPLib.WindowsMediaPlayer();

        /// <summary>
        /// Shown joke; jokes run from 1.
        /// </summary>
        public static int idxVtip = 1;

        /// <summary>
        /// Lines of each .inf file of the open entertainment category: [0] title, [1] file name.
        /// </summary>
        public static List<List<string>> zabava = new List<List<string>>();

        public static string passDest;
        public static string prevDestination;
        public static string prevKeyword;
        public static string skypeName;
        public static bool fromSkype = false;
        public static List<Alarm> AlarmsList = new List<Alarm>();
    }

    /// <summary>
    /// A point in percent of the page's size.
    /// </summary>
    public class Area
    {
        public double Cx;
        public double Cy;
    }

    /// <summary>
    /// One page config: its image and the actions of its areas and defaults.
    /// </summary>
    public class Polozka
    {
        public string img;
        public List<Akcia> ListAkcie;
        public List<Akcia> ListDefaultAkcie;
    }

    public class Akcia
    {
        public string keyword;
        public string destination;
        public string area;
    }
}
