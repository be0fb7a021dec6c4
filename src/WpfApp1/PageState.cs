/*
 * Shared state kept in public static fields, so any code can read or overwrite it without an
 * instance; each class groups related values such as names, indexes and update times.
 */
using System;
using System.Windows.Controls;
using WpfApp1;





namespace WpfApp1
{
    static public class FileInfo
    {
        static public DateTime update;
        static public string name;
        static public int FirstIDX;
        static public int LastIDX;
        static public DateTime updated;
    }

    static public class Vtip
    {
        static public string folder;
        static public string[] vtipy;
    }

    static public class WF
    {
        static public string mesto;
        static public int idxTomorrow;
        static public int idxUpTomorrow;
        static public DateTime updated;

        /// <summary>
        /// Null until some code assigns it, as are all string and array fields here.
        /// </summary>
        static public weatherForecast forecast;
    }


    static public class staticSkypeUser
    {
        static public string name;
        static public string userName;
        static public string confirmation;
        static public string image;
    }

}
