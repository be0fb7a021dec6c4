/*
 * Shapes of the OpenWeatherMap JSON replies, with names matching the reply's fields.
 * weatherForecast holds the city and a list of timed entries, each with main readings, wind and
 * conditions. weather_info.root is the current-weather reply, built from the same parts.
 */
using System.Collections.Generic;

namespace WpfApp1
{
    public class main
    {
        public double temp { get; set; }
        public double pressure { get; set; }
        public double humidity { get; set; }
    }
    public class weather
    {
        /// <summary>
        /// Here main is a string, unlike the main object held by list and root.
        /// </summary>
        public string main { get; set; }
        public string description { get; set; }
        public string icon { get; set; }
    }
    public class city
    {
        public string name { get; set; }
    }
    public class wind
    {
        public double speed { get; set; }
    }
    public class list
    {
        /// <summary>
        /// Unix seconds in UTC; fun.getDate turns it into local time.
        /// </summary>
        public double dt { get; set; }
        public wind wind { get; set; }
        public main main { get; set; }
        public List<weather> weather { get; set; }
    }
    public class weatherForecast
    {
        public city city { get; set; }
        public List<list> list { get; set; }
    }
    public class weather_info
    {
        /// <summary>
        /// The current-weather reply.
        /// </summary>
        public class root
        {
            public string name { get; set; }
            public main main { get; set; }
            public List<weather> weather { get; set; }
            public wind wind { get; set; }
        }
    }
}
