/*
 * Turns keyword and destination pairs into changes to the main window, speech and Skype calls,
 * driven by config text files. ToClass parses one file into a Polozka holding area actions and
 * default actions, and registers it in Globals.dictConfigs under its relative path. Action later
 * looks entries up by destination plus ".txt", so the files for pages it moves to must be loaded
 * first. For "move", Action resolves the destination to a config key, rebuilds the shared grid,
 * button panel and user buttons, then runs the page's default actions by calling itself. State
 * passes between calls through static fields: the navigation path, the current file, the
 * entertainment list, the Skype users, and the previous keyword and destination.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using SKYPE4COMLib;
using System.Windows.Controls;
using WpfApplication1;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Media.Imaging;
using Extra.InternetRadio;
using System.Windows.Media;
using HomeComp.Log;

namespace WpfApp1
{
    /// <summary>
    /// Holds no state of its own; both methods read and write Globals and the application window.
    /// </summary>
    public static class Parse
    {
        /// <summary>
        /// Keywords are compared exactly, except readThis, which ignores case. An unknown keyword
        /// changes nothing on screen but still becomes Globals.prevKeyword. The move branches are
        /// separate ifs, so one destination can fire several of them, for example a weather page
        /// whose config also names an image.
        /// </summary>
        public static void Action(string keyword, string destination, bool add_to_path)
        {
            // A new synthesizer is created on every call, nested default-action calls included.
            SpeechSynthesizer speak = new SpeechSynthesizer();
            string[] tri = HomeCompWin.Aplikace.GetVoices();
            // Takes the third entry from GetVoices, so at least three voices must be reported.
            speak.SelectVoice(tri[2]);
            Console.WriteLine("DESTIN: " + destination);
            List<string> keys = new List<string>(Globals.dictConfigs.Keys);
            keys.ForEach(Console.WriteLine);
            // Maps a destination to a config key by file name. The destination's last '/' segment,
            // with spaces removed and ".txt" added, must equal the key's last segment with its
            // first five characters cut. For example, "Hlavni" matches key
            // "zabava/0000_Hlavni.txt" and becomes "zabava/0000_Hlavni". Every key's file name
            // needs at least five characters for Substring(5).
            for (int i = 0; i < keys.Count; i++)
            {
                if (destination.Split('/')[destination.Split('/').Count() - 1].Replace(" ", string.Empty) + ".txt" == keys[i].Split('/')[keys[i].Split('/').Count() - 1].Substring(5).Replace(" ", string.Empty))
                {
                    Console.WriteLine("ZHODAAAAAAAAA\n" + keys[i].Substring(0, keys[i].Length - 4));
                    destination = (keys[i]).Substring(0, keys[i].Length - 4);
                }
            }
            if (keyword == "move")
            {
                // Nested default-action calls pass false, so only the page itself is pushed. The
                // confirm and skype_call branches compare the last path entry with "skype/skype".
                if (add_to_path)
                    Globals.path.Add(destination);
                Globals.path.ToList().ForEach(Console.WriteLine);
                // Panel.txt is read on every move. Only the main panel branch uses these lines;
                // other panels read their own file.
                string[] readlines = File.ReadAllLines(Globals.ADDRESS + "spotrebice/Panel.txt");

                // The showZabava branch overwrites this with the folder's 0000_Hlavni.txt.
                Globals.ActualFile = destination + ".txt";
                if (destination == "weather/weather")//Weather
                {
                    But.SetUserButtons(false, "Dnes", "Zajtra", "Pozajtra");
                    HomeCompWin.Aplikace.app.gUserButtons.Tag = "weather";
                    HomeCompWin.Aplikace.app.gUserButtons.Visibility = Visibility.Visible;
                    Console.WriteLine(HomeCompWin.Aplikace.app.myGrid.Children.Count);
                    HomeCompWin.Aplikace.app.myGrid.Children.Clear();
                    InternetRadioMain window = new InternetRadioMain();
                    HomeCompWin.Aplikace.app.background.ImageSource = new BitmapImage(new Uri(Globals.ADDRESS + "white.png"));

                    // The city is the config's first action, which ToClass fills from a
                    // weatherCity value on the file's first line.
                    string mesto = Globals.dictConfigs[destination + ".txt"].ListAkcie[0].destination;
                    Console.WriteLine(mesto);
                    List<string> list = new List<string> { "1:00", "4:00", "7:00", "10:00", "13:00", "16:00", "19:00", "22:00" };
                    // Finds the first forecast entry's time among the three-hour slots; the match
                    // depends on the exact text ToShortTimeString gives. A time missing from the
                    // list gives -1.
                    int idx = list.IndexOf(fun.getDate(HomeCompWin.Aplikace.app.GetForcast(mesto).list[0].dt).ToShortTimeString());
                    // If the first entry is at 13:00, idx is 4 and idxTomorrow is 8 - 4 - 1 = 3,
                    // the entry at 22:00 when entries follow every three hours. idxUpTomorrow is
                    // then 11. If idx is -1, idxTomorrow becomes 8.
                    int idxTomorrow = list.Count - idx-1;
                    WF.mesto = mesto;
                    WF.idxTomorrow = idxTomorrow;
                    WF.idxUpTomorrow = idxTomorrow + 8;
                    Showw.Weather(WF.mesto, -4);
                }
                // The main panel is shown with Panel.txt and true. Any other destination
                // containing "Panel" reads its own file and passes false.
                if (destination == "spotrebice/Panel")
                {
                    Showw.Panel(readlines, true);
                }
                else if (destination != "spotrebice/Panel" && destination.Contains("Panel"))
                {
                    Console.WriteLine("MIKROVLNKY");
                    readlines = File.ReadAllLines(Globals.ADDRESS + destination + ".txt");
                    Showw.Panel(readlines, false);
                    Console.WriteLine("--------------" + destination);
                }
                if (destination.Contains("showZabava"))
                {
                    // Expects text after '*' in the form folder-index. For example,
                    // "showZabava*zabava/x-2" gives folder "zabava/x" and index 2, so the folder
                    // must not contain '-'.
                    string sPlus = destination.Split('*')[1];
                    string kam = sPlus.Split('-')[0];
                    Globals.ActualFile = kam + "/0000_Hlavni.txt";
                    int index = int.Parse(sPlus.Split('-')[1]);
                    // Globals.zabava is filled by the zabava/ branch below from the folder's .inf
                    // files. Entry [0] is the title and entry [1] is the file name.
                    string fullPath = Globals.ADDRESS + kam + "/" + Globals.zabava[index][1];
                    string shortPath = kam + "/" + Globals.zabava[index][1];
                    string[] slovo = Globals.zabava[index][1].Split('.');
                    // The type is the text between the first and second '.', so the name must
                    // contain a dot; "a.b.mp3" yields "b" and matches no case.
                    string typ_suboru = slovo[1];
                    Console.WriteLine(Globals.ADDRESS + kam + "/" + Globals.zabava[index][1]);
                    HomeCompWin.Aplikace.app.myGrid.Children.Clear();
                    string text;
                    // Other types leave the grid cleared with no user buttons set.
                    switch (typ_suboru)
                    {
                        case "txt":
                            text = File.ReadAllText(fullPath);
                            Console.WriteLine(text);
                            Newline line = new Newline();
                            text = line.Add(text, 60);

                            HomeCompWin.Aplikace.app.myGrid.Children.Add(HomeCompWin.Aplikace.app.viewBox);
                            HomeCompWin.Aplikace.app.TextBlock.Text = text;
                            Grid.SetColumnSpan(HomeCompWin.Aplikace.app.TextBlock, HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count);
                            Grid.SetRowSpan(HomeCompWin.Aplikace.app.TextBlock, HomeCompWin.Aplikace.app.myGrid.RowDefinitions.Count);
                            Grid.SetColumnSpan(HomeCompWin.Aplikace.app.viewBox, HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count);
                            Grid.SetRowSpan(HomeCompWin.Aplikace.app.viewBox, HomeCompWin.Aplikace.app.myGrid.RowDefinitions.Count);
                            But.SetUserButtons(false, "Předešlí", "Přečti", "Další");
                            // The tag repeats the folder-index form parsed above.
                            HomeCompWin.Aplikace.app.gUserButtons.Tag = kam + "-" + index;
                            HomeCompWin.Aplikace.app.gUserButtons.Visibility = Visibility.Visible;
                            break;
                        case "jpg":
                        case "png":
                        case "jpeg":
                            Showw.Image(shortPath, 0, 2, 0, 2);
                            But.SetUserButtons(false, "Předešlí", "Další");
                            HomeCompWin.Aplikace.app.gUserButtons.Tag = kam + "-" + index;
                            HomeCompWin.Aplikace.app.gUserButtons.Visibility = Visibility.Visible;
                            break;
                        case "mp3":
                            But.SetUserButtons(false, "Předešlí", "Znova", "Další");
                            HomeCompWin.Aplikace.app.gUserButtons.Tag = kam + "-" + index;
                            HomeCompWin.Aplikace.app.gUserButtons.Visibility = Visibility.Visible;
                            Globals.wplayer.URL = fullPath;
                            Globals.wplayer.controls.play();
                            // Playback uses the full path, while the label shows the title line
                            // from the .inf entry.
                            HomeCompWin.Aplikace.app.TextBlock.Text = "Právě posloucháš:\n" + Globals.zabava[index][0];
                            Grid.SetRow(HomeCompWin.Aplikace.app.viewBox, 0);
                            Grid.SetRowSpan(HomeCompWin.Aplikace.app.viewBox, HomeCompWin.Aplikace.app.myGrid.RowDefinitions.Count());
                            Grid.SetColumn(HomeCompWin.Aplikace.app.viewBox, 0);
                            Grid.SetColumnSpan(HomeCompWin.Aplikace.app.viewBox, HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count());
                            HomeCompWin.Aplikace.app.myGrid.Children.Add(HomeCompWin.Aplikace.app.viewBox);
                            break;

                    }
                    // Leaves before the default actions and before prevKeyword and prevDestination
                    // are updated at the end. Those fields keep the previous call's values.
                    return;
                }
                // Except for alarm/alarm.txt, every move destination reaching here must be a
                // dictConfigs key once ".txt" is added. Panels and the main panel need an entry
                // too.
                if (destination != "alarm/alarm.txt" && Globals.dictConfigs[destination + ".txt"].img != null)//IMG
                {
                    HomeCompWin.Aplikace.app.myGrid.Children.Clear();
                    System.Diagnostics.Debug.WriteLine("pred odst NumOfCH " + HomeCompWin.Aplikace.app.myGrid.Children.Count + " c " + Globals.COUNTER);
                    Console.WriteLine("TEST: "+destination);
                    string meno = Globals.dictConfigs[destination + ".txt"].img;
                    HomeCompWin.Aplikace.app.background.ImageSource = new BitmapImage(new Uri(Globals.ADDRESS + "white.png"));
                    System.Windows.Controls.Image img = new System.Windows.Controls.Image();
                    // Like the background Uri, ADDRESS + meno must form an absolute path or the
                    // constructor throws.
                    BitmapImage bi3 = new BitmapImage(new Uri(Globals.ADDRESS + meno));
                    System.Diagnostics.Debug.WriteLine("FILE NAME " + meno);
                    img.Source = bi3;
                    // Row and column 0 with full spans make the image cover the whole grid.
                    Grid.SetRow(img, 0);
                    Grid.SetRowSpan(img, HomeCompWin.Aplikace.app.myGrid.RowDefinitions.Count);
                    Grid.SetColumn(img, 0);
                    Grid.SetColumnSpan(img, HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count);
                    HomeCompWin.Aplikace.app.myGrid.Children.Add(img);
                    System.Diagnostics.Debug.WriteLine("PO odst NumOfCH " + HomeCompWin.Aplikace.app.myGrid.Children.Count);
                }
                if (destination == "grafy/0000_Hlavni")//Grafy
                {
                    List<string> list = new List<string>();
                    // Today's logs; none yet gives an empty list.
                    DirectoryInfo dir = new DirectoryInfo(LogMain.Folder(DateTime.Now));
                    System.IO.FileInfo[] files = dir.Exists ? dir.GetFiles() : new System.IO.FileInfo[0];
                    foreach (System.IO.FileInfo dirr in files)
                    {
                        // A log file's name up to its first '.' becomes both the button label and
                        // its tag.
                        list.Add(dirr.Name.Split('.')[0]);
                    }
                    List<System.Windows.Controls.Button> but = HomeCompWin.Aplikace.app.SP_buttons.Children.Cast<System.Windows.Controls.Button>().ToList();
                    // Reuses the buttons already in SP_buttons. The first list.Count get a label,
                    // tag and height, and the rest are collapsed; names beyond the button count
                    // get no button. Height is grid height over count plus one, plus 20: a
                    // 600-pixel grid with 5 logs gives 600 / 6 + 20 = 120. Before layout,
                    // ActualHeight is 0, so the height is 20.
                    for (int i = 0; i < but.Count; i++)
                    {
                        if (i < list.Count)
                        {
                            but[i].Content = list[i];
                            but[i].Height = HomeCompWin.Aplikace.app.myGrid.ActualHeight / (list.Count() + 1) + 20;
                            but[i].Tag = list[i];
                        }
                        but[i].Visibility = (i < list.Count) ? Visibility.Visible : Visibility.Collapsed;
                    }
                    HomeCompWin.Aplikace.app.myGrid.Children.Add(HomeCompWin.Aplikace.app.scrollviewer);
                    HomeCompWin.Aplikace.app.SP_buttons.Tag = "Grafy";
                    HomeCompWin.Aplikace.app.SP_buttons.Visibility = Visibility.Visible;

                    // Removes trailing columns until two remain; a grid with two or fewer is left
                    // as is.
                    while (HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count() > 2)
                        HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.RemoveAt(HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count() - 1);
                }
                if (destination == "vtipy/vtipy")
                {
                    HomeCompWin.Aplikace.app.myGrid.Children.Clear();
                    But.SetUserButtons(false, "Předešlí", "Přečti", "Další");
                    HomeCompWin.Aplikace.app.gUserButtons.Tag = "vtip";
                    HomeCompWin.Aplikace.app.gUserButtons.Visibility = Visibility.Visible;
                    string pathh = Globals.ADDRESS + "vtipy";
                    string[] jokes = Directory.GetFiles(pathh, "*.txt");
                    // Stores the folder and the joke paths in Vtip's static fields for later steps
                    // through the jokes.
                    Vtip.folder = pathh;
                    Vtip.vtipy = jokes;
                    while (HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count() > 2)
                        HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.RemoveAt(HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count() - 1);
                    List<string> list = new List<string>();
                    DirectoryInfo dir = new DirectoryInfo(Globals.ADDRESS + "vtipy");
                    System.IO.FileInfo[] files = dir.GetFiles("*.txt");
                    foreach (System.IO.FileInfo dirr in files)
                    {
                        Console.WriteLine(dirr);
                        list.Add(dirr.Name);
                    }
                    List<System.Windows.Controls.Button> but = HomeCompWin.Aplikace.app.SP_buttons.Children.Cast<System.Windows.Controls.Button>().ToList();
                    for (int i = 0; i < but.Count; i++)
                    {
                        if (i < list.Count)
                        {
                            but[i].Content = list[i].Split('.')[0];
                            but[i].Height = HomeCompWin.Aplikace.app.myGrid.ActualHeight / (list.Count() + 1) + 20;
                            but[i].Tag = Globals.ADDRESS + "vtipy/" + list[i];
                                but[i].Background = new SolidColorBrush(Color.FromArgb(220, 150, 150, 150));
                            music.songs.zoznam.Add(((string)but[i].Tag));
                        }
                        but[i].Visibility = (i < list.Count) ? Visibility.Visible : Visibility.Collapsed;
                    }
                    HomeCompWin.Aplikace.app.myGrid.Children.Add(HomeCompWin.Aplikace.app.scrollviewer);
                    HomeCompWin.Aplikace.app.SP_buttons.Visibility = Visibility.Visible;
                    TextBox gui = new TextBox();
                    // Shows the joke at Globals.idxVtip from the GetFiles list, so the folder
                    // needs at least one .txt file and the index must be in range.
                    gui.Text = File.ReadAllText(jokes[Globals.idxVtip]);
                    gui.TextWrapping = TextWrapping.Wrap;
                    gui.AcceptsReturn = true;
                    gui.FontSize = 18;
                    gui.FontWeight = FontWeights.Bold;
                    gui.HorizontalAlignment = HorizontalAlignment.Center;
                    gui.VerticalAlignment = VerticalAlignment.Center;
                    Grid.SetRow(gui, 0);
                    Grid.SetColumn(gui, 0);
                    Grid.SetColumnSpan(gui, 4);
                    HomeCompWin.Aplikace.app.myGrid.Children.Add(gui);
                }
                if (destination == "hudba/hudba")
                {
                    But.SetUserButtons(false, "Předešlí", "Další", "Automatický režim");
                    HomeCompWin.Aplikace.app.gUserButtons.Tag = "hudba";
                    HomeCompWin.Aplikace.app.gUserButtons.Visibility = Visibility.Visible;
                    music.songs.zoznam.Clear();
                    // Replaces the song list with every .mp3 file in the hudba folder.
                    music.songs.zoznam.AddRange(Directory.GetFiles(Globals.ADDRESS + "hudba", "*.mp3"));
                }
                if (destination == "skype/skype")
                {
                    skypeUsers.users.Clear();
                    while (HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count() > 2)
                        HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.RemoveAt(HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count() - 1);
                    // After trimming to two columns, two equal star columns are added, so the grid
                    // ends with four.
                    ColumnDefinition def3 = new ColumnDefinition();
                    ColumnDefinition def4 = new ColumnDefinition();
                    def3.Width = new GridLength(1, GridUnitType.Star);
                    HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Add(def3);
                    def4.Width = new GridLength(1, GridUnitType.Star);
                    HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Add(def4);
                    int helper = 0;
                    // Holds position pairs for four users. User j reads pos[2j] and pos[2j+1]; the
                    // second user, for example, gets 0 and 2.
                    List<int> pos = new List<int> { 0, 0, 0, 2, 1, 0, 1, 2 };
                    // Reads the actions in file order. name, confirm and showImage set the pending
                    // fields, and each skype_call creates a user from whatever is pending at that
                    // point. A user's settings must therefore come before their skype_call line.
                    for (int idCount = 0; Globals.dictConfigs[destination + ".txt"].ListAkcie.Count > idCount; idCount++)
                    {
                        if (Globals.dictConfigs[destination + ".txt"].ListAkcie[idCount].keyword == "name")
                        {
                            staticSkypeUser.name = Globals.dictConfigs[destination + ".txt"].ListAkcie[idCount].destination;
                        }
                        if (Globals.dictConfigs[destination + ".txt"].ListAkcie[idCount].keyword == "confirm")
                        {
                            staticSkypeUser.confirmation = Globals.dictConfigs[destination + ".txt"].ListAkcie[idCount].destination;
                        }
                        if (Globals.dictConfigs[destination + ".txt"].ListAkcie[idCount].keyword.ToLower() == "showImage".ToLower())
                        {
                            staticSkypeUser.image = Globals.dictConfigs[destination + ".txt"].ListAkcie[idCount].destination;
                        }
                        if (Globals.dictConfigs[destination + ".txt"].ListAkcie[idCount].keyword == "skype_call")
                        {
                            staticSkypeUser.userName = Globals.dictConfigs[destination + ".txt"].ListAkcie[idCount].destination;
                            skypeUser user1 = new skypeUser();

                            user1.name = staticSkypeUser.name;
                            user1.userName = staticSkypeUser.userName;
                            user1.confirmation = staticSkypeUser.confirmation;
                            user1.image = staticSkypeUser.image;
                            // Only the confirmation is reset. Name and image carry over to the
                            // next user unless that user's lines set them again.
                            staticSkypeUser.confirmation = "";
                            skypeUsers.users.Add(user1);
                        }
                    }
                    for (int j = 0; j < skypeUsers.users.Count; j++)
                    {
                        Label label = new Label();
                        label.FontSize = 18;
                        label.FontWeight = FontWeights.Bold;
                        label.VerticalAlignment = VerticalAlignment.Center;
                        label.Content = string.Format("Zavolaj {0}", skypeUsers.users[j].name);
                        Showw.Label(label, pos[helper], pos[helper + 1], 1);
                        // The image's second argument is one more than the label's second position
                        // value.
                        Showw.Image(skypeUsers.users[j].image, pos[helper + 1] + 1, 1, pos[helper], 1);
                        helper += 2;

                    }
                    Globals.fromSkype = true;
                }
                // Runs the page's default actions for all move destinations except the main panel
                // and alarm/alarm.txt. showZabava has already returned by this point.
                if (destination != "spotrebice/Panel" && destination != "alarm/alarm.txt" && !destination.Contains("showZabava"))
                {
                    if (Globals.dictConfigs[destination + ".txt"].ListDefaultAkcie.Count > 0)
                    {
                        for (int defCount = 0; defCount < Globals.dictConfigs[destination + ".txt"].ListDefaultAkcie.Count; defCount++)
                        {

                            // A stored value such as " readThis-Hello there" splits at '-'. The
                            // keyword loses its spaces. readThis and confirm keep the spaced text
                            // " Hello there", while other keywords have spaces stripped from their
                            // destination. Text after a second '-' is dropped.
                            string[] akc = Globals.dictConfigs[destination + ".txt"].ListDefaultAkcie[defCount].destination.Split('-');
                            Console.WriteLine("DEFAULT ACTION " + Globals.dictConfigs[destination + ".txt"].ListDefaultAkcie[defCount].destination);
                            // The nested call passes false, so the path is not extended. It also
                            // updates prevKeyword before this call overwrites it at the end.
                            Action(akc[0].Replace(" ", string.Empty),
                                    (akc[0].Replace(" ", string.Empty) == "readThis" || akc[0].Replace(" ", string.Empty) == "confirm") ? akc[1] : akc[1].Replace(" ", string.Empty), false);
                        }
                    }
                }
                if (destination == "zabava/0000_Hlavni")
                {
                    HomeCompWin.Aplikace.app.SP_buttons.Tag = "zabava";
                    List<string> list = new List<string>();
                    // Each line of !Info.txt must have the form label|tag. The label becomes the
                    // button text and the tag the button's Tag.
                    string[] conf = File.ReadAllLines(Globals.ADDRESS + "Zabava/!Info.txt");
                    foreach (var line in conf)
                    {
                        Console.WriteLine(line);
                        list.Add(line);
                    }
                    while (HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count() > 2)
                        HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.RemoveAt(HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count() - 1);
                    List<System.Windows.Controls.Button> but = HomeCompWin.Aplikace.app.SP_buttons.Children.Cast<System.Windows.Controls.Button>().ToList();
                    for (int i = 0; i < but.Count; i++)
                    {
                        if (i < list.Count)
                        {
                            but[i].Content = list[i].Split('|')[0];
                            but[i].Height = HomeCompWin.Aplikace.app.myGrid.ActualHeight / (list.Count() + 1) + 20;
                            but[i].Tag = list[i].Split('|')[1];
                        }
                        but[i].Visibility = (i < list.Count) ? Visibility.Visible : Visibility.Collapsed;
                    }
                    HomeCompWin.Aplikace.app.myGrid.Children.Add(HomeCompWin.Aplikace.app.scrollviewer);
                    HomeCompWin.Aplikace.app.SP_buttons.Visibility = Visibility.Visible;
                }
                else if (destination.Contains("zabava/"))
                {
                    while (HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count() > 2)
                        HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.RemoveAt(HomeCompWin.Aplikace.app.myGrid.ColumnDefinitions.Count() - 1);
                    string[] zab = destination.Split('/');
                    // Cuts the last segment and its '/'. "zabava/x/0000_Hlavni" gives "zabava/x".
                    string path = destination.Remove(destination.Length - zab[zab.Length - 1].Length - 1);
                    Globals.zabava.Clear();
                    List<string> list = new List<string>();
                    DirectoryInfo dir = new DirectoryInfo(Globals.ADDRESS + path);
                    System.IO.FileInfo[] files = dir.GetFiles("*.inf");
                    int idx = 0;
                    // Each .inf file becomes one Globals.zabava entry made of its lines. The first
                    // line is the button title, so every file needs at least one line, and two for
                    // showZabava to find a file name.
                    foreach (System.IO.FileInfo dirr in files)
                    {
                        List<string> list2 = new List<string>();
                        string[] lines = File.ReadAllLines(Globals.ADDRESS + path + "/" + dirr.Name);
                        for (int j = 0; j < lines.Length; j++)
                            list2.Add(lines[j]);
                        Globals.zabava.Add(list2);
                        list.Add(Globals.zabava[idx][0]);
                        idx++;
                    }
                    List<System.Windows.Controls.Button> but = HomeCompWin.Aplikace.app.SP_buttons.Children.Cast<System.Windows.Controls.Button>().ToList();
                    for (int i = 0; i < but.Count; i++)
                    {
                        if (i < list.Count)
                        {
                            but[i].Content = list[i];
                            but[i].Height = HomeCompWin.Aplikace.app.myGrid.ActualHeight / (list.Count() + 1) + 20;
                            // The tag takes the path-index form that the showZabava branch splits
                            // back apart.
                            but[i].Tag = path + "-" + i;
                        }
                        but[i].Visibility = (i < list.Count) ? Visibility.Visible : Visibility.Collapsed;
                    }
                    HomeCompWin.Aplikace.app.myGrid.Children.Add(HomeCompWin.Aplikace.app.scrollviewer);
                    HomeCompWin.Aplikace.app.SP_buttons.Visibility = Visibility.Visible;
                }

            }
            if (keyword == "read")
            {
                try
                {
                    // Reads the file as UTF-8 and speaks it without waiting. A read failure is
                    // caught and only written to the debug output.
                    speak.SpeakAsync(File.ReadAllText(Globals.ADDRESS + destination, Encoding.UTF8));
                }
                catch
                {
                    System.Diagnostics.Debug.WriteLine("ERROR2: FILE " + Globals.ADDRESS + destination + " DOESN'T EXIST");
                }
            }
            if (keyword.ToLower() == "readThis".ToLower())
            {
                speak.SpeakAsync(destination);
            }
            // Skipped while the last path entry is the Skype page, whose confirm lines are
            // gathered per user instead; Globals.path must have at least one entry.
            if (keyword == "confirm" && Globals.path[Globals.path.Count-1] != "skype/skype")
            {
                Showw.Confirm(destination);
            }
            if (keyword == "skype_call")
            {
                for(int user=0; user<skypeUsers.users.Count; user++)
                {
                    // Every user whose userName matches is checked. A user with a non-empty
                    // confirmation gets the prompt with ANO/NE buttons.
                    if (skypeUsers.users[user].userName == destination)
                    {
                        Globals.skypeName = skypeUsers.users[user].name;
                        if (skypeUsers.users[user].confirmation != "")
                        {
                            Showw.Confirm(skypeUsers.users[user].confirmation + " " + Globals.skypeName + "?");
                            But.SetUserButtons(true, "ANO", "NE");
                            HomeCompWin.Aplikace.app.gUserButtons.Tag = "confirm_skype";
                            HomeCompWin.Aplikace.app.gUserButtons.Visibility = Visibility.Visible;
                            Globals.skypeName = "";

                        }
                    }

                }
                // prevKeyword holds the previous call's keyword, including nested default-action
                // calls. The call is placed only when that keyword was not "confirm".
                if (Globals.prevKeyword != "confirm")
                {
                    SKYPE4COMLib.Skype skype = new Skype();
                    skype.PlaceCall(destination);
                }
                // Keeps the destination even when no call was placed.
                Globals.passDest = destination;
                Console.WriteLine(Globals.path[Globals.path.Count - 1] + " " + keyword + " " + destination + " " + Globals.prevKeyword + " " + Globals.prevDestination);
            }
            // Not reached when the showZabava branch returns early.
            Globals.prevKeyword = keyword;
            Globals.prevDestination = destination;
            System.Diagnostics.Debug.Print("k: " + keyword + " d: " + destination);
        }
        /// <summary>
        /// Reads Globals.ADDRESS plus address and registers the result in dictConfigs under that
        /// address, the key Action matches against. The file must have at least one line, because
        /// the first line is inspected before the loop.
        /// </summary>
        public static void ToClass(string address)
        {
            string[] lines = System.IO.File.ReadAllLines(Globals.ADDRESS + address);
            Polozka pol = new Polozka();
            List<Akcia> list = new List<Akcia>();
            List<Akcia> defaults = new List<Akcia>();
            // A first line without ':' ends the method with nothing registered.
            if (lines[0].Split(':')[0] == lines[0])
                return;
            // This test uses the unstripped line, so the value must follow the colon directly.
            // "x:weatherCity-City" stores "City" as the first action, which Action's weather
            // branch reads as ListAkcie[0].
            if (lines[0].Split(':')[1].Split('-')[0] == "weatherCity")
            {
                Akcia ak = new Akcia();
                ak.keyword = "weatherCity";
                ak.destination = lines[0].Split(':')[1].Split('-')[1];
                list.Add(ak);
            }
            // The img key is checked only on the first line, with spaces removed. The value is the
            // text between the first and second ':'.
            if (lines[0].Replace(" ", string.Empty).Split(':')[0] == "img")
                pol.img = lines[0].Replace(" ", string.Empty).Split(':')[1];
            for (int line = 0; line < lines.Length; line++)
            {
                // default_action values keep their spaces; Action strips them later. The file may
                // end with such a line.
                while (line < lines.Length && lines[line].Replace(" ", string.Empty).Split(':')[0]=="default_action")
                {
                    Akcia act = new Akcia();
                    // Keeps the text between the first and second ':', spaces included.
                    act.destination = lines[line].Split(':')[1];
                    defaults.Add(act);
                    line++;
                }
                // The default_action run above can end the file, leaving nothing more to parse.
                if (line == lines.Length)
                    break;
                // Writes the stripped line back into the array, so later reads see it without
                // spaces.
                lines[line] = lines[line].Replace(" ", string.Empty);
                string[] splits = lines[line].Split(':');
                // Lines other than area, action and default_action are ignored, including the
                // first line after its checks above.
                if (splits[0] == "area")
                {
                    Akcia ak = new Akcia();
                    ak.area = splits[1];
                    int areaLine = line + 1;
                    // Consumes the run of action lines after an area. The first reuses ak; later
                    // ones get a new Akcia with the same area. Text after a second '-' is dropped.
                    // The run ends at the last line.
                    while (line + 1 < lines.Length && lines[line + 1].Replace(" ", string.Empty).Split(':')[0] == "action")
                    {
                        lines[line + 1] = lines[line + 1].Replace(" ", string.Empty);
                        splits = lines[line + 1].Split(':');
                        if (splits[0] == "action" && areaLine == line + 1)
                        {
                            string[] thigs = splits[1].Split('-');
                            ak.keyword = thigs[0];
                            ak.destination = thigs[1];
                            list.Add(ak);
                        }
                        else
                        {
                            Akcia akc = new Akcia();
                            akc.area = ak.area;
                            string[] thigs = splits[1].Split('-');
                            akc.keyword = thigs[0];
                            akc.destination = thigs[1];
                            list.Add(akc);
                        }
                        line++;
                    }
                }

            }
            // The two lists are assigned only after every line has been read.
            pol.ListAkcie = list;
            pol.ListDefaultAkcie = defaults;
            Globals.dictConfigs.Add(address, pol);
        }
    }
}
