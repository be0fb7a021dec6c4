/*
 * skypeUser holds four string fields for one user; skypeUsers keeps one shared static list of
 * them, which starts empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WpfApp1
{
    public class skypeUser
    {
        public string name;
        public string userName;
        public string confirmation;
        public string image;
    }

    public static class skypeUsers
    {
        public static List<skypeUser> users = new List<skypeUser>();
    }
}
