/*
 * Main window of a home-control program. On load it binds the shared lists and starts logging, the
 * display, command handling, device configs, rules and a serial port. It also starts a one-second
 * dispatcher timer that drains the input queue and runs the rules. It then parses every .txt
 * screen config under Globals.ADDRESS into Globals.dictConfigs, reads the help-mail settings and
 * starts background timers for alarms, weather and downloaded entertainment content. Clicks are
 * turned into percentages of the grid and matched against the areas of the current screen's
 * actions. The back and home buttons walk Globals.path, and the user button bar is dispatched by
 * the grid's Tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Speech.Synthesis;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using HomeComp.Common;
using HomeComp.Devices;
using HomeComp.Drivers;
using Extra.InternetRadio;
using HomeComp.GUI;
using HomeComp.Log;
using LiveCharts;
using LiveCharts.Wpf;
using Newtonsoft.Json;
using SKYPE4COMLib;
using WpfApp1;
using Alarm = WpfApp1.Alarm;
using FileInfo = System.IO.FileInfo;
using Zobrazeni = HomeComp.GUI.Zobrazeni;

namespace HomeCompWin
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class Aplikace : Window
    {
        #region atributy

        /// <summary>
        /// Set by the constructor to the most recently created window, so static code elsewhere can
        /// reach its controls through Aplikace.app.
        /// </summary>
        public static Aplikace app = null;

        /// <summary>
        /// Ticks on the UI thread once per second and drives TimerOnTick, so rule processing never
        /// needs Dispatcher.Invoke.
        /// </summary>
        System.Windows.Threading.DispatcherTimer timer =
            new System.Windows.Threading.DispatcherTimer {Interval = TimeSpan.FromMilliseconds(1000)};


        /// <summary>
        /// Countdown of dispatcher ticks between rule runs; with 10 and a one-second interval,
        /// rules run at least every ten seconds even when no event arrives.
        /// </summary>
        int delicka = 10;

        #endregion

        public Aplikace()
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so anything reading app already finds the named
            // controls created.
            app = this;
        }

        /// <summary>
        /// Tests whether a click, given in percent of the grid, lies inside a rectangle written as
        /// "x1,y1;x2,y2" with '.' decimals. x must lie between x1 and x2 ascending, and y between
        /// y1 and y2 descending, so the first point has the larger y. For example, "10,80;40,20"
        /// with a click at (25,50) gives 10&lt;=25&lt;=40 and 80&gt;=50&gt;=20, so it returns true.
        /// A string without ';' throws on s[1] and ends in the catch, returning false.
        /// </summary>
        public bool check_area(WpfApp1.Area clicked, string area)
        {
            WpfApp1.Area _a = new WpfApp1.Area();
            WpfApp1.Area _b = new WpfApp1.Area();

            string[] s = area.Split(';');

            try //ak je zle napisana oblast, vyhodi to chybu a nepojde do lavej vetvy ife
            {
                // Each corner must have exactly two comma-separated parts, otherwise the area is
                // rejected without parsing.
                if (s[0].Split(',').Length != 2 || s[1].Split(',').Length != 2 || s.Length != 2)
                {
                    System.Diagnostics.Debug.Print("ERROR: AREA IS WRONGLY TYPED 2");
                    return false;
                }

                // Invariant format keeps '.' as the decimal point whatever the system culture; a
                // part that does not parse leaves its coordinate at 0 instead of failing.
                double.TryParse(s[0].Split(',')[0], System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo, out _a.Cx);
                double.TryParse(s[0].Split(',')[1], System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo, out _a.Cy);

                double.TryParse(s[1].Split(',')[0], System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo, out _b.Cx);
                double.TryParse(s[1].Split(',')[1], System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo, out _b.Cy);

                System.Diagnostics.Debug.Print(_a.Cx + " " + _a.Cy + " " + _b.Cx + " " + _b.Cy + ",clicked: " + clicked.Cx + " " + clicked.Cy);


                // The x range is inclusive and ascending while the y range is inclusive and
                // descending, matching Cy being measured from the top of the grid.
                if (_a.Cx <= clicked.Cx && clicked.Cx <= _b.Cx && _a.Cy >= clicked.Cy && clicked.Cy >= _b.Cy)
                {
                    System.Diagnostics.Debug.Print("in area for action");


                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                System.Diagnostics.Debug.WriteLine("ERROR: AREA IS WRONGLY TYPED");

                return false;
            }
        }

        /// <summary>
        /// Downloads the current weather for a city as JSON in metric units and deserializes it
        /// into weather_info.root; network errors from DownloadString propagate to the caller.
        /// </summary>
        private weather_info.root GetWeather(string city)
        {
            using (WebClient wc = new WebClient())
            {
                var json = wc.DownloadString("http://api.openweathermap.org/data/2.5/weather?q=" + city +
                                             "&appid=YOUR_OPENWEATHERMAP_APPID&units=metric&cnt=6");
                weather_info.root Info = JsonConvert.DeserializeObject<weather_info.root>(json);
                return Info;
            }
        }

        /// <summary>
        /// Returns WF.forecast while it is less than two and a half hours old, otherwise downloads
        /// a fresh forecast. For example, with WF.updated at 8:00 the cache is returned until
        /// 10:30. This method does not write WF.updated or WF.forecast itself; Window_Loaded sets
        /// both after its call and TimerWeather_Elapsed stores the returned forecast.
        /// </summary>
        public weatherForecast GetForcast(string city)
        {
            using (WebClient wc = new WebClient())
            {
                // The download is skipped entirely when the cached forecast is still valid, so the
                // WebClient is created but unused in that case.
                if (WF.forecast != null && WF.updated.AddHours(2).AddMinutes(30) >= DateTime.Now)
                    return WF.forecast;
                var json = wc.DownloadString("http://api.openweathermap.org/data/2.5/forecast?q=" + city +
                                             "&appid=YOUR_OPENWEATHERMAP_APPID&units=metric&lang=cz");
                //OpenWeatherMap
                weatherForecast Info = JsonConvert.DeserializeObject<weatherForecast>(json);
                return Info;
            }
        }

        /// <summary>
        /// Lists the names of installed voices that are enabled, in the order the synthesizer
        /// reports them. Callers pick entry 2, so they need at least three enabled voices or
        /// SelectVoice is never reached because indexing throws.
        /// </summary>
        public static string[] GetVoices()
        {
            using SpeechSynthesizer synth = new SpeechSynthesizer();
            List<string> voices = new List<string>();

            var v = synth.GetInstalledVoices();
            foreach (var voice in v)
            {
                if (voice.Enabled)
                {
                    voices.Add(voice.VoiceInfo.Name);
                }
            }

            return voices.ToArray();
        }

        /// <summary>
        /// Startup sequence, run once on the UI thread. The data bindings, logging and display come
        /// first, then commands, configs and rules, then the timers. After those, screen configs
        /// are parsed, the weather city is read from the parsed weather config, and the help
        /// settings, the Skype client and the alarms follow. Steps that read Globals.dictConfigs
        /// must run after the config scan.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The list views are bound to shared collections before anything fills them, so later
            // additions appear without rebinding.
            lwDevices.ItemsSource = MyData.devicesOC;
            lwRewuestInfos.ItemsSource = RequestInfo.Infos;

            LogMain.Init();
            Zobrazeni.Init(this);
            // The intro view is shown while the remaining startup steps run.
            Zobrazeni.SetZobrazeni(Zobrazeni.EnZobrazeniType.Intro);

            MyCmds.Init(this);

            MyData.LoadDeviceConfigs(null);
            MyRules.LoadAllRules();

            MySerialPort.Start("COM10");

            // The dispatcher timer is started only after device configs and rules are loaded, so
            // its first rule run already has them.
            timer.Tick += TimerOnTick;
            timer.Start();


            // A full-screen start image is laid over the whole grid by spanning every row and
            // column that exists at this point.
            Image image = new Image();
            BitmapImage bImage = new BitmapImage(new Uri(Globals.ADDRESS + "smile.jpg"));
            image.Source = bImage;
            Grid.SetRow(image, 0);
            Grid.SetRowSpan(image, myGrid.RowDefinitions.Count);
            Grid.SetColumn(image, 0);
            Grid.SetColumnSpan(image, myGrid.ColumnDefinitions.Count);
            myGrid.Children.Add(image);


            SpeechSynthesizer speaker = new SpeechSynthesizer();
            var voices = GetVoices();
            speaker.SelectVoice(voices[2]);


            // These timers raise Elapsed on thread-pool threads, not the UI thread, so their
            // handlers reach controls through Dispatcher.Invoke. The intervals are 10 s for
            // alarms, 150 s for weather and 7,200,000 ms, i.e. two hours, for content.
            System.Timers.Timer timerAlarm = new System.Timers.Timer();
            timerAlarm.Interval = 10000;
            timerAlarm.Elapsed += TimerAlarm_Elapsed;
            timerAlarm.Start();

            System.Timers.Timer timerWeather = new System.Timers.Timer();
            timerWeather.Interval = 150000;
            timerWeather.Elapsed += TimerWeather_Elapsed;
            timerWeather.Enabled = true;

            System.Timers.Timer timerVtipy = new System.Timers.Timer();            
            timerVtipy.Interval = 7200000;
            timerVtipy.Elapsed += TimerVtipy_Elapsed;
            timerVtipy.Enabled = true;

            // Scans each folder under ADDRESS for .txt configs and the folders one level below it,
            // so configs two levels deep are parsed too; deeper levels are not visited.
            string[] Dirs = Directory.GetDirectories(Globals.ADDRESS);
            string dirName = new DirectoryInfo(Globals.ADDRESS).Name;
            for (int i = 0; i < Dirs.Length; i++)
            {
                // Keeps only the last path segment, e.g. "...\Data\spotrebice" becomes
                // "spotrebice".
                string Dir = Dirs[i].Split('\\')[
                    Dirs[i].Split('\\').Count() - 1]; //removing path before folder name e.g. spotrebice
                System.Console.WriteLine("DIR2 " + Dir);
                DirectoryInfo d = new DirectoryInfo(Globals.ADDRESS + Dir);
                FileInfo[] Files = d.GetFiles("*.txt"); //Getting Text files

                foreach (FileInfo file in Files)
                {
                    // The key is the path after the first "<root folder name>\" with slashes
                    // turned forward. For example, with a root folder "Data",
                    // "C:\x\Data\weather\weather.txt" becomes "weather/weather.txt", the form
                    // later looked up in dictConfigs.
                    string key = file.FullName.Split(new string[] {dirName + "\\"}, StringSplitOptions.None)[1];
                    key = key.Replace('\\', '/');
                    System.Console.WriteLine("TXTFile2: " + key);
                    WpfApp1.Parse.ToClass(key);
                }

                var nDirs = Directory.GetDirectories(Globals.ADDRESS + Dir);
                // The .txt files directly inside .vs and WpfApp1 are still parsed above; only
                // their subfolders are skipped.
                if (Dir != ".vs" && Dir != "WpfApp1")
                {
                    for (int j = 0; j < nDirs.Length; j++)
                    {
                        string nDir = nDirs[j].Split('\\')[
                            nDirs[j].Split('\\').Count() - 1]; //removing path before folder name e.g. spotrebice

                        System.Console.WriteLine("DIR3: " + nDir);
                        DirectoryInfo nd = new DirectoryInfo(Globals.ADDRESS + Dir + "/" + nDir);
                        FileInfo[] nFiles = nd.GetFiles("*.txt"); //Getting Text files
                        foreach (FileInfo file in nFiles)
                        {
                            string key = file.FullName.Split(new string[] {dirName + "\\"}, StringSplitOptions.None)[1];
                            key = key.Replace('\\', '/');
                            System.Console.WriteLine("TXTFile: " + key);
                            WpfApp1.Parse.ToClass(key);
                        }
                    }
                }
            }


            // Configs lying directly in ADDRESS are keyed by their bare file name, without a
            // folder prefix.
            DirectoryInfo x = new DirectoryInfo(Globals.ADDRESS);
            FileInfo[] FilesX = x.GetFiles("*.txt"); //Getting Text files
            foreach (FileInfo file in FilesX)
            {
                System.Console.WriteLine("TXTFileXX: " + file.Name);
                WpfApp1.Parse.ToClass(file.Name);
            }

            // The city is the destination of the first action in the weather config; that key must
            // have been parsed above, or the lookup throws and the rest of startup does not run.
            Globals.mesto = Globals.dictConfigs["weather/weather.txt"].ListAkcie[0].destination;


            // The first forecast is fetched synchronously, and the timestamp set here is what
            // GetForcast's two-and-a-half-hour cache check compares against.
            WF.forecast = GetForcast(Globals.mesto);
            WF.updated = DateTime.Now;

            foreach (KeyValuePair<string, dynamic> pair in Globals.dictConfigs)
            {
                Console.WriteLine(string.Format("Key = {0}, Value = {1}", pair.Key, pair.Value.img));
            }


            // Each line is read as "label: key - value". The part after the first ':' is split on
            // '-', the key is taken before the first '-' with spaces removed, and the value after
            // it. For example, "a: odosielatel_port - 587" sets the port to "587". Only the
            // segment between the first and second '-' is kept, spaces are stripped from every
            // value except the help text, and lines equal to "end:" are skipped.
            foreach (string line in File.ReadAllLines(Globals.ADDRESS + "/pomoc/pomoc.txt"))
            {
                // The password line is kept out of the console echo.
                if (!line.Contains("odosielatel_heslo"))
                    Console.WriteLine(line);
                if (line != "end:" && line.Split(':')[1].Split('-')[0].Replace(" ", string.Empty) == "odosielatel_mail")
                    Globals.pomoc.email_sender = line.Split(':')[1].Split('-')[1].Replace(" ", string.Empty);
                else if (line != "end:" && line.Split(':')[1].Split('-')[0].Replace(" ", string.Empty) == "odosielatel_host")
                    Globals.pomoc.email_sender_host = line.Split(':')[1].Split('-')[1].Replace(" ", string.Empty);
                else if (line != "end:" && line.Split(':')[1].Split('-')[0].Replace(" ", string.Empty) == "odosielatel_port")
                    Globals.pomoc.email_sender_port = line.Split(':')[1].Split('-')[1].Replace(" ", string.Empty);
                else if (line != "end:" && line.Split(':')[1].Split('-')[0].Replace(" ", string.Empty) == "odosielatel_heslo")
                    Globals.pomoc.email_sender_password = line.Split(':')[1].Split('-')[1].Replace(" ", string.Empty);
                else if (line != "end:" && line.Split(':')[1].Split('-')[0].Replace(" ", string.Empty) == "prijimatel")
                    Globals.pomoc.email_receiver = line.Split(':')[1].Split('-')[1].Replace(" ", string.Empty);
                else if (line != "end:" && line.Split(':')[1].Split('-')[0].Replace(" ", string.Empty) == "text")
                    Globals.pomoc.help_text = line.Split(':')[1].Split('-')[1];
            }


            string[] myDirs = Directory.GetDirectories(Globals.ADDRESS + "spotrebice");

            // The Skype client is started here so that a later confirm_skype ANO can place a call
            // through it.
            Skype skype = new Skype();
            if (!skype.Client.IsRunning)
            {
                skype.Client.Start(true, true);
                System.Diagnostics.Debug.WriteLine("Starting Client");
            }

            var ir = new InternetRadioMain();


            // Alarms are loaded last; TimerAlarm_Elapsed reads the resulting Globals.AlarmsList
            // and reloads it around midnight.
            Alarms.Load();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        #region rozne rutiny

        /// <summary>
        /// Each tick drains the input queue, then runs the rules if an event flagged new data or
        /// the countdown reached zero. Without events the counter goes 10→9…→0, so rules run on
        /// every tenth tick. With the flag set, the || skips the decrement and the counter is reset
        /// to 10 anyway. The flag is cleared inside the lock before Process, so an event arriving
        /// during processing triggers another run on the next tick.
        /// </summary>
        private void TimerOnTick(object sender, EventArgs e)
        {
            MyInQueue.FromQueue();
            if (MyData.eventYes || --delicka <= 0)
            {
                delicka = 10;
                lock (MyData.MyDataLock)
                {
                    MyData.eventYes = false;
                    MyRules.Process();
                }
            }
        }

        private void ButtonOnInfoNext(object sender, RoutedEventArgs e)
        {
            RequestInfo.ShowNextInfo();
        }

        /// <summary>
        /// Runs every two hours on a pool thread and mirrors remote entertainment folders into
        /// ADDRESS/Zabava. Each line of the downloaded root index names a folder in its second '|'
        /// field. A new folder is always filled. An existing one is refilled only when the server
        /// index's first line "UPDATE &lt;date&gt;" is later than the local one. Filling means
        /// downloading the folder index and its .inf lists, then every file each list names from
        /// its second line on.
        /// </summary>
        private void TimerVtipy_Elapsed(object sender, ElapsedEventArgs e)
        {
            string adress = "https://content.example/Projekty/HomeComp/Zabava/";
            vt vtip = new vt();
            vtip.downloadInfo(adress + "!Info.txt", "zabava");
            foreach (string line in File.ReadAllLines(Globals.ADDRESS + "/zabava/!Info.txt"))
            {
                bool createNewFolder = false;
                DateTime localUpdate = new DateTime();
                DateTime serverUpdate = new DateTime();
                string dir = line.Split('|')[1];
                // Any folder name whose resolved path leaves Zabava is skipped before any
                // directory is created.
                if (!IsInsideFolder(Globals.ADDRESS + "Zabava/", Globals.ADDRESS + "Zabava/" + dir))
                    continue;
                if (!Directory.Exists(Globals.ADDRESS + "Zabava/" + dir))
                {
                    Directory.CreateDirectory(Globals.ADDRESS + "Zabava/" + dir);
                    createNewFolder = true;
                }
                else
                {
                    using WebClient wc = new WebClient();
                    DirectoryInfo di = new DirectoryInfo(Globals.ADDRESS + "Zabava/" + dir);
                    string[] localTxt = File.ReadAllLines(Globals.ADDRESS + "/zabava/" + dir + "/!Info.txt");
                    // Dates are parsed with the current culture from the text after "UPDATE " on
                    // the first line of each index.
                    localUpdate = DateTime.Parse(localTxt[0].Split(new string[] {"UPDATE "}, StringSplitOptions.None)[1]);
                    string file = wc.DownloadString(adress + dir + "/!Info.txt");
                    string serverTxt = file.Split(new string[] {"\n"}, StringSplitOptions.None)[0]
                        .Split(new string[] {"UPDATE "}, StringSplitOptions.None)[1];
                    serverUpdate = DateTime.Parse(serverTxt);
                }

                // For a new folder both dates stay at DateTime.MinValue, so only createNewFolder
                // triggers the download.
                if (localUpdate < serverUpdate || createNewFolder)
                {
                    vtip.downloadInfo(adress + dir + "/!Info.txt", "Zabava/" + dir);
                    vtip.downloadFiles(adress, dir, ".inf");
                    DirectoryInfo d = new DirectoryInfo(Globals.ADDRESS + "Zabava/" + dir);
                    FileInfo[] Files = d.GetFiles("*.inf");
                    foreach (FileInfo file in Files)
                    {
                        string[] inf = File.ReadAllLines(Globals.ADDRESS + "Zabava/" + dir + "/" + file.Name);
                        try
                        {
                            // Entry 0 of an .inf file is skipped; file names start at the second
                            // line.
                            for (int i = 1; i < inf.Length; i++)
                            {
                                // Each listed name must resolve inside this folder, so entries
                                // such as "../x" are skipped rather than written elsewhere.
                                if (!IsInsideFolder(d.ToString(), d.ToString() + "/" + inf[i]))
                                    continue;
                                // A file that fails to download does not stop the ones after it.
                                try
                                {
                                    using WebClient wc = new WebClient();
                                    string path = wc.DownloadString(adress + dir + "/" + inf[i]);
                                    Console.WriteLine(adress + dir + "/" + inf[i] + " xxx: " + d.ToString() + "/" +
                                                      inf[i]);
                                    wc.DownloadFile(adress + dir + "/" + inf[i], d.ToString() + "/" + inf[i]);
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves both paths to absolute form and checks that path lies under baseFolder. The
        /// root gets exactly one trailing separator, so "C:\d\Zabava2\f" does not count as inside
        /// "C:\d\Zabava". "C:\d\Zabava/../x" resolves to "C:\d\x" and fails. The comparison ignores
        /// case, as Windows paths do.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Runs every 150 s on a pool thread; GetForcast returns the cached forecast until it is
        /// two and a half hours old, so only some ticks download.
        /// </summary>
        private void TimerWeather_Elapsed(object sender, ElapsedEventArgs e)
        {
            WF.forecast = GetForcast(Globals.mesto);
        }

        /// <summary>
        /// Runs every 10 s on a pool thread. During the minute after midnight it reloads the
        /// alarms, about six times in that minute. An alarm fires when it is not done, its day name
        /// maps to today's English weekday and its time equals the current short time. Because
        /// times compare at minute precision, the same minute is seen up to six times, and the done
        /// flag makes the alarm fire once.
        /// </summary>
        private void TimerAlarm_Elapsed(object sender, ElapsedEventArgs e)
        {
            DateTime today = DateTime.Now;
            var dateMorning = new DateTime(today.Year, today.Month, today.Day, 0, 0, 0);
            if (dateMorning < today && new DateTime(today.Year, today.Month, today.Day, 0, 1, 0) > today)
            {
                Globals.AlarmsList.Clear();
                Alarms.Load();
            }


            string Day = "";
            string dat = (today.ToShortDateString().Split('.')[0] + "." +
                          System.DateTime.Now.ToShortDateString().Split('.')[1] + ".").Replace(" ", string.Empty);
            int i = 0;
            string[] AlarmsText = File.ReadAllLines(Globals.ADDRESS + "alarm/alarm.txt");
            // Alarm day values must be one of these keys or the lookup throws; "none" maps to a
            // string that never equals a weekday name.
            Dictionary<string, string> den = new Dictionary<string, string>()
            {
                {"pondeli", "Monday"},
                {"utery", "Tuesday"},
                {"streda", "Wednesday"},
                {"ctvrtek", "Thursday"},
                {"patek", "Friday"},
                {"sobota", "Saturday"},
                {"nedele", "Sunday"},
                {"none", "none"}
            };

            for (; i < Globals.AlarmsList.Count; i++)
            {
                if (!Globals.AlarmsList[i].done && den[Globals.AlarmsList[i].day] == today.DayOfWeek.ToString() &&
                    Globals.AlarmsList[i].time == today.ToShortTimeString() || Day == dat &&
                    Globals.AlarmsList[i].time == today.ToShortTimeString())
                {
                    // Marked done first so the following ticks in the same minute skip this alarm.
                    Globals.AlarmsList[i].done = true;
                    // Adding the alarm file to the navigation path gives the back button an entry
                    // to pop when the alarm is dismissed.
                    Globals.path.Add("alarm/alarm.txt");
                    System.Console.WriteLine("ZHODA");
                    SoundPlayer simpleSound = new SoundPlayer();
                    simpleSound.SoundLocation = Globals.ADDRESS + "Alarm01.wav";
                    // The sound loops until something stops playback.
                    simpleSound.PlayLooping();
                    // Controls belong to the UI thread, so every change from this pool thread goes
                    // through Dispatcher.Invoke. Invoke waits for the lambda, so capturing the
                    // loop index i still sees the current alarm.
                    this.Dispatcher.Invoke(() =>
                    {
                        myGrid.Children.Clear();
                        background.ImageSource = new BitmapImage(new Uri(Globals.ADDRESS + "white.png"));
                    });

                    // The line after alarm i in alarm.txt is read as "label: key - value"; the key
                    // "showImage" displays the named image in the last column.
                    if (AlarmsText[i + 1].Split(':')[1].Split('-')[0].Replace(" ", string.Empty) == "showImage")
                    {
                        Console.WriteLine("AOOOOJ");
                        this.Dispatcher.Invoke(() =>
                        {
                            Showw.Image(
                                AlarmsText[i + 1].Split(':')[1].Split('-')[1].Replace(" ", string.Empty),
                                myGrid.ColumnDefinitions.Count() - 1,
                                1,
                                0,
                                2);
                        });
                    }

                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        TextBlock.Text = "ALARM: " + Globals.AlarmsList[i].note + "\n\nPre zrusenie stlac spat alebo domov";
                        Grid.SetColumn(viewBox, 0);
                        Grid.SetColumnSpan(viewBox, myGrid.ColumnDefinitions.Count() - 1);
                        Grid.SetRow(viewBox, 0);
                        Grid.SetRowSpan(viewBox, myGrid.RowDefinitions.Count());
                        myGrid.Children.Add(viewBox);
                    });
                }
            }
        }

        #endregion

        #region  Buttons

        /// <summary>
        /// Converts the click into percent of the grid, matching the units of check_area's
        /// rectangles. For example, (300,200) on a 1200×800 grid gives (25,25). The position is
        /// taken relative to the window but divided by the grid's size.
        /// </summary>
        public void button_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(this);

            double width = myGrid.ActualWidth;
            double height = myGrid.ActualHeight;

            double x = p.X;
            double y = p.Y;

            double proc_w = x / width;
            double proc_h = y / height;

            WpfApp1.Area Dimension = new WpfApp1.Area();
            Dimension.Cx = proc_w * 100;
            Dimension.Cy = proc_h * 100;

            System.Diagnostics.Debug.WriteLine("X: " + x + ", Y: " + y + ", w: " + width + ", h: " + height +
                                               ", area: " + Dimension.Cx + ", " + Dimension.Cy);


            // In panel mode, areas and destinations are paired by index; the first area containing
            // the click closes panel mode and moves to its destination. array_of_areas must have
            // at least as many entries as destinations_from_panel.
            if (WpfApp1.Globals.PanelOpened == true)
            {
                System.Diagnostics.Debug.WriteLine("\nTERAZ SA IDE SOFTWEROVO RIADIT KLIKNUTIE\n");

                for (int i = 0; i < WpfApp1.Globals.array_of_areas.Count; i++)
                    Console.WriteLine(WpfApp1.Globals.array_of_areas[i]);

                for (int i = 0; i < WpfApp1.Globals.destinations_from_panel.Count; i++)
                    Console.WriteLine(WpfApp1.Globals.destinations_from_panel[i]);

                System.Diagnostics.Debug.WriteLine(WpfApp1.Globals.destinations_from_panel.Count);

                for (int i = 0; i < WpfApp1.Globals.destinations_from_panel.Count; i++)
                {
                    if (check_area(Dimension, WpfApp1.Globals.array_of_areas[i]) == true)
                    {
                        WpfApp1.Globals.PanelOpened = false;

                        WpfApp1.Parse.Action("move", WpfApp1.Globals.destinations_from_panel[i], true);
                        break;
                    }
                }
            }
            else
            {
                // Otherwise every action of the current screen whose area contains the click is
                // run in list order, and clicks on the weather screen run none. The loop continues
                // after a hit, so overlapping areas can each fire. It stops after the first hit on
                // the two listed screens or after any keyword starting with "move".
                for (int i = 0; i < WpfApp1.Globals.dictConfigs[WpfApp1.Globals.ActualFile].ListAkcie.Count; i++)
                {
                    Console.WriteLine("action:" + WpfApp1.Globals.dictConfigs[WpfApp1.Globals.ActualFile].ListAkcie[i].keyword +
                                      ", area: " + WpfApp1.Globals.dictConfigs[WpfApp1.Globals.ActualFile].ListAkcie[i].area);

                    if (WpfApp1.Globals.ActualFile != "weather/weather.txt" && check_area(Dimension,
                            WpfApp1.Globals.dictConfigs[WpfApp1.Globals.ActualFile].ListAkcie[i].area))
                    {
                        string keyword = WpfApp1.Globals.dictConfigs[WpfApp1.Globals.ActualFile].ListAkcie[i].keyword;

                        WpfApp1.Parse.Action(WpfApp1.Globals.dictConfigs[WpfApp1.Globals.ActualFile].ListAkcie[i].keyword,
                            WpfApp1.Globals.dictConfigs[WpfApp1.Globals.ActualFile].ListAkcie[i].destination, true);

                        Console.WriteLine("XXXXX" + Globals.ActualFile);

                        if (WpfApp1.Globals.ActualFile == "spotrebice/Panel.txt" ||
                            WpfApp1.Globals.ActualFile == "spotrebice/mikrovlnka/test")
                            break;

                        if (keyword.Split('-')[0] == "move")
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Back button. It stops media playback, clears the grid, hides the chart and button bar,
        /// and trims columns to two unless panel mode is on. It then moves to the path entry before
        /// the last one, passing false where forward moves pass true. It drops the last entry
        /// afterwards. For example, path [a, b, c] moves to b and leaves [a, b]. With fewer than
        /// two entries it moves to "smile" instead.
        /// </summary>
        private void Button_spat_click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine(myGrid.Children.Count);
            SoundPlayer simpleSound = new SoundPlayer();
            simpleSound.Stop();
            System.Diagnostics.Debug.WriteLine("back button pressed");
            WpfApp1.Globals.wplayer.controls.stop();
            myGrid.Children.Clear();
            Chart.Visibility = Visibility.Collapsed;
            while (myGrid.ColumnDefinitions.Count > 2 && Globals.PanelOpened == false)
                myGrid.ColumnDefinitions.RemoveAt(myGrid.ColumnDefinitions.Count - 1);
            gUserButtons.Visibility = Visibility.Collapsed;

            if (WpfApp1.Globals.path.Count >= 2)
            {
                System.Diagnostics.Debug.WriteLine(
                    "back button pressed " + WpfApp1.Globals.path[WpfApp1.Globals.path.Count - 2]);
                WpfApp1.Parse.Action("move", WpfApp1.Globals.path[WpfApp1.Globals.path.Count - 2], false);

                WpfApp1.Globals.path.RemoveAt(WpfApp1.Globals.path.Count - 1);
                // Panel mode is ended once the remaining last entry no longer names a panel.
                if (WpfApp1.Globals.path[WpfApp1.Globals.path.Count - 1].Contains("Panel") == false)
                {
                    WpfApp1.Globals.PanelOpened = false;
                }
            }
            else
            {
                WpfApp1.Parse.Action("move", "smile", true);
            }
        }


        /// <summary>
        /// Home button. It leaves panel mode, empties the navigation path and moves to the start
        /// screen. Unlike back, it trims the grid to two columns even when a panel was open.
        /// </summary>
        private void Button_home_click(object sender, RoutedEventArgs e)
        {
            Chart.Visibility = Visibility.Collapsed;
            SoundPlayer simpleSound = new SoundPlayer();
            simpleSound.Stop();
            System.Diagnostics.Debug.WriteLine("go home button pressed");
            WpfApp1.Globals.PanelOpened = false;

            WpfApp1.Globals.path.Clear();
            WpfApp1.Parse.Action("move", "smile", true);

            while (myGrid.ColumnDefinitions.Count > 2)
                myGrid.ColumnDefinitions.RemoveAt(myGrid.ColumnDefinitions.Count - 1);
            gUserButtons.Visibility = Visibility.Collapsed;
            WpfApp1.Globals.wplayer.controls.stop();
        }


        /// <summary>
        /// Buttons carry their destination in Tag. Outside chart mode, a tag whose part after '-'
        /// parses as a short opens that item directly. For example, "vtipy-3" becomes
        /// "showZabava*vtipy-3", while "vtipy" parses nothing and becomes
        /// "zabava/vtipy/0000_Hlavni". The catch also covers exceptions thrown by the first Action
        /// call.
        /// </summary>
        private void SP_Buttons_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var button = (sender as Button);
            string dest = button.Tag.ToString();


            if ((string) SP_buttons.Tag != "Grafy")
            {
                try
                {
                    short x = short.Parse(dest.Split('-')[1]);
                    WpfApp1.Parse.Action("move", "showZabava*" + dest, true);
                }
                catch
                {
                    string destination = "zabava/" + dest + "/0000_Hlavni";
                    WpfApp1.Parse.Action("move", destination, true);
                }
            }
            else
            {
                // Pushes a placeholder entry so that back removes it and returns to the screen
                // that was shown before the chart.
                WpfApp1.Globals.path.Add("x");
                myGrid.Children.Clear();
                string path = dest + ".txt";
                // The chart reads today's log file named after the button's tag.
                string address = LogMain.Folder(DateTime.Now) + "/" + path; // nejaka zaujimava adresa
                Chart.Visibility = Visibility.Visible;

                ShowChart(address, dest);
            }
        }

        /// <summary>
        /// Handles the shared user button bar. gUserButtons.Tag selects the mode, and the button's
        /// caption selects the command within it, so captions must match the case labels exactly.
        /// </summary>
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var button = (sender as Button);
            string text = button.Content.ToString();
            string tag = (string) gUserButtons.Tag;


            if (tag == "weather")
            {
                myGrid.Children.Clear();
                switch (text)
                {
                    case "Dnes":
                        // The index values are passed through unchanged to Showw.Weather.
                        Showw.Weather(WF.mesto, -4);
                        break;
                    case "Zajtra":
                        Showw.Weather(WF.mesto, WF.idxTomorrow);
                        break;
                    case "Pozajtra":
                        Showw.Weather(WF.mesto, WF.idxUpTomorrow);
                        break;
                }
            }
            else if (tag.Contains("zabava/"))
            {
                var voices = GetVoices();
                SpeechSynthesizer speaker = new SpeechSynthesizer();
                speaker.SelectVoice(voices[2]);
                string Cat;
                int idx;
                switch (text)
                {
                    case "Další":
                        Cat = tag.Split('-')[0];
                        idx = int.Parse(tag.Split('-')[1]);
                        try
                        {
                            WpfApp1.Parse.Action("move", "showZabava*" + Cat + "-" + (idx + 1), false);
                        }
                        catch
                        {
                        }

                        break;

                    case "Předešlí":
                        Cat = tag.Split('-')[0];
                        idx = int.Parse(tag.Split('-')[1]);
                        try
                        {
                            WpfApp1.Parse.Action("move", "showZabava*" + Cat + "-" + (idx - 1), false);
                        }
                        catch
                        {
                        }

                        break;

                    case "Přečti":

                        string Category = tag.Split('-')[0];
                        int index = int.Parse(tag.Split('-')[1]);
                        // Reads the file named in column 1 of Globals.zabava at the current index
                        // and speaks it asynchronously, so the UI is not blocked.
                        speaker.SpeakAsync(File.ReadAllText(Globals.ADDRESS + Category + "/" +
                                                            Globals.zabava[index][1]));
                        break;


                    case "Znova":
                        WpfApp1.Parse.Action("move", "showZabava*" + tag, false);
                        break;
                }
            }
            else if (tag == "vtip")
            {
                myGrid.Children.Clear();
                var voices = GetVoices();
                SpeechSynthesizer speaker = new SpeechSynthesizer();
                speaker.SelectVoice(voices[2]);
                switch (text)
                {
                    // The joke index cycles through 1 to Length-2, so the first and last entries
                    // of Vtip.vtipy are never shown. For example, with Length 10, Next from 8
                    // gives 9, which equals Length-1 and wraps to 1; Previous from 1 jumps to 8.
                    case "Další":
                        WpfApp1.Globals.idxVtip++;
                        if (WpfApp1.Globals.idxVtip == WpfApp1.Vtip.vtipy.Length - 1) WpfApp1.Globals.idxVtip = 1;
                        break;

                    case "Předešlí":
                        if (WpfApp1.Globals.idxVtip == 1)
                            WpfApp1.Globals.idxVtip = WpfApp1.Vtip.vtipy.Length - 2;
                        else
                            WpfApp1.Globals.idxVtip--;
                        break;

                    case "Přečti":

                        speaker.SpeakAsync(File.ReadAllText(WpfApp1.Vtip.vtipy[WpfApp1.Globals.idxVtip]));
                        break;
                }

                // The joke text is rebuilt after every command, with the current index appended,
                // across the first four columns.
                TextBox tb = new TextBox();
                tb.Text = File.ReadAllText(WpfApp1.Vtip.vtipy[WpfApp1.Globals.idxVtip]) + "\n" +
                          WpfApp1.Globals.idxVtip;
                tb.TextWrapping = System.Windows.TextWrapping.Wrap;
                tb.AcceptsReturn = true;
                tb.FontSize = 18;
                tb.FontWeight = FontWeights.Bold;
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Grid.SetRow(tb, 0);
                Grid.SetColumn(tb, 0);
                Grid.SetColumnSpan(tb, 4);
                myGrid.Children.Add(tb);
            }
            else if (tag == "confirm_pomoc")
            {
                switch (text)
                {
                    // Sends the help mail with the settings read from pomoc.txt at startup. The
                    // port must parse as a short, and the send is given a 10-second timeout. Only
                    // a successful send announces the call and replaces the last grid child with a
                    // full-grid confirmation overlay.
                    case "ANO":
                        gUserButtons.Visibility = Visibility.Hidden;

                        SmtpClient client = new SmtpClient();
                        client.Port = short.Parse(Globals.pomoc.email_sender_port);
                        client.Host = Globals.pomoc.email_sender_host;
                        client.Timeout = 10000;
                        client.DeliveryMethod = SmtpDeliveryMethod.Network;
                        client.UseDefaultCredentials = false;
                        client.Credentials =
                            new System.Net.NetworkCredential(Globals.pomoc.email_sender,
                                Globals.pomoc.email_sender_password);
                        MailMessage msg = new MailMessage(Globals.pomoc.email_sender, Globals.pomoc.email_receiver,
                            "POMOC",
                            Globals.pomoc.help_text);
                        msg.BodyEncoding = System.Text.Encoding.UTF8;
                        msg.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                        try
                        {
                            client.Send(msg);
                        }
                        catch (SmtpException)
                        {
                            // Not sent: the question stays, and ANO can be pressed again.
                            gUserButtons.Visibility = Visibility.Visible;
                            break;
                        }
                        WpfApp1.Parse.Action("readThis", "Pomoc byla zavolána", false);

                        TextBlock tb = new TextBlock();
                        myGrid.Children.RemoveAt(myGrid.Children.Count - 1);
                        tb.Text = "Pomoc bola zavolaná";
                        tb.FontWeight = FontWeights.Bold;
                        myGrid.Children.Add(new System.Windows.Controls.Border()
                        {
                            Background = new SolidColorBrush(Color.FromArgb(200, 100, 100, 100)),
                            HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                            VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                            Child = new Viewbox()
                            {
                                Child = tb,
                                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                                VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                            }
                        });
                        Grid.SetColumn(myGrid.Children[myGrid.Children.Count - 1], 0);
                        Grid.SetColumnSpan(myGrid.Children[myGrid.Children.Count - 1], myGrid.ColumnDefinitions.Count());
                        Grid.SetRow(myGrid.Children[myGrid.Children.Count - 1], 0);
                        Grid.SetRowSpan(myGrid.Children[myGrid.Children.Count - 1], myGrid.RowDefinitions.Count());
                        break;

                    case "NE":

                        // Raising the back button's click makes NE behave exactly like pressing
                        // back.
                        BtnSpat.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));

                        break;
                }
            }
            else if (tag == "confirm_skype")
            {
                switch (text)
                {
                    case "ANO":

                        // Calls Globals.passDest, hides the bar and removes the most recently
                        // added grid child, which the confirmation view occupies.
                        Skype skype = new Skype();

                        skype.PlaceCall(Globals.passDest, "", "", "");
                        gUserButtons.Visibility = Visibility.Hidden;

                        Console.WriteLine(Globals.prevDestination);
                        myGrid.Children.RemoveAt(myGrid.Children.Count - 1);
                        break;

                    case "NE":

                        myGrid.Children.RemoveAt(myGrid.Children.Count - 1);
                        gUserButtons.Visibility = Visibility.Hidden;


                        break;
                }
            }
            else if (tag == "hudba")
            {
                switch (text)
                {
                    case "Předešlí":
                        // After Previous or Next the stored automatic-mode button, if any, is
                        // turned red; an exception there is ignored.
                        music b = new music();
                        b.play_prev();

                        try
                        {
                            music.songs.AutomaticBtn.Background =
                                new SolidColorBrush(Color.FromRgb(255, 0, 0)); //nastavenie farby buttonu na cervenu
                        }
                        catch
                        {
                        }

                        break;

                    case "Další":

                        music k = new music();
                        k.play_next();


                        try
                        {
                            music.songs.AutomaticBtn.Background =
                                new SolidColorBrush(Color.FromRgb(255, 0, 0)); //nastavenie farby buttonu na cervenu
                            break;
                        }
                        catch
                        {
                            break;
                        }

                    case "Automatický režim":

                        // The pressed button turns green and is stored in
                        // music.songs.AutomaticBtn, so Previous and Next can recolour it later.
                        button.Background = new SolidColorBrush(Color.FromRgb(0, 255, 0));
                        music.AutomatickyRezim c = new music.AutomatickyRezim();

                        music.songs.AutomaticBtn = button;

                        c.start();

                        break;
                }
            }
        }

        #endregion
        /// <summary>
        /// Plots a log file whose lines are "&lt;timestamp&gt; &lt;value&gt;" separated by a single
        /// space. Timestamps become the X labels and values the points, both in file order. TRUE
        /// and FALSE become 1 and 0. Double.Parse uses the current culture, so "1,0" reads as one
        /// only where comma is the decimal separator. The whole series collection is replaced on
        /// each call.
        /// </summary>
        public void ShowChart(string address, string title)
        {
            var lines = System.IO.File.ReadAllLines(address);

            List<double> dates = new List<double>();
            List<string> names = new List<string>();
            foreach (string line in lines)
            {
                string[] split = line.Split(' ');
                string timeStamp = split[0];
                string value = split[1];
                names.Add(timeStamp);

                if(value=="TRUE")
                {
                    value = "1,0";
                }
                if (value == "FALSE")
                {
                    value = "0,0";
                }

                dates.Add(Double.Parse(value));
            }



            SeriesCollection series = new SeriesCollection();

            series.Add(
                new LineSeries
                {
                    Title = title,
                    Values = new ChartValues<double>(dates)
                }
            );
            CartesianChart.Series = series;
            axisX.Labels = names;
        }

    }
}
