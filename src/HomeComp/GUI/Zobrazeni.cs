/*
 * Switches the main window between the intro, user and info views by giving one of three grid rows
 * the whole height. Init must run first: it stores the window that the other methods read, paints
 * the info background blue, loads the warning image from the Obrazky folder beside the executable,
 * and opens the info view. ToNormal moves from info to intro and does nothing in any other view.
 */
using System;
using System.IO;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Newtonsoft.Json;
using System.Net.Mail;





namespace HomeComp.GUI
{
    public class Zobrazeni
    {
        public static HomeCompWin.Aplikace mainWindow = null;
        public static void Init(HomeCompWin.Aplikace mainWindowIn)
        {

            mainWindow = mainWindowIn;

            mainWindow.recInfoImageBack.Fill = System.Windows.Media.Brushes.Blue;

            System.Windows.Media.Imaging.BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Obrazky", "Vykricnik.png"));

            bitmap.EndInit();
            mainWindow.imgInfoImageFront.Source = bitmap;
            SetZobrazeni(EnZobrazeniType.Info);
        }

        private static EnZobrazeniType zobrazeniTypeActual = EnZobrazeniType.None;

        public enum EnZobrazeniType { None, Intro, User, Info }

        public static void SetZobrazeni(EnZobrazeniType zobrazeniType)
        {
            // The view is recorded before the null check, so ToNormal sees it even when the grid
            // is missing.
            zobrazeniTypeActual = zobrazeniType;
            if (mainWindow.gMain == null) return;
            // Star heights of 100 and 0 give the chosen row all the space and collapse the other
            // two; rows 0, 1 and 2 hold intro, user and info.
            mainWindow.gMain.RowDefinitions[0].Height = new System.Windows.GridLength((zobrazeniType == EnZobrazeniType.Intro) ? 100 : 0, System.Windows.GridUnitType.Star);
            mainWindow.gMain.RowDefinitions[1].Height = new System.Windows.GridLength((zobrazeniType == EnZobrazeniType.User) ? 100 : 0, System.Windows.GridUnitType.Star);
            mainWindow.gMain.RowDefinitions[2].Height = new System.Windows.GridLength((zobrazeniType == EnZobrazeniType.Info) ? 100 : 0, System.Windows.GridUnitType.Star);

        }
        public const int numColorRed = 200;
        public const int numColorBlue = 100;
        public const int numColorGreen = 0;

        public static void ToNormal()
        {
            if (zobrazeniTypeActual != EnZobrazeniType.Info) return;

            SetZobrazeni(EnZobrazeniType.Intro);
        }
    }
}
