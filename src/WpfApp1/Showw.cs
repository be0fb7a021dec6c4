/*
 * Builds tile screens in the shared grid Aplikace.app.myGrid from text lines of the form key:path,
 * where each path names an image under Globals.ADDRESS. Panel picks a column count and resizes the
 * grid to it. It writes each tile's touch area into Globals.array_of_areas as "x1,y1;x2,y2"
 * percentage strings, runs an optional default action, then places the images and records in
 * Globals.destinations_from_panel where each tile leads. The other methods add single labels and
 * images, a two-entry weather forecast, or a full-grid confirmation overlay with ANO and NE
 * buttons to the same grid.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using HomeCompWin;
using HomeComp.Devices;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Net.Mail;


using HomeComp.GUI;


namespace WpfApp1
{
    public static class Showw
    {
        /// <summary>
        /// main_panel decides whether the column count comes from the subfolders of spotrebice or
        /// from the number of lines; lines gives the optional default action and one key:path line
        /// per tile.
        /// </summary>
        public static void Panel(string[] lines, bool main_panel)
        {

            List<string> destinations = new List<string>();
            List<string> list_of_busy_cols = new List<string>();

            // info marks the two-tile layout: two full-height images side by side instead of a
            // grid filled row by row.
            bool info = false;

            // The area list is rebuilt on each call, so areas from a previous panel do not remain.
            Globals.array_of_areas.Clear();

            int numOfCols;
            if (main_panel)
            {
                DirectoryInfo d = new DirectoryInfo(Globals.ADDRESS + "spotrebice");
                // Each subfolder counts as one tile and two tiles share a column, so 5 folders
                // give 3 columns and 4 give 2.
                int pocetPloch = d.GetDirectories().Length;
                if (pocetPloch % 2 == 0)
                {
                    numOfCols = pocetPloch / 2;
                }
                else
                {
                    numOfCols = (pocetPloch / 2) + 1;
                }

                Debug.WriteLine("FOLDERS IN FOLDER: " + pocetPloch + ", NUM OF COLUMNS:" + numOfCols + ", COUNT: " + Aplikace.app.myGrid.ColumnDefinitions.Count());

            }

            else
            {
                // The first line is not counted as a tile. Two tiles per column, rounded up: 5
                // lines give 4 tiles in 2 columns. Two tiles take the two-column info layout.
                numOfCols = (lines.Count() - 1 == 2) ? 2 : lines.Count() / 2;
                Console.WriteLine("NUMOFCOLUMNS " + numOfCols);
                Console.WriteLine("ELSE" + (lines.Count() - 1));

                if (lines.Count() - 1 == 2) info = true;
            }

            // Columns are removed from the end, or new ones appended, until the grid has exactly
            // numOfCols; the columns that remain keep their definitions.
            while (numOfCols < Aplikace.app.myGrid.ColumnDefinitions.Count())
            {
                Aplikace.app.myGrid.ColumnDefinitions.RemoveAt(Aplikace.app.myGrid.ColumnDefinitions.Count - 1);
            }

            if (Aplikace.app.myGrid.ColumnDefinitions.Count < numOfCols)
            {
                int difference = numOfCols - Aplikace.app.myGrid.ColumnDefinitions.Count;
                Debug.WriteLine("dif: " + difference);
                for (int i = 0; i < difference; i++)
                    Aplikace.app.myGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            Debug.WriteLine("COUNT: " + Aplikace.app.myGrid.ColumnDefinitions.Count);

            // panel_position starts one step below zero so that after the first increment the left
            // edge is 0; panel_position2 stays one step ahead as the right edge.
            double panel_position = -1.0 / numOfCols;
            double panel_position2 = 0;

            for (int run = 0; run < numOfCols; run++)
            {
                if (!info)
                { 
                    Area left = new Area();
                    Area right = new Area();
                    Area left2 = new Area();
                    Area right2 = new Area();

                    panel_position += (1.0 / numOfCols);
                    panel_position2 += (1.0 / numOfCols);

                    // Coordinates are percentages of the panel: each column gets an upper area
                    // from y 62 to 0 and a lower one from 100 to 62. With 2 columns, run 0 yields
                    // "0,62;50,0" and "0,100;50,62", and run 1 the same from 50 to 100.
                    left.Cx = panel_position * 100;
                    left2.Cx = panel_position * 100;
                    left.Cy = 62;
                    left2.Cy = 100;
                    right.Cx = panel_position2 * 100;
                    right2.Cx = panel_position2 * 100;

                    right.Cy = 0;
                    right2.Cy = 62;


                    // A period is set as the decimal separator, so a fraction such as 33.3 never
                    // adds a comma that would clash with the comma between x and y.
                    NumberFormatInfo decComma = new NumberFormatInfo();
                    decComma.NumberDecimalSeparator = ".";

                    String result = left.Cx.ToString(decComma) + "," + left.Cy.ToString(decComma) + ";" + right.Cx.ToString(decComma) + "," + right.Cy.ToString(decComma);
                    String result2 = left2.Cx.ToString(decComma) + "," + left2.Cy.ToString(decComma) + ";" + right2.Cx.ToString(decComma) + "," + right2.Cy.ToString(decComma);
                    Globals.array_of_areas.Add(result);
                    Globals.array_of_areas.Add(result2);
                }
                else
                {
                    // In the info layout the two strings cover the left and right halves of the
                    // width at full height.
                    Globals.array_of_areas.Add("0,100;50,0");
                    Globals.array_of_areas.Add("50,100;100,0");
                }


            }

            Globals.PanelOpened = true;
            Aplikace.app.background.ImageSource = new BitmapImage(new Uri(Globals.ADDRESS + "white.png"));
            int j = 0;


            // COUNTER and destinations_from_panel are reset so they describe only this panel.
            Globals.COUNTER = 0;
            Globals.destinations_from_panel.Clear();
            // An optional first line "default_action: a - b" is passed to Parse.Action as "a" and
            // "b" with spaces removed, and j moves past it so tiles start on the next line.
            if (lines[0].Split(':')[0].Replace(" ", string.Empty) == "default_action")
            {
                Parse.Action(lines[0].Split(':')[1].Split('-')[0].Replace(" ", String.Empty), lines[0].Split(':')[1].Split('-')[1].Replace(" ", String.Empty), false);
                j++;
            }

            // All previous children, tiles, labels and overlays alike, are removed before the new
            // tiles are added.
            Aplikace.app.myGrid.Children.Clear();

            if (!info)
            {
                // Tiles fill column by column, top to bottom over every grid row, and each tile
                // uses the next line. There must be at least j plus columns times rows lines.
                for (int columnIndex = 0; columnIndex < Aplikace.app.myGrid.ColumnDefinitions.Count; columnIndex++)
                {
                    for (int rowIndex = 0; rowIndex < Aplikace.app.myGrid.RowDefinitions.Count; rowIndex++)
                    {

                        System.Windows.Controls.Image myImage = new System.Windows.Controls.Image();
                        myImage.Tag = "ahoj";
                        // Spaces are stripped and the text between the first and second colon is
                        // the image path; a line without a colon throws when lines2[1] is read.
                        lines[j] = lines[j].Replace(" ", string.Empty);
                        String[] lines2 = lines[j].Split(new char[] { ':' });
                        String temp = lines2[1];

                        BitmapImage imgSource = new BitmapImage();
                        // If the image cannot be created, the method returns at once and leaves
                        // the tiles and counters placed so far.
                        try
                        {
                            imgSource = new BitmapImage(new Uri(Globals.ADDRESS + temp));
                        }
                        catch(Exception e)
                        {
                            return;
                        }
                        Console.WriteLine("SOM TU " + temp + " " + rowIndex + " " + columnIndex);
                        myImage.Source = imgSource;

                        myImage.Stretch = System.Windows.Media.Stretch.Fill;
                        Grid.SetColumn(myImage, columnIndex);
                        Grid.SetRow(myImage, rowIndex);
                        Aplikace.app.myGrid.Children.Add(myImage);

                        j++;
                        Globals.COUNTER++;
                        // idx is the length of the last path segment, so cutting it off keeps the
                        // folder: "a/b/lamp.png" becomes "a/b/" plus "0000_Hlavni". A path with no
                        // slash gives just "0000_Hlavni".
                        int idx = temp.Split('.')[0].Length - temp.Split('.')[0].LastIndexOf('/') - 1;
                        Globals.destinations_from_panel.Add(temp.Split('.')[0].Substring(0, (temp.Split('.')[0].Length - idx)) + "0000_Hlavni");

                    }
                }
            }
            else
            {
                // Exactly two tiles are placed, each in column i, starting at row 0 and spanning
                // two rows.
                for (int i = 0; i < 2; i++)
                {
                    System.Windows.Controls.Image myImage = new System.Windows.Controls.Image();

                    // The two tiles follow the optional default line.
                    lines[j + i] = lines[j + i].Replace(" ", string.Empty);
                    String[] lines2 = lines[j + i].Split(':');
                    String temp = lines2[1];
                    Console.WriteLine("AOOOOOOOOOOOOOOJ " + Globals.ADDRESS + temp);

                    BitmapImage imgSource = new BitmapImage();
                    try
                    {
                        imgSource = new BitmapImage(new Uri(Globals.ADDRESS + temp));
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("DO RITI");
                        return;
                    }
                    Grid.SetRowSpan(myImage, 2);
                    myImage.Source = imgSource;

                    myImage.Stretch = System.Windows.Media.Stretch.Fill;
                    Grid.SetColumn(myImage, i);
                    Grid.SetRow(myImage, 0);
                    Aplikace.app.myGrid.Children.Add(myImage);

                    // Here the destination is the tile path cut at its first period:
                    // "a/b/lamp.png" gives "a/b/lamp".
                    Globals.destinations_from_panel.Add(temp.Split('.')[0]);

                }
            }
        }

        /// <summary>
        /// Places an already built label in the shared grid at the given row and column, spanning
        /// rowSpan rows.
        /// </summary>
        public static void Label(Label label, int row, int col, int rowSpan)
        {
            Grid.SetRow(label, row);
            Grid.SetColumn(label, col);
            Grid.SetRowSpan(label, rowSpan);
            Aplikace.app.myGrid.Children.Add(label);

        }

        /// <summary>
        /// Loads destination relative to Globals.ADDRESS and places it with the given spans; unlike
        /// Panel, a failure to load is not caught here.
        /// </summary>
        public static void Image(String destination, int columnIndex, int columnSpan, int rowIndex, int rowSpan)
        {
            System.Windows.Controls.Image myImage = new System.Windows.Controls.Image();
            BitmapImage imgSource = new BitmapImage(new Uri(Globals.ADDRESS + destination));
            myImage.Source = imgSource;

            myImage.Stretch = System.Windows.Media.Stretch.Fill;
            Grid.SetColumn(myImage, columnIndex);
            Grid.SetColumnSpan(myImage, columnSpan);
            Grid.SetRow(myImage, rowIndex);
            Grid.SetRowSpan(myImage, rowSpan);
            Aplikace.app.myGrid.Children.Add(myImage);
        }

        /// <summary>
        /// Shows the forecast entries at idx + 4 and idx + 6 of the list for mesto, so the list
        /// needs at least idx + 7 entries. The icons go to column 1, rows 0 and 1, and both texts
        /// fill the shared TextBlock.
        /// </summary>
        public static void Weather(String mesto, int idx)
        {
            // Only surplus columns are removed; a grid with fewer than two columns is left
            // unchanged.
            while (Aplikace.app.myGrid.ColumnDefinitions.Count() > 2)
            {
                Aplikace.app.myGrid.ColumnDefinitions.RemoveAt(Aplikace.app.myGrid.ColumnDefinitions.Count() - 1);
            }

            #region deni
            // DayOfWeek.ToString returns the English enum name, so every lookup hits one of these
            // seven keys.
            Dictionary<string, string> den = new Dictionary<string, string>
                {
                {"Monday","Pondelí"},
                {"Tuesday", "Uterý"},
                {"Wednesday", "Středa"},
                {"Thursday", "Čtvrtek"},
                {"Friday", "Pátek"},
                {"Saturday", "Sobota"},
                {"Sunday", "Neděle"}};
            #endregion


            Label predpoved = new Label();
            Label predpoved1 = new Label();

            // Each text gives the day and time, temperature, humidity, description, pressure and
            // wind speed of one entry.
            predpoved.Content = String.Format("{0} o {1}:\nTeplota: {2}°C\nVlhkosť vzduchu: {3}%, {4}\nAtmosferický tlak: {5}hPa\nRýchlosť vetra: {6} km/h" , den[fun.getDate(Aplikace.app.GetForcast(mesto).list[idx + 4].dt).DayOfWeek.ToString()],  fun.getDate(Aplikace.app.GetForcast(mesto).list[idx + 4].dt).ToShortTimeString(), Aplikace.app.GetForcast(mesto).list[idx + 4].main.temp,Aplikace.app.GetForcast(mesto).list[idx + 4].main.humidity,   fun.decodeToUTF8(Aplikace.app.GetForcast(mesto).list[idx + 4].weather[0].description),   Aplikace.app.GetForcast(mesto).list[idx + 4].main.pressure,   Aplikace.app.GetForcast(mesto).list[idx + 4].wind.speed); 
            predpoved.FontSize = 18; predpoved.FontWeight = FontWeights.Bold;
            // The icon file is named after the entry's icon code, inside the ikonky folder.
            Image("/ikonky/" + Aplikace.app.GetForcast(mesto).list[idx + 4].weather[0].icon + ".png", 1, 1, 0, 1);

            predpoved1.Content = String.Format("{0} o {1}:\nTeplota: {2}°C\nVlhkosť vzduchu: {3}%, {4}\nAtmosferický tlak: {5}hPa\nRýchlosť vetra: {6} km/h", fun.getDate(Aplikace.app.GetForcast(mesto).list[idx + 6].dt).DayOfWeek.ToString(), fun.getDate(Aplikace.app.GetForcast(mesto).list[idx + 6].dt).ToShortTimeString(), Aplikace.app.GetForcast(mesto).list[idx + 6].main.temp, Aplikace.app.GetForcast(mesto).list[idx + 6].main.humidity, fun.decodeToUTF8(Aplikace.app.GetForcast(mesto).list[idx + 6].weather[0].description), Aplikace.app.GetForcast(mesto).list[idx + 6].main.pressure, Aplikace.app.GetForcast(mesto).list[idx + 6].wind.speed); 
            predpoved1.FontSize = 18; predpoved1.FontWeight = FontWeights.Bold;
            Image("/ikonky/" + Aplikace.app.GetForcast(mesto).list[idx + 6].weather[0].icon + ".png", 1, 1, 1, 1);

            // viewBox is added to the grid spanning two rows; its TextBlock receives both entries
            // separated by a blank line.
            Aplikace.app.myGrid.Children.Add(Aplikace.app.viewBox);
            Grid.SetColumnSpan(Aplikace.app.viewBox, 1);
            Grid.SetRowSpan(Aplikace.app.viewBox, 2);
            Aplikace.app.TextBlock.Text = String.Format("{0} o {1}:\nTeplota: {2}°C\nVlhkosť vzduchu: {3}%, {4}\nAtmosferický tlak: {5}hPa\nRýchlosť vetra: {6} km/h", den[fun.getDate(Aplikace.app.GetForcast(mesto).list[idx + 4].dt).DayOfWeek.ToString()], fun.getDate(Aplikace.app.GetForcast(mesto).list[idx + 4].dt).ToShortTimeString(), Aplikace.app.GetForcast(mesto).list[idx + 4].main.temp, Aplikace.app.GetForcast(mesto).list[idx + 4].main.humidity, fun.decodeToUTF8(Aplikace.app.GetForcast(mesto).list[idx + 4].weather[0].description), Aplikace.app.GetForcast(mesto).list[idx + 4].main.pressure, Aplikace.app.GetForcast(mesto).list[idx + 4].wind.speed) + "\n\n" + String.Format("{0} o {1}:\nTeplota: {2}°C\nVlhkosť vzduchu: {3}%, {4}\nAtmosferický tlak: {5}hPa\nRýchlosť vetra: {6} km/h", den[fun.getDate(Aplikace.app.GetForcast(mesto).list[idx + 6].dt).DayOfWeek.ToString()], fun.getDate(Aplikace.app.GetForcast(mesto).list[idx + 6].dt).ToShortTimeString(), Aplikace.app.GetForcast(mesto).list[idx + 6].main.temp, Aplikace.app.GetForcast(mesto).list[idx + 6].main.humidity, fun.decodeToUTF8(Aplikace.app.GetForcast(mesto).list[idx + 6].weather[0].description), Aplikace.app.GetForcast(mesto).list[idx + 6].main.pressure, Aplikace.app.GetForcast(mesto).list[idx + 6].wind.speed);


        }
        /// <summary>
        /// Covers the whole grid with a gray overlay that shows destination, turning each | into a
        /// line break, so "Delete?|All data" shows two lines.
        /// </summary>
        public static void Confirm(String destination)
        {

            TextBlock txtBlock = new TextBlock();
            for (int i = 0; i < destination.Length; i++)
            {
                txtBlock.Text += (destination[i] == '|') ? '\n' : destination[i];
            }
            txtBlock.FontWeight = FontWeights.Bold;

            // Alpha 200 of 255 leaves the tiles behind faintly visible, and the Viewbox scales the
            // text to fill the overlay.
            Aplikace.app.myGrid.Children.Add(new Border()
            {
                Name = "pomoc",
                Background = new SolidColorBrush(Color.FromArgb(200, 100, 100, 100)),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Child = new Viewbox()
                {
                    Child = txtBlock,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                }
            });

            // The overlay is the child just added, so it is the last one; it starts at 0,0 and
            // spans every current column and row.
            Grid.SetColumn((Aplikace.app.myGrid.Children[Aplikace.app.myGrid.Children.Count - 1]), 0);
            Grid.SetColumnSpan((Aplikace.app.myGrid.Children[Aplikace.app.myGrid.Children.Count - 1]), Aplikace.app.myGrid.ColumnDefinitions.Count());
            Grid.SetRow((Aplikace.app.myGrid.Children[Aplikace.app.myGrid.Children.Count - 1]), 0);
            Grid.SetRowSpan((Aplikace.app.myGrid.Children[Aplikace.app.myGrid.Children.Count - 1]), Aplikace.app.myGrid.RowDefinitions.Count());

            // Two buttons, ANO and NE, are set up, and the button grid is tagged confirm_pomoc
            // before it is shown.
            But.SetUserButtons(true, new string[] { "ANO", "NE" });
            Aplikace.app.gUserButtons.Tag = "confirm_pomoc";
            Aplikace.app.gUserButtons.Visibility = Visibility.Visible;
        }
    }
}
