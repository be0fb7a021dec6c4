/*
 * Drives device lines through the whole path: MyInQueue hands each line to MyCmds, which passes
 * DEV packets to MyData. Accepted values land in the device list, the event flag and the day's log
 * file. The file also checks the DeviceUtils checksum pair. The constructor loads two devices and
 * clears the static event flag, so each test starts with no values.
 */
using HomeComp.Common;
using HomeComp.Devices;
using HomeComp.Log;
using Xunit;

namespace HomeComp.Tests
{
    public class DevicesTests : TestData
    {
        public DevicesTests()
        {
            Write("zariadenia/zariadenia.txt", "zariadenie: 01 - Teplota", "zariadenie: 0A - Dvere", "end:");
            MyData.LoadDeviceConfigs(dir + "zariadenia/zariadenia.txt");
            MyData.eventYes = false;
            LogMain.Init();
        }

        /// <summary>
        /// A packet line: address, length, value, checksum made by CreateCRC at position 1.
        /// </summary>
        private static byte[] Paket(byte address, params byte[] value)
        {
            // The length byte counts the address and length bytes themselves, and the trailing
            // zero is the slot CreateCRC fills. Example: address 0x0A with value 01 2C gives 0A 04
            // 01 2C crc, and MyData reads it as 1*256+44 = 300.
            byte[] paket = new[] { address, (byte)(value.Length + 2) }.Concat(value).Append((byte)0).ToArray();
            DeviceUtils.CreateCRC(paket, 1);
            return paket;
        }

        private string LogFile(string name)
        {
            // Must build the same path as LogMain.Folder plus the file name, or the log asserts
            // look in the wrong place.
            return dir + DateTime.Now.ToString("'Log/Rok 'yyyy'/Mesic 'MM'/Den 'dd'/'") + name + ".txt";
        }

        [Fact]
        public void A_good_packet_line_sets_the_device_value_flags_the_event_and_logs_it_for_the_charts()
        {
            MyInQueue.Add("DEV;" + MyUtils.BytesToAsciiHex(Paket(0x0A, 0x01, 0x2C)));
            MyInQueue.FromQueue();

            Assert.Equal(300, MyData.devicesOC.Single(d => d.Name == "Dvere").Value);
            Assert.Null(MyData.devicesOC.Single(d => d.Name == "Teplota").Value);
            Assert.True(MyData.eventYes);
            string[] split = Assert.Single(File.ReadAllLines(LogFile("Dvere"))).Split(' ');
            Assert.Equal(2, split.Length);
            Assert.Equal("300", split[1]);
        }

        [Fact]
        public void A_bad_checksum_or_an_unknown_address_changes_nothing()
        {
            byte[] zly = Paket(0x01, 0x15);
            // Raising the checksum byte makes the first packet fail CheckCRC; the second packet
            // carries address 0x02, which no device has.
            zly[zly.Length - 1]++;

            MyInQueue.Add("DEV;" + MyUtils.BytesToAsciiHex(zly));
            MyInQueue.Add("DEV;" + MyUtils.BytesToAsciiHex(Paket(0x02, 0x15)));
            MyInQueue.FromQueue();

            Assert.All(MyData.devicesOC, d => Assert.Null(d.Value));
            Assert.False(MyData.eventYes);
            Assert.False(Directory.Exists(dir + "Log"));
        }

        [Fact]
        public void CheckCRC_and_CreateCRC_agree_at_positions_0_and_1_and_the_sum_wraps()
        {
            byte[] paket = Paket(0x01, 0xFF, 0xFF);
            Assert.Equal(2, paket[4]); // 4 + 0xFF + 0xFF = 514, kept in a byte
            Assert.True(DeviceUtils.CheckCRC(paket, 1));
            paket[2] = 0xFE;
            Assert.False(DeviceUtils.CheckCRC(paket, 1));

            byte[] odNuly = { 4, 10, 20, 0 };
            DeviceUtils.CreateCRC(odNuly, 0);
            Assert.Equal(new byte[] { 4, 10, 20, 34 }, odNuly);
            Assert.True(DeviceUtils.CheckCRC(odNuly, 0));
        }
    }
}
