using HomeComp.Common;
using HomeComp.GUI;

namespace HomeComp.Devices
{
    /// <summary>
    /// Sends each line from the devices on: "DEV;&lt;packet as hex text&gt;" to MyData, any other
    /// line to the notice queue as a RequestInfo command.
    /// </summary>
    public class MyCmds
    {
        public static HomeCompWin.Aplikace mainWindow = null;

        public static void Init(HomeCompWin.Aplikace mainWindowIn)
        {
            mainWindow = mainWindowIn;
        }

        public static void Process(string line)
        {
            string[] prms = line.Split(';');
            if (prms[0].Trim() == "DEV")
                MyData.FromPacket(MyUtils.AsciiHexToBytes(prms[1].Trim()));
            else
                RequestInfo.CmdProcess(line);
        }
    }
}
