// Stand-in for the Skype client's COM library (SKYPE4COMLib): the Skype client, a host program,
// is not rebuilt. It records and prints what the program asks of it.
using System;
using System.Collections.Generic;

namespace SKYPE4COMLib
{
    public class Skype
    {
        /// <summary>
        /// Every call asked for, by target, in order.
        /// </summary>
        public static List<string> calls = new List<string>();

        public SkypeClient Client { get; } = new SkypeClient();

        public Call PlaceCall(string target, string target2 = "", string target3 = "", string target4 = "")
        {
            calls.Add(target);
            Console.WriteLine("SKYPE (stand-in): call " + target);
            return new Call { Target = target };
        }
    }

    public class SkypeClient
    {
        public bool IsRunning { get; private set; }

        public void Start(bool minimized, bool nosplash)
        {
            IsRunning = true;
            Console.WriteLine("SKYPE (stand-in): client started");
        }
    }

    public class Call
    {
        public string Target;
    }
}
