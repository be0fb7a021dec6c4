using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using HomeComp.Common;
using HomeComp.Log;
using WpfApp1;

namespace HomeComp.Devices
{
    public class MyDevice
    {
        public byte Address;
        public string Name;

        /// <summary>
        /// The last value received; null until one arrives.
        /// </summary>
        public long? Value;

        public override string ToString()
        {
            return Name + ": " + Value;
        }
    }

    /// <summary>
    /// The devices and their last values.
    /// </summary>
    public class MyData
    {
        public static ObservableCollection<MyDevice> devicesOC = new ObservableCollection<MyDevice>();

        /// <summary>
        /// Set when a value arrives, so that the rules run at the next tick.
        /// </summary>
        public static bool eventYes = false;

        public static readonly object MyDataLock = new object();

        /// <summary>
        /// Reads the devices from "zariadenie: &lt;address in hex&gt; - &lt;name&gt;" lines; null
        /// means zariadenia/zariadenia.txt under Globals.ADDRESS.
        /// </summary>
        public static void LoadDeviceConfigs(string path)
        {
            devicesOC.Clear();
            foreach (string line in File.ReadAllLines(path ?? Globals.ADDRESS + "zariadenia/zariadenia.txt"))
            {
                if (line.Split(':')[0].Trim() != "zariadenie")
                    continue;
                string[] kv = line.Split(':')[1].Split('-');
                devicesOC.Add(new MyDevice { Address = MyUtils.AsciiHexToBytes(kv[0].Trim())[0], Name = kv[1].Trim() });
            }
        }

        /// <summary>
        /// A packet: [0] the device's address, [1] the length counted from itself, then the value
        /// (unsigned, most significant byte first), then the checksum (DeviceUtils.CheckCRC at
        /// position 1). A bad checksum or an unknown address changes nothing.
        /// </summary>
        public static void FromPacket(byte[] paket)
        {
            if (!DeviceUtils.CheckCRC(paket, 1))
                return;
            int idx = devicesOC.ToList().FindIndex(d => d.Address == paket[0]);
            if (idx < 0)
                return;
            long hodnota = 0;
            for (int i = 2; i < paket[1]; i++)
                hodnota = hodnota * 256 + paket[i];
            MyDevice device;
            lock (MyDataLock)
            {
                // A new item, so that the device list shows the new value.
                device = new MyDevice { Address = paket[0], Name = devicesOC[idx].Name, Value = hodnota };
                devicesOC[idx] = device;
                eventYes = true;
            }
            LogMain.Write(device.Name, hodnota.ToString());
        }
    }
}
