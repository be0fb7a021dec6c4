// Stand-in for the Skype client's COM library (SKYPE4COMLib): the Skype client, a host program,
// is not rebuilt. It prints what the program asks of it.
using System;

namespace SKYPE4COMLib
{
    public class Skype
    {
        public SkypeClient Client { get; } = new SkypeClient();

        public void PlaceCall(string target, string target2 = "", string target3 = "", string target4 = "")
        {
            Console.WriteLine("SKYPE (stand-in): call " + target);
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
}
